/*
 * Browses the maps listed as children of mapasParent, keeping only the current one visible and
 * remembering its index in PlayerPrefs under "mapaSelecionado". Left and right input, or the arrow
 * buttons, wrap around the list. Each move swaps the active child, re-reads its Mapa component and
 * repaints the panel. Unlocked maps show their name, description and confirm button; locked maps
 * show "???" and an unlock button. Confirmar passes the map key to MenuPrincipal, and the map list
 * is shown only while this panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelecaoMapa : MonoBehaviour
{
    [Tooltip("GameObject que possui a lista de mapas")]
    public Transform mapasParent;
    public MenuPrincipal menuPrincipal;
    public Text nomeTexto;
    public Text descricaoTexto;
    public GameObject botaoConfirmar;
    public GameObject botaoDesbloquear;
    [Header("Visual Quadro")]
    public Image fundoImagem;
    public Color fundoCorDesbloqueado;
    public Color fundoCorBloqueado;
    [Space(10)]
    public Image[] infoImagens;
    public Color infoCorDesbloqueado;
    public Color infoCorBloqueado;

    private GameObject[] mapas;
    private int indexMapa;
    private Mapa mapaSelecionado;
    private float h;
    private bool usandoBotao;

    private void Start()
    {
        mapas = new GameObject[mapasParent.childCount];
        // A missing key reads as 0, so the first map is picked on first run. The stored index must
        // be lower than the child count.
        indexMapa = PlayerPrefs.GetInt("mapaSelecionado");
        for (int i = 0; i < mapas.Length; i++)
        {
            mapas[i] = mapasParent.GetChild(i).gameObject;
            // Every map is hidden first so that only the saved one stays visible.
            mapas[i].SetActive(false);
        }
        mapas[indexMapa].SetActive(true);
        mapaSelecionado = mapas[indexMapa].GetComponent<Mapa>();

        AtualizarUI();
    }

    private void Update()
    {
        h = Input.GetAxisRaw("Horizontal");
        // usandoBotao makes one tilt move one step. The axis must return to exactly 0 before
        // another move, so holding right does not scroll every frame.
        if (h > 0 && !usandoBotao)
        {
            SelecionarProximo();
            usandoBotao = true;
        }
        else if (h < 0 && !usandoBotao)
        {
            SelecionarAnterior();
            usandoBotao = true;
        }
        else if (h == 0)
            usandoBotao = false;
    }

    public void SelecionarProximo()
    {
        mapas[indexMapa].SetActive(false);
        // With 3 maps, index 2 wraps to 0.
        indexMapa = (indexMapa + 1) % mapas.Length;
        PlayerPrefs.SetInt("mapaSelecionado", indexMapa);
        mapas[indexMapa].SetActive(true);
        mapaSelecionado = mapas[indexMapa].GetComponent<Mapa>();

        AtualizarUI();
    }

    public void SelecionarAnterior()
    {
        mapas[indexMapa].SetActive(false);
        // Adding the length keeps the value non-negative: index 0 of 3 becomes (0 - 1 + 3) % 3 =
        // 2.
        indexMapa = (indexMapa - 1 + mapas.Length) % mapas.Length;
        PlayerPrefs.SetInt("mapaSelecionado", indexMapa);
        mapas[indexMapa].SetActive(true);
        mapaSelecionado = mapas[indexMapa].GetComponent<Mapa>();

        AtualizarUI();
    }

    private void AtualizarUI()
    {
        if (mapaSelecionado.desbloqueado)
        {
            fundoImagem.color = fundoCorDesbloqueado;
            for (int i = 0; i < infoImagens.Length; i++)
            {
                infoImagens[i].color = infoCorDesbloqueado;
            }
            nomeTexto.text = mapaSelecionado.Nome;
            descricaoTexto.text = mapaSelecionado.Descricao;
            botaoConfirmar.SetActive(true);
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
            botaoConfirmar.SetActive(false);
            botaoDesbloquear.SetActive(true);
        }
    }

    public void Confirmar()
    {
        menuPrincipal.SetMapa(mapaSelecionado.NOME_KEY);
    }

    public void Desbloquear()
    {
        // The purchase result is read back from desbloqueado, and a failed purchase leaves the
        // panel unchanged.
        mapaSelecionado.TentarComprar();
        if (mapaSelecionado.desbloqueado)
        {
            AtualizarUI();
        }
    }

    private void OnEnable()
    {
        mapasParent.gameObject.SetActive(true);
        // On first activation OnEnable runs before Start, while mapaSelecionado is still null, so
        // Start does the first repaint.
        if (mapaSelecionado != null)
        {
            AtualizarUI();
        }
    }

    private void OnDisable()
    {
        // The null check covers teardown, when mapasParent may already be destroyed.
        if (mapasParent != null)
            mapasParent.gameObject.SetActive(false);
    }
}
