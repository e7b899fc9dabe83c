/*
 * Writes MoedaManager.saldoPartida into this Text every frame, so it always shows the latest
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class SaldoPartida : MonoBehaviour
{
    private Text texto;

    void Awake()
    {
        texto = GetComponent<Text>();
    }

    void Update()
    {
        texto.text = "" + MoedaManager.saldoPartida;
    }
}
