/*
 * Shows current and maximum ammo, such as 12 / 30, through a static text found in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class Municao : MonoBehaviour
{
    private static Text texto;

    void Awake()
    {
        texto = GetComponentInChildren<Text>();
    }

    public static void AtualizarMunicao(int municaoAtual, int municaoMaxima)
    {
        texto.text = municaoAtual + " / " + municaoMaxima;
    }
}
