/*
 * Shows the speed of the Player-tagged object as text, scaled by ten and refreshed each frame: a
 * velocidade of 1.5 displays 15.
 */
using UnityEngine;
using UnityEngine.UI;

public class VelocidadeInfo : MonoBehaviour
{
    private MovimentoJogador movimentoJogador;
    private Text velocidadeTexto;

    void Awake()
    {
        // The lookup happens once, so the Player-tagged object must exist when this Awake runs.
        movimentoJogador = GameObject.FindGameObjectWithTag("Player").GetComponent<MovimentoJogador>();
        velocidadeTexto = GetComponent<Text>();
    }

    void Update()
    {
        velocidadeTexto.text = "" + movimentoJogador.velocidade * 10;
    }
}
