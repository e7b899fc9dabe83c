/*
 * On start, adds acrescimoVelocidade to the player's walk speed through MovimentoJogador.PowerUp.
 */
using UnityEngine;

public class RunaVelocidade : MonoBehaviour
{
    public int acrescimoVelocidade;
    void Start()
    {
        GameObject jogador = GameObject.FindGameObjectWithTag("Player");
        MovimentoJogador mov = jogador.GetComponent<MovimentoJogador>();
        mov.PowerUp(acrescimoVelocidade);
    }
}
