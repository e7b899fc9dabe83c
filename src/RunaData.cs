/*
 * A rune icon in the inventory or selection grid that shows the tooltip on hover and can be
 * dragged. On end drag it snaps into the slot numbered slot of the grid that runaSelecao points
 * to.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RunaData : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Runa runa;
    public int quantidade;
    public int slot;

    private InventarioRunas inv;
    private SelecaoRunas sel;
    private Tooltip tooltip;

    private Vector2 offset;

    private CanvasGroup canvasGroup;

    public bool runaSelecao;

    void Awake()
    {
        inv = GameObject.FindGameObjectWithTag("RunaManager").GetComponent<InventarioRunas>();
        sel = GameObject.FindGameObjectWithTag("RunaManager").GetComponent<SelecaoRunas>();
        tooltip = inv.GetComponent<Tooltip>();
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        tooltip.Ativar(runa, false);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        tooltip.Desativar();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (runa != null)
        {
            offset = eventData.position - new Vector2(this.transform.position.x, this.transform.position.y);

            if (!runaSelecao)
            {
                // The icon is raised several levels so it leaves its slot; selection icons sit two
                // levels deeper, hence six parents instead of four.
                this.transform.SetParent(this.transform.parent.parent.parent.parent);
            }
            else
            {
                this.transform.SetParent(this.transform.parent.parent.parent.parent.parent.parent);
            }

            this.transform.position = eventData.position - offset;
            // Lets raycasts pass through the dragged icon, so the slot under the pointer receives
            // OnDrop.
            canvasGroup.blocksRaycasts = false;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (runa != null)
        {
            this.transform.position = eventData.position - offset;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Unity runs OnDrop before OnEndDrag, so when a RunaSlot changes slot during the drop,
        // this step snaps the icon into its new slot.
        if (!runaSelecao)
        {
            this.transform.SetParent(inv.slots[slot].transform);
            this.transform.position = inv.slots[slot].transform.position;
        }
        else
        {
            this.transform.SetParent(sel.slots[slot].transform);
            this.transform.position = sel.slots[slot].transform.position;
        }

        canvasGroup.blocksRaycasts = true;
    }
}
