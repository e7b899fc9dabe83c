using UnityEngine;

public class AtaqueInimigo : MonoBehaviour {

    private GameObject jogador; // o jogador
    private VidaJogador vidaJogador;

    bool jogadorDentroAlcance;
    float tempoDecorrido;

    private bool resetarOnEnter;


    public float tempoDeAtaque = 0.5f;
    public int dano = 10;

    protected virtual void Awake() {
        jogador = GameObject.FindGameObjectWithTag("Player");
        vidaJogador = jogador.GetComponent<VidaJogador>();
    }

    private void Start() {
        if (GameManager.personagemSelecionado == 1) { // pombo
            resetarOnEnter = true;
        }
    }

    void Update () {
        tempoDecorrido += Time.deltaTime;
        if (tempoDecorrido >= tempoDeAtaque && jogadorDentroAlcance) { // se passou o tempo e o player esta na area de ataque
            // atacar
            Atacar();
        }

    }

    private void Atacar() { // causar dano no jogador
        tempoDecorrido = 0;

        if (vidaJogador.vidaAtual > 0) {
            vidaJogador.LevarDano(dano);
        }
        
    }

    private void OnTriggerEnter(Collider other) { // se o alvo entrar em range, iniciar o timer
        if (other.gameObject == jogador) {
            if (resetarOnEnter) {
                tempoDecorrido = 0; // resetar o timer para nao rolar um ataque seguido mesmo depois que ele ataca
                                    // (a partir do segundo personagem)
            }
            jogadorDentroAlcance = true; // player ta na area
        }
    }

    private void OnTriggerExit(Collider other) { // se o alvo sair de range, parar o timer
        if (other.gameObject == jogador) {
            jogadorDentroAlcance = false;
        }
    }


}
