/*
 * Melee weapon that polls input every frame and pushes flags to the player's Animator. A press
 * picks the next combo stage from the current animator state. Holding past 0.4 s spends ultimate
 * points to charge a special; releasing after tempoEspecialSegurando fires it, while releasing
 * earlier cancels it and refunds the points. This class never calls TentarAtacar, so
 * IniciarAtaque, FinalizarAtaque and Especial act only when invoked from elsewhere. Hits land
 * through the sword's trigger collider.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Espada : Arma
{
    private bool ataque1;
    private bool ataque2;
    private bool ataque3;
    private bool segurandoEspecial;
    private bool ativarEspecial;

    [Header("Audio")]
    public AudioClip[] clipSwings;
    public AudioClip clipEspecialCarregando;
    public AudioClip clipEspecialPronto;

    [Header("Visual")]
    public GameObject particulasHit;
    public TrailRenderer trailRenderer;
    [Header("Especial Combo")]
    public GameObject especialCombo;

    private ParticleSystem particulas;

    public float multiplicadorDanoCombo = 1;

    [Header("Especial Segurando")]
    public float tempoEspecialSegurando = 2;
    public int custoEspecial = 20;
    public float multiplicadorDanoEspecial = 1;
    private float timerSegurando;

    private MovimentoJogador movimentoJogador;
    private bool feedbackEspecial;

    private Explosivo explosivo;
    private Ultimate ultimate;

    private string nomeAxis = "Fire1";

    protected override void Awake()
    {
        base.Awake();

        explosivo = GetComponent<Explosivo>();
        movimentoJogador = anim.GetComponent<MovimentoJogador>();
        particulas = GetComponent<ParticleSystem>();
        ultimate = anim.GetComponent<Ultimate>();
    }

    void Update()
    {
        if (!GameManager.jogoPausado)
        {
            // The timer only advances while the game is not paused.
            timer += Time.deltaTime;
            Atacar();
            AtualizarAnimator();
        }
    }

    private void AtualizarAnimator()
    {
        anim.SetBool("ataque1", ataque1);
        anim.SetBool("ataque2", ataque2);
        anim.SetBool("ataque3", ataque3);
        anim.SetBool("segurandoEspecial", segurandoEspecial);
        anim.SetBool("ativarEspecial", ativarEspecial);
        anim.SetFloat("tempoAtaque", tempoAtaque);
    }

    public override void IniciarAtaque()
    {
        estaAtacando = true;

        somArma.clip = clipSwings[Random.Range(0, clipSwings.Length)];
        somArma.Play();

        trailRenderer.enabled = true;
        trailRenderer.Clear();
    }

    public override void Atacar()
    {
        // ataque1 is a one-frame pulse, while ataque2 and ataque3 stay set until the next press.
        ataque1 = false;

        // A pulled trigger axis counts as a press on every frame it stays pulled.
        if (CrossPlatformInputManager.GetButtonDown(nomeAxis) || CrossPlatformInputManager.GetAxisRaw(nomeAxis) < 0)
        {
            ataque1 = true;
            ataque2 = false;
            ataque3 = false;

            // The state on animator layer 0 picks the stage: from ataque1 a press asks for
            // ataque2, from ataque2 it asks for ataque3, and from any other state it restarts at
            // ataque1.
            AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(0);

            if (stateInfo.IsName("ataque1"))
            {
                ataque1 = false;
                ataque2 = true;
                ataque3 = false;
            }
            if (stateInfo.IsName("ataque2"))
            {
                ataque1 = false;
                ataque2 = false;
                ataque3 = true;
            }
        }

        if (CrossPlatformInputManager.GetButton(nomeAxis))
        {
            timerSegurando += Time.deltaTime;

            // timerSegurando counts from the press, so with the defaults charging starts at 0.4 s
            // and the special is ready after 2 s of total hold.
            if (!segurandoEspecial && timerSegurando >= 0.4f)
            {
                if (ultimate.UsarPontos(custoEspecial))
                {
                    ataque1 = false;
                    ataque2 = false;
                    ataque3 = false;

                    segurandoEspecial = true;
                    estaAtacando = true;
                    movimentoJogador.SetMultiplicadorVelocidade(0);
                    trailRenderer.enabled = false;

                    somArma.clip = clipEspecialCarregando;
                    somArma.loop = true;
                    somArma.Play();
                }
                else
                {
                    // When points are short, setting the timer to -2 means another charge attempt
                    // needs 2.4 s more holding; releasing the button resets the timer to 0.
                    timerSegurando = -2;
                }
            }
            else if (!feedbackEspecial && segurandoEspecial && timerSegurando >= tempoEspecialSegurando)
            {
                feedbackEspecial = true;

                particulas.Play();
                somArma.PlayOneShot(clipEspecialPronto);

            }

            if (segurandoEspecial)
            {
                // Movement is forced to zero on every held frame while charging.
                movimentoJogador.SetMultiplicadorVelocidade(0);
            }
        }

        if (CrossPlatformInputManager.GetButtonUp(nomeAxis))
        {
            // On a full charge, ativarEspecial stays set for the animator and for Especial, which
            // consumes it.
            if (segurandoEspecial && timerSegurando >= tempoEspecialSegurando)
            {
                somArma.loop = false;
                somArma.Stop();

                ativarEspecial = true;
                segurandoEspecial = false;
                feedbackEspecial = false;
            }
            else if (segurandoEspecial)
            {
                somArma.loop = false;
                somArma.Stop();

                segurandoEspecial = false;
                estaAtacando = false;

                movimentoJogador.SetMultiplicadorVelocidade(1);

                ultimate.AddPontos(custoEspecial);
            }

            timerSegurando = 0;
        }
    }

    public override void FinalizarAtaque()
    {
        estaAtacando = false;
        trailRenderer.enabled = false;
    }

    public override void Especial()
    {
        trailRenderer.enabled = false;

        if (ativarEspecial)
        {
            // The charged special detonates the Explosivo on the sword's own object, whose damage
            // AjustarDano keeps tied to the sword's.
            explosivo.Explodir();
            ativarEspecial = false;
            particulas.Stop();
        }
        else if (especialCombo != null)
        {
            GameObject explosivoInstancia = Instantiate(especialCombo, transform.position, anim.transform.rotation);
            // Combo damage is rounded: dano 20 with a multiplier of 1.5 gives 30.
            explosivoInstancia.GetComponent<Fenda>().dano = Mathf.RoundToInt(dano * multiplicadorDanoCombo);
        }
    }

    public virtual void AtivarEspecial()
    {
        Debug.Log("Espcial");
    }

    void OnTriggerEnter(Collider other)
    {
        // No contact damage is dealt while charging; each time an enemy collider enters the
        // trigger, it takes one hit.
        if (estaAtacando && !segurandoEspecial && other.CompareTag("Inimigo"))
        {
            other.GetComponent<VidaInimigo>().LevarDano(dano);
            Instantiate(particulasHit, trailRenderer.transform.position, particulasHit.transform.rotation);
        }
    }

    public override void DesabilitarEfeitos()
    {
        return;
    }

    public override void AjustarDano(int aumento)
    {
        base.AjustarDano(aumento);
        // For example, dano 25 with multiplicadorDanoEspecial 1.2 sets the blast damage to 30.
        explosivo.danoExplosao = Mathf.RoundToInt(dano * multiplicadorDanoEspecial);
    }
}
