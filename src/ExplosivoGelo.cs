/*
 * Freezing variant: enemies take the blast damage and move at multiplicadorVelocidade of their
 * speed for tempoEfeito seconds (0.5 and 2 by default). The player only takes plain blast damage.
 */
using UnityEngine;

public class ExplosivoGelo : Explosivo
{
    public GameObject efeitoCongelado;

    [Header("Congelar")]
    public float multiplicadorVelocidade = 0.5f;
    public float tempoEfeito = 2f;

    protected override void AplicarEfeito(Collider[] colisores)
    {
        for (int i = 0; i < colisores.Length; i++)
        {
            if (afetarInimigo && colisores[i].CompareTag("Inimigo") && !colisores[i].isTrigger)
            {
                colisores[i].GetComponent<VidaInimigo>().LevarDano(danoExplosao);
                // Enemies hit here must also carry MovimentoInimigo, or this call fails.
                colisores[i].GetComponent<MovimentoInimigo>().SetMultiplicadorTemporario(multiplicadorVelocidade, tempoEfeito);
                // The frost effect follows the enemy and lasts exactly as long as the slowdown.
                GameObject efeitoCongeladoInstancia = Instantiate(efeitoCongelado, colisores[i].transform.position, efeitoCongelado.transform.rotation, colisores[i].transform);
                Destroy(efeitoCongeladoInstancia, tempoEfeito);
            }
            else if (afetarPlayer && colisores[i].CompareTag("Player") && !colisores[i].isTrigger)
            {
                colisores[i].GetComponent<VidaJogador>().LevarDano(danoExplosao);
            }
        }
    }
}
