/*
 * Kills any object with a VidaInimigo component that enters this trigger by calling Morrer(true);
 * colliders without that component are ignored.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class TriggerMorte : MonoBehaviour
{
    void OnTriggerEnter (Collider other)
    {
        VidaInimigo vidaInimigo = other.GetComponent<VidaInimigo>();
        if (vidaInimigo != null)
        {
            vidaInimigo.Morrer(true);
        }
    }
}
