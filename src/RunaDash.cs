/*
 * On start, sets dashHabilitado on the player's MovimentoJogador so dashes are allowed, and has
 * ControleManager show the dash button.
 */
using UnityEngine;

public class RunaDash : MonoBehaviour
{
    void Start()
    {
        GameObject jogador = GameObject.FindGameObjectWithTag("Player");
        MovimentoJogador movJogador = jogador.GetComponent<MovimentoJogador>();
        movJogador.dashHabilitado = true;
        ControleManager.Instance.HabilitarBotaoDash();
    }
}
