/*
 * Burning variant: enemies in the blast get the blast damage plus a damage-over-time request, and
 * a fire effect stays attached to them for tempoTotal seconds. The player only takes plain blast
 * damage.
 */
using UnityEngine;

public class ExplosivoFogo : Explosivo
{
    public GameObject efeitoQueimando;

    [Header("Incendiar")]
    public int danoPorIteracao = 5;
    public int iteracoes = 6;
    public float tempoTotal = 3;

    protected override void AplicarEfeito(Collider[] colisores)
    {
        for (int i = 0; i < colisores.Length; i++)
        {
            if (afetarInimigo && colisores[i].CompareTag("Inimigo") && !colisores[i].isTrigger)
            {
                colisores[i].GetComponent<VidaInimigo>().LevarDanoPorTempo(danoExplosao, danoPorIteracao, iteracoes, tempoTotal);
                // Parenting the effect to the enemy keeps the flames on it as it moves, and the
                // effect is removed when the burn time ends.
                GameObject efeitoQueimandoInstancia = Instantiate(efeitoQueimando, colisores[i].transform.position, efeitoQueimando.transform.rotation, colisores[i].transform);
                Destroy(efeitoQueimandoInstancia, tempoTotal);
            }
            else if (afetarPlayer && colisores[i].CompareTag("Player") && !colisores[i].isTrigger)
            {
                colisores[i].GetComponent<VidaJogador>().LevarDano(danoExplosao);
            }
        }
    }
}
