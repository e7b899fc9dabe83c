/*
 * While MovimentoPombaMaga reports the Atacando state, this fires the animator's Ataque trigger
 * every tempoAtaque seconds; Atacar plays the burst clip and spawns a tiro whose Tiro gets this
 * component's dano.
 */
using UnityEngine;

[RequireComponent(typeof(MovimentoPombaMaga))]
public class AtaqueRanged : MonoBehaviour {

    MovimentoPombaMaga mov;
    Animator anim;
    AudioSource audioInimigo;

    private float tempoDecorrido;

    public float tempoAtaque = 0.5f;
    public int dano = 30;

    [Tooltip("Projetil/Magia que possui a classe 'Tiro'")]
    public GameObject tiro;

    public AudioClip clipRajada;

    private void Awake() {
        mov = GetComponent<MovimentoPombaMaga>();
        anim = GetComponent<Animator>();
        audioInimigo = GetComponent<AudioSource>();
    }

    private void Update() {
        if (mov.estado == MovimentoPombaMaga.Estados.Atacando) {
            tempoDecorrido += Time.deltaTime;
            // The timer only advances in Atacando and is not reset on leaving it, so with 0.3 s
            // stored and tempoAtaque 0.5 the trigger fires 0.2 s after re-entering.
            if (tempoDecorrido >= tempoAtaque) {
                tempoDecorrido = 0;
                anim.SetTrigger("Ataque");
            }
        }
    }

    private void Atacar() {
        
        audioInimigo.clip = clipRajada;
        audioInimigo.Play();

        // The prefab's own position is added as a world offset, unrotated, so a prefab at (0,1,0)
        // always spawns one unit above this object.
        GameObject tiroGO = Instantiate(tiro, transform.position + tiro.transform.position, transform.rotation);
        tiroGO.GetComponent<Tiro>().dano = dano;
    }
}
