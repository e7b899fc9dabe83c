/*
 * The rune store. Start offers the runes every character may use or that belong to the first,
 * free character; DesbloquearRunasPersonagem adds an unlocked character's runes. Each rune is
 * offered once, in a slot made from lojaSlot under slotPanel. Comprar spends the price from the
 * player's coins; on success the rune goes to the inventory, which saves, the open tooltip is
 * refreshed and OnCompraRealizada lets the slots recolour their prices. Too few coins, or an
 * inventory with no room for the rune, change nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class LojaRunas : MonoBehaviour
{
    public GameObject slotPanel;
    public GameObject lojaSlot;
    public EventSystem eventSystem;

    public delegate void AcaoCompraRealizada();
    public event AcaoCompraRealizada OnCompraRealizada;

    private RunaDatabase database;
    private InventarioRunas inventario;
    private Tooltip tooltip;

    private List<Runa> runas = new List<Runa>();
    private List<GameObject> slots = new List<GameObject>();

    void Awake()
    {
        database = GetComponent<RunaDatabase>();
        inventario = GetComponent<InventarioRunas>();
        tooltip = GetComponent<Tooltip>();
    }

    void Start()
    {
        foreach (Runa r in database.FindAllDesbloqueado())
        {
            AddRuna(r);
        }
    }

    public void DesbloquearRunasPersonagem(int idPersonagem)
    {
        foreach (Runa r in database.FindByPermissao(idPersonagem))
        {
            AddRuna(r);
        }
    }

    private void AddRuna(Runa runa)
    {
        if (runas.Contains(runa))
            return;

        runas.Add(runa);
        GameObject slot = Instantiate(lojaSlot, slotPanel.transform);
        RunaLojaSlot lojaSlotScript = slot.GetComponent<RunaLojaSlot>();
        lojaSlotScript.runa = runa;
        lojaSlotScript.index = slots.Count;
        slot.name = runa.Nome;
        slots.Add(slot);
    }

    public void Comprar(Runa runa, int index)
    {
        // Com os slots todos ocupados so cabe uma runa fragil que ja esta no inventario
        bool cabe = inventario.runas.Exists(r => r.ID == -1) || (runa.Tipo == 1 && inventario.ExisteNoInventario(runa));
        if (cabe && MoedaManager.GastarSaldoJogador(runa.Preco))
        {
            inventario.AddRuna(runa.ID);
            tooltip.AtualizarAposCompra();

            if (OnCompraRealizada != null)
                OnCompraRealizada();
        }
    }

    public void SelecionarPrimeiroSlot()
    {
        eventSystem.SetSelectedGameObject(slots[0]);
    }
}
