/*
 * Base class for items bought with saved coins rather than match points. TentarComprar asks
 * MoedaManager to spend the price. On success it plays comDinheiro and calls the subclass's
 * Comprar, and otherwise it plays semDinheiro. RefreshUI writes the price and colors it by whether
 * the saved balance covers it. Names and descriptions are picked by the language index in Opcoes.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public abstract class Item : MonoBehaviour
{
    public int preco;
    public string[] nomes;
    [TextArea]
    public string[] descricoes;

    public string Nome
    {
        get
        {
            // The arrays must have an entry for every language index that Opcoes can hold.
            return nomes[Opcoes.Instance.idioma];
        }
    }

    public string Descricao
    {
        get
        {
            return descricoes[Opcoes.Instance.idioma];
        }
    }

    private AudioSource audioItem;
    public AudioClip comDinheiro;
    public AudioClip semDinheiro;

    [Tooltip("Display que possui um Text como children")]
    public GameObject precoDisplay;
    private Text precoTexto;
    public Color corInsuficiente;
    public Color corSuficiente;

    protected virtual void Start()
    {
        // The lookups are repeated in OnEnable with null checks because OnEnable runs before Start
        // on the first activation, and a lookup is done only once.
        if (audioItem == null)
        {
            audioItem = GetComponent<AudioSource>();
        }
        if (precoTexto == null)
        {
            precoTexto = precoDisplay.GetComponentInChildren<Text>();
        }
        RefreshUI();
    }

    protected abstract void Comprar();

    public void TentarComprar()
    {
        if (MoedaManager.GastarSaldoJogador(preco))
        {
            audioItem.clip = comDinheiro;
            audioItem.Play();
            Comprar();
        }
        else
        {
            audioItem.clip = semDinheiro;
            audioItem.Play();
        }
    }

    public virtual void RefreshUI()
    {
        precoTexto.text = "" + preco;
        // Equality counts as affordable. A price of 100 with a balance of 100 gets corSuficiente.
        if (preco > MoedaManager.saldoJogador)
        {
            precoTexto.color = corInsuficiente;
        }
        else
        {
            precoTexto.color = corSuficiente;
        }
    }

    protected virtual void OnEnable()
    {
        if (audioItem == null)
        {
            audioItem = GetComponent<AudioSource>();
        }
        if (precoTexto == null)
        {
            precoTexto = precoDisplay.GetComponentInChildren<Text>();
        }
        RefreshUI();
    }
}
