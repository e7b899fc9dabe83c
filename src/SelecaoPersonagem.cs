/*
 * Browses the characters listed as children of personagensParent, remembering the index in
 * PlayerPrefs under "personagemSelecionado" and asking MenuPrincipal to focus that index on every
 * repaint. Unlike map selection, it does not toggle the children's active state. Unlocked
 * characters show their name, description, rune panel and confirm button; locked ones show "???"
 * and the unlock button. indexPersonagem is public so that other components, such as the rune
 * tooltip, can check rune compatibility against it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelecaoPersonagem : MonoBehaviour
{
    [Tooltip("GameObject que possui a lista de personagens")]
    public Transform personagensParent;
    [Header("Referencias")]
    public MenuPrincipal menuPrincipal;
    private GameObject[] personagens;
    public int indexPersonagem;
    private Personagem personagemSelecionado;
    public Text nomeTexto;
    public Text descricaoTexto;
    public GameObject botaoConfirmar;
    public GameObject botaoDesbloquear;
    public GameObject selecaoRunasPanel;
    [Header("Visual Quadro")]
    public Image fundoImagem;
    public Color fundoCorDesbloqueado;
    public Color fundoCorBloqueado;
    [Space(10)]
    public Image[] infoImagens;
    public Color infoCorDesbloqueado;
    public Color infoCorBloqueado;

    private float h;

    private void Start()
    {
        personagens = new GameObject[personagensParent.childCount];
        // A missing key reads as 0, and the saved index must be below the child count.
        indexPersonagem = PlayerPrefs.GetInt("personagemSelecionado");
        for (int i = 0; i < personagensParent.childCount; i++)
        {
            personagens[i] = personagensParent.GetChild(i).gameObject;
        }
        personagemSelecionado = personagens[indexPersonagem].GetComponent<Personagem>();

        AtualizarUI();
    }

    private void Update()
    {
        // GetButtonDown fires once per press, so holding the axis steps only once; the sign of the
        // axis then picks the direction.
        if (Input.GetButtonDown("Horizontal"))
        {
            h = Input.GetAxis("Horizontal");
            if (h > 0)
            {
                SelecionarProximo();
            }
            else if (h < 0)
            {
                SelecionarAnterior();
            }
        }
    }

    public void SelecionarProximo()
    {
        // With 4 characters, index 3 wraps to 0.
        indexPersonagem = (indexPersonagem + 1) % personagens.Length;
        PlayerPrefs.SetInt("personagemSelecionado", indexPersonagem);
        personagemSelecionado = personagens[indexPersonagem].GetComponent<Personagem>();

        AtualizarUI();
    }

    public void SelecionarAnterior()
    {
        // Adding the length keeps index 0 of 4 from going negative: it becomes 3.
        indexPersonagem = (indexPersonagem - 1 + personagens.Length) % personagens.Length;
        PlayerPrefs.SetInt("personagemSelecionado", indexPersonagem);
        personagemSelecionado = personagens[indexPersonagem].GetComponent<Personagem>();

        AtualizarUI();
    }

    private void AtualizarUI()
    {
        if (personagemSelecionado.desbloqueado)
        {
            fundoImagem.color = fundoCorDesbloqueado;
            for (int i = 0; i < infoImagens.Length; i++)
            {
                infoImagens[i].color = infoCorDesbloqueado;
            }
            nomeTexto.text = personagemSelecionado.Nome;
            descricaoTexto.text = personagemSelecionado.Descricao;
            selecaoRunasPanel.SetActive(true);
            botaoConfirmar.SetActive(true);
            // RefreshUI is called for locked and unlocked characters alike.
            personagemSelecionado.RefreshUI();
            botaoDesbloquear.SetActive(false);
        }
        else
        {
            fundoImagem.color = fundoCorBloqueado;
            for (int i = 0; i < infoImagens.Length; i++)
            {
                infoImagens[i].color = infoCorBloqueado;
            }
            nomeTexto.text = "???";
            descricaoTexto.text = "???";
            selecaoRunasPanel.SetActive(false);
            botaoConfirmar.SetActive(false);
            personagemSelecionado.RefreshUI();
            botaoDesbloquear.SetActive(true);
        }

        // Runs on every repaint, so the focus follows each change of selection and each unlock.
        menuPrincipal.FocarPersonagem(indexPersonagem);
    }

    public void Desbloquear()
    {
        personagemSelecionado.TentarComprar();
        if (personagemSelecionado.desbloqueado)
        {
            AtualizarUI();
        }
    }

    private void OnEnable()
    {
        // Focus is requested even before Start, using the inspector value of indexPersonagem; the
        // repaint waits for Start while personagemSelecionado is null.
        menuPrincipal.FocarPersonagem(indexPersonagem);
        if (personagemSelecionado != null)
        {
            AtualizarUI();
        }
    }
}
