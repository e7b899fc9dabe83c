/*
 * Toggles a canvas forever: first after delayInicial seconds, then every delayRepeticao seconds,
 * so shown and hidden spans are equal.
 */
using UnityEngine;

public class DialogoPomba : MonoBehaviour
{
    public GameObject canvas;

    [Tooltip("Segundos a esperar ate primeira repeticao")]
    public float delayInicial;
    
    [Tooltip("Segundos a esperar ate proxima repeticao")]
    public float delayRepeticao;

    private void Start()
    {
        InvokeRepeating("ToggleMostrar", delayInicial, delayRepeticao);
    }

    private void ToggleMostrar()
    {
        canvas.SetActive(!canvas.activeInHierarchy);
    }
}
