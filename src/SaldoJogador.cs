/*
 * Writes the player's coin balance from MoedaManager into this Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class SaldoJogador : MonoBehaviour
{
    private Text texto;

    void Awake()
    {
        texto = GetComponent<Text>();
    }

    void Update()
    {
        texto.text = "" + MoedaManager.saldoJogador;
    }
}
