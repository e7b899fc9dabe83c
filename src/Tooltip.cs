/*
 * Shows a floating rune description that follows the mouse. The rich text is built from the rune's
 * name, description, stacking rule and type, plus either shop data (owned count and price) or,
 * outside the shop, whether the currently chosen character may use it. Ativar records the rune,
 * fetches the owned count for shop tooltips, builds the text and shows the panel. Update then
 * keeps the panel beside the cursor unless a joystick is in use. AtualizarAposCompra bumps the
 * cached count after a purchase and rebuilds the shop text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tooltip : MonoBehaviour
{
    private Runa runa;
    private string data;
    private InventarioRunas inv;
    private int quantidadeNoInv;
    private Vector3 offset;
    /// <summary>
    /// Half the screen height in pixels, taken once at Start; cursor positions below it change the
    /// tooltip offset.
    /// </summary>
    private float middleScreen;
    private RectTransform rectTransform;

    public GameObject tooltip;
    private Text tooltipText;
    public SelecaoPersonagem selecaoPersonagem;

    void Awake()
    {
        tooltipText = tooltip.GetComponentInChildren<Text>();
        inv = GetComponent<InventarioRunas>();
        rectTransform = tooltip.GetComponent<RectTransform>();
    }

    void Start()
    {
        tooltip.SetActive(false);
        // Integer division: a 1080-pixel-high screen gives 540.
        middleScreen = Screen.height / 2;
    }

    void Update()
    {
        if (tooltip.activeSelf && ControleManager.usandoJoystick == false)
        {
            // In the lower half the panel is raised by its own height and shifted 10 pixels right;
            // in the upper half it is placed at the cursor itself.
            if (Input.mousePosition.y < middleScreen)
            {
                offset.Set(10, rectTransform.rect.height, 0);
            }
            else
            {
                offset.Set(0, 0, 0);
            }

            tooltip.transform.position = Input.mousePosition + offset;
        }
    }

    public void Ativar(Runa runa, bool tooltipLoja)
    {
        this.runa = runa;
        // A null rune or one with ID -1 leaves the panel as it was, although this.runa has already
        // been replaced.
        if (runa != null && runa.ID != -1)
        {
            if (tooltipLoja)
            {
                // The owned count is refreshed only for shop tooltips; other tooltips leave
                // quantidadeNoInv unchanged.
                quantidadeNoInv = inv.QuantidadeNoInventario(runa);
            }
            ConstruirDataString(tooltipLoja);

            if (Input.mousePosition.y < middleScreen)
            {
                offset.Set(10, rectTransform.rect.height, 0);
            }
            else
            {
                offset.Set(0, 0, 0);
            }

            tooltip.SetActive(true);
        }
    }

    public void Ativar(Runa runa, bool tooltipLoja, Vector2 posicao)
    {
        // Unlike the other overload, an empty rune hides the tooltip here. Update overwrites the
        // position set here whenever the mouse, not a joystick, is in use.
        if (runa.ID != -1)
        {
            tooltip.transform.position = posicao;
            Ativar(runa, tooltipLoja);
        }
        else
        {
            Desativar();
        }
    }

    public void Desativar()
    {
        tooltip.SetActive(false);
    }

    private void ConstruirDataString(bool tooltipLoja)
    {
        data = "<size=22><color=#FFFFFF><b>" + runa.Nome + "</b></color></size>\n\n";
        data += "<color=#e2e2e2>" + runa.Descricao + "</color>\n";
        if (runa.EfeitoAcumulavel)
            data += "<color=#FFFFFF><b>" + Idioma.idiomaSelecionado["RUNA_EFEITO_ACUMULAVEL"] + "</b></color>\n\n";
        else
            data += "<color=#FFFFFF><b>" + Idioma.idiomaSelecionado["RUNA_EFEITO_NAO_ACUMULAVEL"] + "</b></color>\n\n";
        // Types other than 0 and 1 add no type line.
        if (runa.Tipo == 0)
            data += "<color=#00f6ff><b>" + Idioma.idiomaSelecionado["RUNA_FORTIFICADA"] + "</b></color>";
        else if (runa.Tipo == 1)
            data += "<color=#FFFF00><b>" + Idioma.idiomaSelecionado["RUNA_FRAGIL"] + "</b></color>";
        if (tooltipLoja)
        {
            data += "\n<color=#ffffff>" + Idioma.idiomaSelecionado["RUNA_NO_INVENTARIO"] + ": " + quantidadeNoInv + "</color>";
            // The price is white when the balance covers it and red otherwise. A price equal to
            // the balance counts as affordable: 50G with 50 coins shows white.
            if(MoedaManager.saldoJogador >= runa.Preco)
                data += "\n\n<color=#FFFFFF><b>" + runa.Preco + "G</b></color>";
            else
                data += "\n\n<color=#E2172A><b>" + runa.Preco + "G</b></color>";
        }
        else
        {
            // Compatibility is checked against the character index currently chosen in
            // selecaoPersonagem.
            if(!runa.Permitido(selecaoPersonagem.indexPersonagem))
                data += "\n\n<color=#E2172A><b>" + Idioma.idiomaSelecionado["RUNA_NAO_COMPATIVEL"] + "</b></color>";
        }

        tooltipText.text = data;
    }

    public void AtualizarAposCompra()
    {
        // Counts locally instead of asking the inventory again. The text is rebuilt with the shop
        // layout, so the open tooltip is taken to be a shop one.
        quantidadeNoInv++;

        if (tooltip.activeSelf)
        {
            ConstruirDataString(true);
        }
    }
}
