/*
 * One shop entry: clicking its button buys runa through LojaRunas with this slot's index. The
 * price text is recolored at start and after every purchase, white when the player's coins cover
 * it and red otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RunaLojaSlot : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler
{
    public int index;
    public Runa runa;

    private LojaRunas loja;
    private Button botaoPC;
    public Text textoPreco;
    private Tooltip tooltip;

    void Awake()
    {
        loja = GameObject.FindGameObjectWithTag("RunaManager").GetComponent<LojaRunas>();
        botaoPC = GetComponent<Button>();
        tooltip = loja.GetComponent<Tooltip>();
    }

    void Start()
    {    
        botaoPC.onClick.AddListener(Comprar);
        // Purchases change the balance, so every slot repaints its price when LojaRunas reports
        // one; OnDestroy removes the handler.
        loja.OnCompraRealizada += AtualizarPreco;
        AtualizarPreco();
    }

    private void Comprar()
    {
        loja.Comprar(runa, index);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        tooltip.Ativar(runa, true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        tooltip.Desativar();
    }

    private void AtualizarPreco()
    {
        if (MoedaManager.saldoJogador >= runa.Preco)
        {
            textoPreco.text = "<color=#FFFFFF>" + runa.Preco + "</color>";
        }
        else
        {
            textoPreco.text = "<color=#E2172A>" + runa.Preco + "</color>";
        }
    }

    void OnDestroy()
    {
        loja.OnCompraRealizada -= AtualizarPreco;
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (ControleManager.usandoJoystick)
        {
            // A controller has no hover, so selecting the slot shows the tooltip, offset from the
            // slot's position.
            tooltip.Ativar(runa, true, transform.position + new Vector3(20, 50));
        }
    }
}
