/*
 * Ice Fenda: an Inimigo-tagged collider entering the trigger takes dano at once, gets its movement
 * multiplier set to multiplicadorVelocidade for tempoEfeito seconds and carries a frozen effect.
 */
using UnityEngine;

public class FendaGelo : Fenda {
    
    public GameObject efeitoCongelado;

    [Header("Congelar")]
    public float multiplicadorVelocidade = 0.5f;
    public float tempoEfeito = 2.0f; // congelar por dois segundos

    protected override void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Inimigo")) {
            VidaInimigo inimigo = other.GetComponent<VidaInimigo>();
            inimigo.LevarDano(dano);

            MovimentoInimigo movInimigo = other.GetComponent<MovimentoInimigo>();
            movInimigo.SetMultiplicadorTemporario(multiplicadorVelocidade, tempoEfeito);
            
            // The effect lives for tempoEfeito, the same duration handed to the slowdown, so by
            // default it shows for 2 s at a 0.5 multiplier.
            GameObject efeitoCongeladoInstance = Instantiate(efeitoCongelado, other.transform.position,
                efeitoCongelado.transform.rotation, other.transform);
            Destroy(efeitoCongeladoInstance, tempoEfeito);
        }
    }
    
}
