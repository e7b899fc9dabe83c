/*
 * Explodes exactly once, delayExplosao seconds after creation; the timer keeps counting afterwards
 * with no further effect.
 */
using UnityEngine;

public class DardoExplosivo : Explosivo
{
    public float delayExplosao = 3;

    private float timer;
    private bool jaExplodiu = false;

    void Update()
    {
        timer += Time.deltaTime;

        if (timer >= delayExplosao)
        {
            if (!jaExplodiu)
            {
                jaExplodiu = true;
                Explodir();
            }
        }
    }
}
