/*
 * Explodes once: either when tempoExplodir seconds have passed since creation or on its first
 * collision with anything not tagged Player. jaExplodiu prevents a second explosion.
 */
using UnityEngine;

public class Bomba : Explosivo
{
    [Tooltip("Tempo ate que a bomba exploda depois de ativada")]
    public float tempoExplodir = 4;

    private float timer;
    private bool jaExplodiu = false;

    void Update()
    {
        if (!jaExplodiu)
        {
            timer += Time.deltaTime;

            if (timer > tempoExplodir)
            {
                jaExplodiu = true;
                Explodir();
            }
        }      
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!collision.transform.CompareTag("Player"))
        {
            if (!jaExplodiu)
            {
                jaExplodiu = true;
                Explodir();
            }
        }
    }
}
