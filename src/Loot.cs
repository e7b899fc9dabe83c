/*
 * Base class for dropped pickups. A pickup expires after tempoPickup seconds unless a trigger has
 * pulled it, in which case it glides toward that trigger. The first touch by the player applies
 * the subclass's ColetarLoot once and moves the object away. The timer then resumes, and the
 * object is destroyed when the total time reaches tempoPickup.
 */
using UnityEngine;

[RequireComponent(typeof(Collider), typeof(AudioSource))]
public abstract class Loot : MonoBehaviour
{
    public float tempoPickup = 5;
    private float timer = 0;
    private AudioSource audioPickup;
    private bool jaPegou;
    private Vector3 offsetIma = new Vector3(0, 1, 0);
    private bool imaAtivado;
    private Transform destinoIma;

    public abstract void ColetarLoot(GameObject jogador);

    public virtual void Awake()
    {
        audioPickup = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (imaAtivado)
        {
            // Covers 7 × deltaTime of the remaining gap each frame, about 12% at 60 fps, toward
            // one unit above the target.
            transform.position = Vector3.Lerp(transform.position, destinoIma.position + offsetIma, 7 * Time.deltaTime);
        } else
        {
            // The timer is never reset, and it pauses while the magnet pulls the object.
            timer += Time.deltaTime;
            if (timer >= tempoPickup)
            {
                Destroy(gameObject);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !jaPegou)
        {
            audioPickup.Play();
            ColetarLoot(other.gameObject);
            // Set after ColetarLoot, and it blocks any second collection.
            jaPegou = true;
            imaAtivado = false;
            transform.position = new Vector3(0, -50, 0);
        } else if (other.isTrigger)
        {
            imaAtivado = true;
            destinoIma = other.gameObject.transform;
        }
    }
}
