/*
 * Keeps one rune per UI slot. Start creates one empty Runa entry and one slot object for each
 * child of slotPanel, then restores the saved selection from SaveManager into those slots. AddRuna
 * fills an empty entry and spawns a selecaoRuna icon under the slot, and RemoverRuna clears the
 * entry and destroys the icon, so the runas list and the slot children stay in step. An ID of -1
 * marks an empty entry throughout. SalvarRunasSelecionadas hands the list back to SaveManager,
 * optionally saving the inventory first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelecaoRunas : MonoBehaviour
{
    private InventarioRunas inv;
    private int numeroSlots;

    public List<Runa> runas = new List<Runa>();
    public List<GameObject> slots = new List<GameObject>();
    public GameObject selecaoPainel;
    public GameObject slotPanel;
    public GameObject selecaoRuna;

    void Awake()
    {
        inv = GetComponent<InventarioRunas>();
    }

    void Start()
    {
        for (int i = 0; i < slotPanel.transform.childCount; i++)
        {
            // runas and slots share indexes, so the rune shown in slot i is always runas[i].
            runas.Add(new Runa());
            slots.Add(slotPanel.transform.GetChild(i).gameObject);
        }

        // Each saved rune goes back to the slot with the same index, and saved entries with ID -1
        // leave that slot empty.
        for (int i = 0; i < SaveManager.Instance.runasSelecionadas.Count; i++)
        {
            if (SaveManager.Instance.runasSelecionadas[i].ID != -1)
            {
                AddRuna(SaveManager.Instance.runasSelecionadas[i], i);
            }
        }
    }

    public void AddRuna(Runa runa, int slot)
    {
        // An occupied slot is left as it is, so the call does nothing rather than replacing the
        // rune.
        if (runas[slot].ID == -1)
        {
            runas[slot] = runa;

            // Only one icon is spawned per slot: if the slot already has a child, no icon is
            // added.
            if (slots[slot].transform.childCount == 0)
            {
                GameObject obj = Instantiate(selecaoRuna, slots[slot].transform);
                RunaData runaData = obj.GetComponent<RunaData>();
                runaData.runa = runa;
                runaData.quantidade = 1;
                runaData.slot = slot;
                obj.transform.position = slots[slot].transform.position;
                runa.InstanciaSprite();
                obj.GetComponent<Image>().sprite = runa.Sprite;
                obj.name = runa.Nome;
            }
        }
    }

    public void RemoverRuna(RunaData runaData)
    {
        runas[runaData.slot] = new Runa();
        // DestroyImmediate removes the icon at once, so childCount reads 0 in the same frame and a
        // following AddRuna to that slot can spawn a new icon.
        DestroyImmediate(runaData.gameObject);
    }

    public bool ExisteNaSelecao(Runa runa)
    {
        // Runes are compared by ID only, so an empty rune (ID -1) matches any empty entry.
        foreach (Runa r in runas)
        {
            if (r.ID == runa.ID)
            {
                return true;
            }
        }
        return false;
    }

    public int TotalRunas()
    {
        int total = 0;

        foreach (Runa r in runas)
        {
            if (r.ID != -1)
                total++;
        }

        return total;
    }

    /// <summary>
    /// Returns the lowest empty index, or -1 when every slot is taken.
    /// </summary>
    public int GetSlotVazio()
    {
        for (int i = 0; i < runas.Count; i++)
        {
            if (runas[i].ID == -1)
            {
                return i;
            }
        }
        return -1;
    }

    public void SalvarRunasSelecionadas(bool salvarInventario)
    {
        if (salvarInventario)
        {
            inv.SalvarInventario(false);
        }
        SaveManager.Instance.SalvarRunasSelecionadas(runas, true);
    }
}
