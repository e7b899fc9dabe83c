/*
 * Explosive enemy on top of Explosivo and VidaInimigo: touching the player while health is above
 * zero calls Morrer(false), and when GameManager.personagemSelecionado is 1 it turns on
 * VidaInimigo's delay. With that delay on, Update starts a warning sound and a speeding-up
 * damage-flash sequence once health reaches zero.
 */
using UnityEngine;

public class InimigoExplosivo : Explosivo {

    private VidaInimigo vidaInimigo;
    private GameObject jogador;

    private bool iniciouExplosao;

    public AudioClip clipExplosaoDelay;

    protected override void Awake() {
        base.Awake();
        vidaInimigo = GetComponent<VidaInimigo>();
        jogador = GameObject.FindGameObjectWithTag("Player");
    }

    private void Start() {
        if (GameManager.personagemSelecionado == 1) {
            vidaInimigo.usarDelay = true;
        }
    }

    private void Update() {

        // iniciouExplosao keeps the coroutine from restarting every frame while health stays at or
        // below zero.
        if (vidaInimigo.usarDelay && vidaInimigo.vidaAtual <= 0 && !iniciouExplosao) {
            iniciouExplosao = true;
            StartCoroutine(ExplodirComDelay());
        }

    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject == jogador && vidaInimigo.vidaAtual > 0) { // se encostar no player e ainda nao explodiu
            vidaInimigo.Morrer(false); // sem som
        }
    }

    private System.Collections.IEnumerator ExplodirComDelay() {

        somExplosao.clip = clipExplosaoDelay;
        somExplosao.Play();

        float tempo = vidaInimigo.delayDestruicao;
        int i = 1; // tornar cada iteracao mais rapida

        while (tempo >= 0) {
            StartCoroutine(vidaInimigo.EfeitoDano()); // efeito de dano
            // The wait shrinks toward 0.06 s: 0.36 s on pass one, 0.21 on pass two, 0.16 on pass
            // three; the loop ends once the summed waits exceed delayDestruicao.
            float espera = 0.06f + 0.3f/i;
            yield return new WaitForSeconds(espera);
            tempo -= espera;
            i++;
        }

    }
}
