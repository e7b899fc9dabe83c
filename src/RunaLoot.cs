/*
 * A pickup that gives one rune. At Start it picks an index by weighted random choice over
 * probabilidades. Collecting it sends ids at that index to RunaManager.ColetarRuna.
 */
using UnityEngine;

public class RunaLoot : Loot
{
    public int[] ids;
    public float[] probabilidades;

    int indexSorteado;
    RunaManager runaManager;

    public override void Awake()
    {
        base.Awake();
        runaManager = GameObject.FindGameObjectWithTag("RunaManager").GetComponent<RunaManager>();
    }

    void Start()
    {
        float probabilidadeTotal = 0;
        for (int i = 0; i < probabilidades.Length; i++)
        {
            probabilidadeTotal += probabilidades[i];
        }

        // The weights need not add up to 1. Example: weights {1,3} give a total of 4; a draw of
        // 2.5 is not below 1, so it drops to 1.5, which is below 3, giving index 1. If the loop
        // finds nothing, the index stays 0.
        float sorteio = Random.value * probabilidadeTotal;
        indexSorteado = 0;
        for (int i = 0; i < probabilidades.Length; i++)
        {
            if (sorteio < probabilidades[i])
            {
                indexSorteado = i;
                break;
            } else
            {
                sorteio -= probabilidades[i];
            }
        }
    }

    public override void ColetarLoot(GameObject jogador)
    {
        // ids must be at least as long as probabilidades, since the index comes from that array.
        runaManager.ColetarRuna(ids[indexSorteado]);
    }
}
