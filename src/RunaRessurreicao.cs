/*
 * On start, adds one to the vidas count on the player's VidaJogador.
 */
using UnityEngine;

public class RunaRessurreicao : MonoBehaviour
{
    void Start()
    {
        GameObject jogador = GameObject.FindGameObjectWithTag("Player");
        VidaJogador vida = jogador.GetComponent<VidaJogador>();
        vida.vidas++;
    }
}
