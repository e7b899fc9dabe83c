/*
 * Fire Fenda: an Inimigo-tagged collider entering the trigger gets dano, danoPorIteracao,
 * iteracoes and tempoTotal passed to LevarDanoPorTempo, plus a burning effect.
 */
using UnityEngine;

public class FendaFogo : Fenda {

    public GameObject efeitoQueimando;

    [Header("Incendiar")]
    public int danoPorIteracao = 5;
    public int iteracoes = 6;
    public float tempoTotal = 3.0f;

    protected override void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Inimigo")) {
            VidaInimigo inimigo = other.GetComponent<VidaInimigo>();
            inimigo.LevarDanoPorTempo(dano, danoPorIteracao, iteracoes, tempoTotal);

            // Parenting to the enemy makes the effect follow it, and it is destroyed after the
            // same tempoTotal given to the damage call.
            GameObject efeitoQueimandoInstance = Instantiate(efeitoQueimando, other.transform.position, 
                efeitoQueimando.transform.rotation, other.transform);
            Destroy(efeitoQueimandoInstance, tempoTotal);
        }
    }


}
