/*
 * Damaging zone: any enemy entering its trigger takes dano, until duracao seconds after creation.
 * At that point the collider is switched off once, but the object itself stays.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Fenda : MonoBehaviour
{
    public int dano;
    public float duracao;

    private float timer;
    private bool desativado = false;

    void Update()
    {
        timer += Time.deltaTime;

        if (!desativado && timer > duracao) Desativar();
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Inimigo"))
        {
            other.GetComponent<VidaInimigo>().LevarDano(dano);
        }
    }

    private void Desativar()
    {
        desativado = true;
        GetComponent<Collider>().enabled = false;
    }
}
