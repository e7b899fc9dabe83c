/*
 * Base for every weapon: it owns ammunition, the attack cooldown and the ammo display, while
 * subclasses supply the attack itself. TentarAtacar is the single entry point; it checks the
 * cooldown and ammo, then hands over to IniciarAtaque. The shared timer is only read here, so each
 * subclass's Update must advance it.
 */
using UnityEngine;

public abstract class Arma : MonoBehaviour
{
    [Header("UI")]
    public Sprite icone;
    public string nome;
    public string[] nomes;

    [Header("Parametros")]
    public int dano = 20;
    public bool municaoInfinita = false;
    public int municaoMaxima = 150;
    public int municaoPente = 30;
    public float tempoAtaque = 0.25f;
    public float tempoEfeitos = 0.3f;

    private int municaoMaximaInicial;
    private int municaoRestante;
    protected int municaoAtual;

    protected AudioSource somArma;
    protected float timer;
    public bool estaAtacando = false;
    protected Animator anim;

    //----------------

    public string Nome
    {
        get
        {
            return nomes[Opcoes.Instance.idioma];

        }
    }

    protected virtual void Awake()
    {
        somArma = GetComponent<AudioSource>();

        municaoRestante = municaoMaxima;
        municaoMaximaInicial = municaoMaxima;
        municaoAtual = municaoPente;

        // Starting the timer at the cooldown lets the first attack fire at once.
        timer = tempoAtaque;
        // Requires an object tagged Player with an Animator, otherwise Awake fails.
        anim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
    }

    protected virtual void Start()
    {
        AtualizarUI();
    }

    public void TentarAtacar()
    {
        // Attacks are refused during an attack, during the cooldown and while time scale is zero;
        // a refused call changes nothing.
        if (!estaAtacando && timer >= tempoAtaque && Time.timeScale != 0)
        {
            if (!municaoInfinita)
            {
                if (municaoAtual == 0)
                {
                    // An empty magazine reloads instantly on the same trigger pull; if the reserve
                    // is also empty the attack is dropped and the timer is not reset.
                    if (!Recarregar()) return;
                }

                municaoAtual--;
                AtualizarUI();
            }

            timer = 0;
            IniciarAtaque();
        }
    }

    private bool Recarregar()
    {
        // With pente 30 and 40 in reserve, the first reload gives 30 and leaves 10, the next gives
        // the last 10, and the one after returns false.
        if (municaoRestante >= municaoPente)
        {
            municaoRestante -= municaoPente;
            municaoAtual = municaoPente;
            return true;
        }
        else if (municaoRestante > 0)
        {
            municaoAtual = municaoRestante;
            municaoRestante = 0;
            return true;
        }

        return false;
    }

    public void AtualizarUI()
    {
        if (!municaoInfinita)
            Municao.AtualizarMunicao(municaoAtual, municaoRestante);
        else
            Municao.AtualizarMunicao(0, 0);
    }

    public void MunicaoMaxima()
    {
        municaoRestante = municaoMaxima;
        AtualizarUI();
    }

    public void UpgradeMunicao()
    {
        // Adds the integer half of the starting maximum each time (150 becomes 225, then 300) and
        // refills the reserve to the new value.
        municaoMaxima += municaoMaximaInicial/2;
        MunicaoMaxima();
    }

    public virtual void AjustarDano(int aumento)
    {
        dano += aumento;
    }

    public virtual void AjustarTempoAtaque(float tempo)
    {
        // A change that would take the cooldown below 0.075 s is ignored entirely; an accepted
        // change shifts the effects window by the same amount.
        if (tempoAtaque + tempo >= 0.075f)
        {
            tempoAtaque += tempo;
            tempoEfeitos += tempo;
        }
    }

    public abstract void IniciarAtaque();
    public abstract void Atacar();
    public abstract void FinalizarAtaque();

    public abstract void Especial();

    public abstract void DesabilitarEfeitos();
}
