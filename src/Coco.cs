using UnityEngine;

public class Coco : MonoBehaviour {
    
    private GameObject jogador; // o jogador
    private VidaJogador vidaJogador;
    private float tempoDecorrido; // tempo de dano
    private float timerPermanencia; // tempo que a magia do coco fica
    public int dano = 5;
    public float tempoPermanencia = 5.0f;
    private float tempoDano = 1.0f;

    private void Awake() {
        jogador = GameObject.FindGameObjectWithTag("Player");
        vidaJogador = jogador.GetComponent<VidaJogador>();
    }

    // Update is called once per frame
    void Update () {
        tempoDecorrido += Time.deltaTime;
        timerPermanencia += Time.deltaTime;
        if (timerPermanencia >= tempoPermanencia) {
            Destroy(gameObject);
        }
    }

    private void OnTriggerStay(Collider other) {
        if (other.gameObject == jogador && tempoDecorrido >= tempoDano) { // se o player esta na area e deu o tempo
                                                                          // de espera entre um ataque e outro
            // atacar                                                            
            vidaJogador.LevarDano(dano);
            tempoDecorrido = 0;
        }
    }
}
