/*
 * When the Player-tagged collider enters this trigger, enables or disables audioSource according
 * to habilitar, so one zone can start a sound and another can stop it.
 */
using UnityEngine;

public class TriggerAudio : MonoBehaviour
{
    public AudioSource audioSource;
    public bool habilitar;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            audioSource.enabled = habilitar;
        }
    }
}
