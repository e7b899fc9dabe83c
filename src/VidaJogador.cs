/*
 * Tracks the player's health, damage feedback, death, lives and revival. LevarDano lowers health
 * and flags the hit for Update, which flashes the damage overlay and eases the health slider. At
 * zero health, Morrer disables control and then either spends a life and revives on a timer, or
 * reports a final death to GameManager, whose rewarded-ad path also calls IniciarReviver. Reviver
 * restores health and control after a timed sequence that includes a stretch of invincibility.
 */
using System.Collections;
using UnityEngine;
using EZCameraShake;
using UnityEngine.UI;

public class VidaJogador : MonoBehaviour
{
    public int vidaMaxima = 100;

    private Slider vidaSlider;
    private Image danoImagem;
    public int vidaAtual;
    private float tempoDano = 1f;
    private Color corDano = new Color(0.75f, 0f, 0.00f, 0.5f);
    private bool estaMorto;
    private bool tomouDano;

    private MovimentoJogador movimentoJogador;
    private Inventario inventarioJogador;
    private Ultimate ultimateJogador;
    private AudioSource somJogador;
    private GameManager gameManager;
    private Animator animatorPlayer;

    [Header("Visual")]
    public Sprite avatar;
    public GameObject particulasRevivido;
    public GameObject particulasInvencivel;
    public GameObject particulasUpgrade;
    [Header("Audio")]
    public AudioClip clipDano;

    public int vidas;
    public float delayReviver = 2f;
    private bool invensivel;

    // Use this for initialization
    private void Awake()
    {
        vidaSlider = GameObject.FindGameObjectWithTag("VidaSlider").GetComponent<Slider>();
        danoImagem = GameObject.FindGameObjectWithTag("DanoImagem").GetComponent<Image>();

        vidaAtual = vidaMaxima;
        vidaSlider.maxValue = vidaMaxima;
        vidaSlider.value = vidaMaxima;

        movimentoJogador = GetComponent<MovimentoJogador>();
        inventarioJogador = GetComponent<Inventario>();
        ultimateJogador = GetComponent<Ultimate>();

        somJogador = GetComponent<AudioSource>();

        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();

        animatorPlayer = GetComponent<Animator>();
    }



    private void Update()
    {
        // tomouDano lasts only the frame it is set in: that frame paints the full damage color,
        // and later frames fade it and move the slider toward vidaAtual, so the slider holds still
        // on frames with a hit.
        if (tomouDano)
        {
            danoImagem.color = corDano;
        }
        else
        {
            danoImagem.color = Color.Lerp(danoImagem.color, Color.clear, tempoDano * Time.deltaTime);
            vidaSlider.value = Mathf.Lerp(vidaSlider.value, vidaAtual, 15f * Time.deltaTime);
        }

        tomouDano = false;
    }

    public void LevarDano(int dano)
    {
        // While invincible, a hit is ignored entirely, with no sound, no shake and no killstreak
        // reset.
        if (invensivel)
            return;

        tomouDano = true;

        somJogador.clip = clipDano;
        somJogador.Play();
        if (Opcoes.Instance.screenShake == 1)
            CameraShaker.Instance.ShakeOnce(0.5f, 4.0f, 0.2f, 0.2f);

        ultimateJogador.ResetarKillstreak();

        // A large hit can push health below zero, and Morrer sets it back to 0; once health is at
        // 0, further hits don't change it.
        if (vidaAtual > 0)
        {
            vidaAtual -= dano;
        }

        // estaMorto stops Morrer from running again while the revive sequence is still pending.
        if (vidaAtual <= 0 && !estaMorto)
        {
            Morrer();
        }
    }

    private void Morrer()
    {
        vidaAtual = 0;

        animatorPlayer.SetTrigger("morrer");
        animatorPlayer.SetBool("morto", true);

        estaMorto = true;

        movimentoJogador.enabled = false;
        inventarioJogador.DesabilitarInventario();
        inventarioJogador.enabled = false;
        ultimateJogador.enabled = false;

        // A spare life revives the player automatically without the game-over flow; the last death
        // passes true, so GameManager may offer the ad or show game over.
        if (vidas > 0)
        {
            vidas--;
            gameManager.ComunicarJogadorMorto(false);
            IniciarReviver();
        }
        else
        {
            gameManager.ComunicarJogadorMorto(true);
        }
    }

    public void VidaMaxima()
    {
        vidaAtual = vidaMaxima;
    }

    public void AumentarVida(int acrescimo)
    {
        vidaMaxima += acrescimo;
        vidaAtual = vidaMaxima;
        // The slider's value is left to catch up in Update.
        vidaSlider.maxValue = vidaMaxima;
        particulasUpgrade.SetActive(true);
    }

    public void IniciarReviver()
    {
        StartCoroutine(Reviver());
    }

    public IEnumerator Reviver()
    {
        // Timeline with the defaults: wait 2 s, play the revive animation and particles, wait 1 s,
        // let enemies resume through ComunicarJogadorRevivido, wait 2 s, then start 6 s of
        // invincibility and restore full health and control. Invincibility begins before control
        // returns.
        yield return new WaitForSeconds(delayReviver);

        animatorPlayer.SetTrigger("reviver");
        animatorPlayer.SetBool("morto", false);

        Instantiate(particulasRevivido, this.transform.position, particulasRevivido.transform.rotation);

        yield return new WaitForSeconds(1f);

        gameManager.ComunicarJogadorRevivido();

        yield return new WaitForSeconds(2f);

        FicarInvensivel(6f);

        VidaMaxima();

        estaMorto = false;
        movimentoJogador.enabled = true;
        inventarioJogador.enabled = true;
        inventarioJogador.HabilitarInventario();
        ultimateJogador.enabled = true;
    }

    public void FicarInvensivel(float duracao)
    {
        invensivel = true;
        GameObject particulas = Instantiate(particulasInvencivel, transform.position + particulasInvencivel.transform.position, particulasInvencivel.transform.rotation, transform);
        // The particles are parented to the player and removed when the invincibility ends.
        Destroy(particulas, duracao);

        Invoke("CancelarInvencibilidade", duracao);
    }

    private void CancelarInvencibilidade()
    {
        invensivel = false;
    }

}
