/*
 * Shows the player's life as "current / max", refreshed every physics step, and clears the text
 * when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class VidaInfo : MonoBehaviour
{
    private VidaJogador vidaJogador;
    private Text texto;

    void Awake()
    {
        // Found only once, so the Player-tagged object must already exist when this Awake runs.
        vidaJogador = GameObject.FindGameObjectWithTag("Player").GetComponent<VidaJogador>();
        texto = GetComponent<Text>();
    }

    void FixedUpdate()
    {
        texto.text = vidaJogador.vidaAtual + " / " + vidaJogador.vidaMaxima;
    }

    private void OnDisable()
    {
        texto.text = string.Empty;
    }
}
