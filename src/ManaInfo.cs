/*
 * Writes the Player's Ultimate progress as "progresso / maximo" into this Text every physics step,
 * and clears it when the object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManaInfo : MonoBehaviour
{
    private Ultimate ultimate;
    private Text texto;

    private void Awake()
    {
        ultimate = GameObject.FindGameObjectWithTag("Player").GetComponent<Ultimate>();
        texto = GetComponent<Text>();
    }

    private void FixedUpdate()
    {
        texto.text = ultimate.progresso + " / " + ultimate.maximo;
    }

    private void OnDisable()
    {
        texto.text = string.Empty;
    }
}
