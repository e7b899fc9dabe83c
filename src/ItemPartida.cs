/*
 * Base class for items bought with match points. Each instance finds the player by tag and watches
 * its own trigger to learn when the player is inside, showing the item's canvas only while stock
 * remains. The Buy button is read in every instance's Update, but TentarComprar acts only for the
 * item the player stands in. A successful spend lowers the stock, can double the price, plays a
 * sound, and then calls the subclass's Comprar.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class ItemPartida : MonoBehaviour
{
    protected GameObject jogador;
    private AudioSource itemSom;

    [Header("Detalhes")]
    public string nome = "Item";
    public string[] nomes;
    public int preco = 200;

    [Tooltip("Aumentar o preco apos compra?")]
    public bool aumentarPreco = true;
    public int quantidade = 3;

    [Header("Audio")]
    public AudioClip semDinheiro;
    public AudioClip comDinheiro;

    [Header("UI")]
    public GameObject canvasUI;
    public Text nomeTexto;
    public Text precoTexto;

    private bool jogadorDentro = false;

    public string Nome
    {
        get
        {
            return nomes[Opcoes.Instance.idioma];
        }
    }

    protected virtual void Awake()
    {
        jogador = GameObject.FindGameObjectWithTag("Player");
        itemSom = GetComponent<AudioSource>();
        // Writes the name and price into the labels before any language change or price
        // readjustment can run.
        nomeTexto.text = Nome;
        AtualizarPrecoUI();
    }

    protected virtual void Start()
    {
        // Subscribed here and removed in OnDestroy, so labels follow language changes only while
        // the object lives.
        Idioma.OnIdiomaAlterado += AtualizarNome;
    }

    void Update()
    {
        if (Input.GetButtonDown("Buy"))
        {
            TentarComprar();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == jogador)
        {
            jogadorDentro = true;
            // An item with no stock left keeps its canvas hidden, but jogadorDentro is still set.
            if (quantidade > 0)
                canvasUI.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == jogador)
        {
            jogadorDentro = false;
            canvasUI.SetActive(false);
        }
    }

    public void TentarComprar()
    {
        if (!jogadorDentro || quantidade <= 0)
        {
            return;
        }

        if (Score.Gastar(preco))
        {
            quantidade--;

            if (aumentarPreco)
            {
                // The price doubles on each purchase. From 200, it goes to 400 and then 800. With
                // quantidade 3, three purchases are possible.
                preco += preco;
            }

            AtualizarPrecoUI();
            if (quantidade <= 0)
            {
                canvasUI.SetActive(false);
            }

            itemSom.clip = comDinheiro;
            itemSom.Play();

            // Comprar runs after the stock, label and sound have been updated, and only when the
            // points were spent.
            Comprar();
        }
        else
        {
            itemSom.clip = semDinheiro;
            itemSom.Play();
        }
    }

    protected void AtualizarPrecoUI()
    {
        precoTexto.text = preco + " pts";
    }

    protected void AtualizarNome()
    {
        nomeTexto.text = Nome;
    }

    public abstract void Comprar();

    protected virtual void OnDestroy()
    {
        Idioma.OnIdiomaAlterado -= AtualizarNome;
    }
}
