/*
 * Drops a random item at a given position, choosing it by the weights in probabilidades, whose
 * indexes match itens.
 */
using UnityEngine;

public class LootManager : MonoBehaviour
{
    public float[] probabilidades;
    public GameObject[] itens;

    public void DroparItem(Vector3 posicao)
    {
        int itemIndex = ItemAleatorio();
        // A null slot in itens means that pick drops nothing.
        if (itens[itemIndex] != null)
        {
            // The height comes from this manager, and the prefab's own position is added as an
            // offset.
            posicao.y = transform.position.y;
            Instantiate(itens[itemIndex], posicao + itens[itemIndex].transform.position, itens[itemIndex].transform.rotation);
        }
    }

    private int ItemAleatorio()
    {
        float totalProbabilidade = 0;
        foreach(float p in probabilidades)
        {
            totalProbabilidade += p;
        }

        // Example: with weights {1, 3} the total is 4; a roll of 2 fails the first weight, drops
        // to 1 and picks index 1. If no weight wins, as when all are zero, index 0 is returned.
        float aleatorio = Random.value * totalProbabilidade;

        for (int i = 0; i < probabilidades.Length; i++)
        {
            if (aleatorio < probabilidades[i])
            {
                return i;
            }
            else
            {
                aleatorio -= probabilidades[i];
            }
        }
        return 0;
    }
}
