/*
 * Spins the object about its local Y axis by velocidade degrees per second, in the negative
 * direction.
 */
using UnityEngine;

public class RotacaoItem : MonoBehaviour
{
    public float velocidade;
    Vector3 rotacao;

    void Update()
    {
        rotacao.Set(0, -velocidade * Time.deltaTime, 0);
        transform.Rotate(rotacao);
    }
}
