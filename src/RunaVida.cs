/*
 * On start, passes acrescimoVida, default 10, to AumentarVida on the player's VidaJogador.
 */
using UnityEngine;

public class RunaVida : MonoBehaviour
{
    public int acrescimoVida = 10;
    void Start()
    {
        GameObject jogador = GameObject.FindGameObjectWithTag("Player");
        VidaJogador vida = jogador.GetComponent<VidaJogador>();
        vida.AumentarVida(acrescimoVida);
    }
}
