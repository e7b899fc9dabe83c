using UnityEngine;

public class Tiro : MonoBehaviour {
    public GameObject hitParticle;

    public enum Alvo { Jogador, Inimigo }
    public Alvo alvo; // qual personagem vai levar dano

    public float velocidade = 20.0f;
    public int dano = 50;

    public float delayDestruicao; // tempo ate destruir o tiro depois de acertar algo (0 = destruir na hora)

    private Rigidbody rig;
    private Collider col;

    private void Awake() {
        rig = GetComponent<Rigidbody>();
        col = GetComponent<Collider>();
    }

    void Start() {
        rig.velocity = transform.forward * velocidade;

        Destroy(gameObject, 7.0f); // destruir ao chegar em 7 segundos

    }

    private void OnTriggerEnter(Collider other) {
        // nao atinge quem atirou
        if (alvo == Alvo.Jogador && other.CompareTag("Inimigo")) return;
        if (alvo == Alvo.Inimigo && other.CompareTag("Player")) return;

        if (alvo == Alvo.Inimigo && other.CompareTag("Inimigo")) {
            other.GetComponent<VidaInimigo>().LevarDano(dano);
        } else if (alvo == Alvo.Jogador && other.CompareTag("Player")) {
            other.GetComponent<VidaJogador>().LevarDano(dano);
        }
        
        if (hitParticle != null) { // se tiver particula, instanciar
            Instantiate(hitParticle, transform.position, transform.rotation);
        }

        if (delayDestruicao > 0) {
            col.isTrigger = false; // desabilitar trigger para fazer colisao fisica
            rig.useGravity = true; // usar gravidade nas paradas fisicas
            dano = dano/2; // metade de dano
            Destroy(gameObject, delayDestruicao); // destroir tiro depois do tempo
        } else {
            Destroy (gameObject); // destroir tiro ao chegar em qq colider
        }
    }

}
