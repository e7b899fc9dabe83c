/*
 * One slot of either the inventory grid or the selection grid, as slotSelecao says. Mouse players
 * move runes by dropping a RunaData icon on a slot, handled in OnDrop. Controller players click
 * the slot button, which moves one rune between the grids while the selection panel is open. Both
 * paths keep the runas arrays of InventarioRunas and SelecaoRunas in step with the icons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class RunaSlot : MonoBehaviour, IDropHandler, ISelectHandler
{
    public int index;

    private InventarioRunas inv;
    private SelecaoRunas sel;
    private Button botao;
    private Tooltip tooltip;

    public bool slotSelecao;

    void Awake()
    {
        inv = GameObject.FindGameObjectWithTag("RunaManager").GetComponent<InventarioRunas>();
        sel = GameObject.FindGameObjectWithTag("RunaManager").GetComponent<SelecaoRunas>();
        tooltip = inv.GetComponent<Tooltip>();
        botao = GetComponent<Button>();
    }

    void Start()
    {
        ControleManager.OnControleAlterado += ToggleBotao;
        botao.onClick.AddListener(OnSlotClicado);
        // The button is enabled only while a joystick is in use, so clicks are the controller
        // path; OnDestroy removes the handler.
        ToggleBotao();
    }

    private void OnSlotClicado()
    {
        if (sel.selecaoPainel.activeInHierarchy)
        {
            if (!slotSelecao && inv.runas[index].ID != -1)
            {
                // An inventory click moves one rune into the first free selection slot, if there
                // is one; it is added there before UsarRuna, which may destroy the icon.
                int slotDesocupado = sel.GetSlotVazio();

                if (slotDesocupado != -1)
                {
                    RunaData item = GetComponentInChildren<RunaData>();
                    sel.AddRuna(item.runa, slotDesocupado);
                    inv.UsarRuna(item);
                }
            }
            else if (slotSelecao && sel.runas[index].ID != -1)
            {
                RunaData item = GetComponentInChildren<RunaData>();
                inv.AddRuna(item.runa);
                sel.RemoverRuna(item);
            }
        }
    }

    public void OnDrop(PointerEventData eventData)
    {
        RunaData item = eventData.pointerDrag.GetComponent<RunaData>();
    
        if (item == null)
            return;

        if (!slotSelecao)
        {
            if (inv.runas[index].ID == -1)
            {
                // A move within the inventory to an empty slot only changes the bookkeeping here;
                // OnEndDrag then places the icon in its new slot.
                if (!item.runaSelecao)
                {
                    inv.runas[item.slot] = new Runa();
                    inv.runas[index] = item.runa;
                    item.slot = index;
                }
                else
                {
                    inv.AddRuna(item.runa, index);
                    sel.RemoverRuna(item);
                }
            }
            else if (!item.runaSelecao && item.slot != index)
            {
                // Swaps two inventory icons: the target icon goes to the dragged icon's old slot,
                // and both runas entries and slot numbers are exchanged.
                Transform alvo = transform.GetChild(0);
                RunaData dataAlvo = alvo.GetComponent<RunaData>();
                dataAlvo.slot = item.slot;
                alvo.SetParent(inv.slots[item.slot].transform);
                alvo.position = inv.slots[item.slot].transform.position;
                inv.runas[item.slot] = dataAlvo.runa;
                inv.runas[index] = item.runa;
                item.slot = index;
                item.transform.SetParent(this.transform);
                item.transform.position = this.transform.position;
            }
            else if (item.runaSelecao)
            {
                // A selection rune dropped on the same rune in the inventory is added to the
                // inventory and removed from the selection.
                if (item.runa.ID == inv.runas[index].ID)
                {
                    inv.AddRuna(item.runa, index);
                    sel.RemoverRuna(item);
                }
                else
                {
                    Transform alvo = transform.GetChild(0);
                    RunaData dataAlvo = alvo.GetComponent<RunaData>();
                    // The target rune is read before UsarRuna can reset the slot. One copy leaves
                    // the inventory; if that empties the slot, the dragged rune takes it,
                    // otherwise it stacks or takes the first free slot.
                    Runa runaAlvo = inv.runas[index];
                    inv.UsarRuna(dataAlvo);

                    if (inv.runas[index].ID == -1)
                    {
                        inv.AddRuna(item.runa, index);
                    }
                    else
                    {
                        inv.AddRuna(item.runa);
                    }

                    // The slot is read before RemoverRuna, and the target rune then fills that
                    // selection slot.
                    int slot = item.slot;
                    sel.RemoverRuna(item);
                    sel.AddRuna(runaAlvo, slot);
                }
            }
        }
        else if (slotSelecao && !item.runaSelecao)
        {
            if (sel.runas[index].ID == -1)
            {
                sel.AddRuna(item.runa, index);
                inv.UsarRuna(item);
            }
            else if (item.runa.ID != sel.runas[index].ID)
            {
                // Swap with a selection slot holding a different rune. Dropping the same rune, or
                // moving a selection icon onto a selection slot, changes nothing, and the icon
                // snaps back.
                Transform alvo = transform.GetChild(0);
                RunaData dataAlvo = alvo.GetComponent<RunaData>();
                Runa runaAlvo = sel.runas[index];
                sel.RemoverRuna(dataAlvo);
                sel.AddRuna(item.runa, index);

                int slot = item.slot;
                inv.UsarRuna(item);

                if (inv.runas[slot].ID == -1)
                {
                    inv.AddRuna(runaAlvo, slot);
                }
                else
                {
                    inv.AddRuna(runaAlvo);
                }
            }
        }
    }

    void OnDestroy()
    {
        ControleManager.OnControleAlterado -= ToggleBotao;
    }

    private void ToggleBotao()
    {
        botao.enabled = ControleManager.usandoJoystick;
    }

    public void OnSelect(BaseEventData eventData)
    {
        if (ControleManager.usandoJoystick)
        {
            if (!slotSelecao)
            {
                tooltip.Ativar(inv.runas[index], true, transform.position + new Vector3(20, 50));
            }
            else
            {
                tooltip.Ativar(sel.runas[index], true, transform.position + new Vector3(20, 50));
            }
        }
    }
}
