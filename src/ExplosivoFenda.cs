/*
 * Passes its blast damage to the Fenda on the spawned effect, scaled and rounded: 50 × 1.5 gives
 * 75.
 */
using UnityEngine;

public class ExplosivoFenda : Explosivo
{
    public float multiplicadorDanoFenda = 1;

    protected override void OnExplosao(GameObject explosao)
    {
        explosao.GetComponent<Fenda>().dano = Mathf.RoundToInt(danoExplosao * multiplicadorDanoFenda);
    }
}
