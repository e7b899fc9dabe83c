/*
 * Keeps a fixed grid of inventory slots, pairing each runas entry with a slot object in slots and
 * each occupied slot with a RunaData icon in runaDataList. Start builds the grid, then rebuilds
 * the icons from the SaveManager entries. The AddRuna overloads, UsarRuna and the slot drop
 * handlers change the lists and the icons together. Runes of Tipo 1 stack as a count on one icon,
 * while other runes take one slot each.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InventarioRunas : MonoBehaviour
{
    private int numeroSlots = 24;

    public GameObject inventarioPanel;
    public GameObject slotPanel;
    public GameObject inventarioSlot;
    public GameObject inventarioRuna;

    /// <summary>
    /// Indexed by slot; the code treats a Runa with ID -1 as an empty slot and resets a slot by
    /// assigning new Runa().
    /// </summary>
    public List<Runa> runas = new List<Runa>();
    public List<GameObject> slots = new List<GameObject>();
    /// <summary>
    /// Kept in insertion order, not slot order; each RunaData stores its own slot, and positions
    /// shift when UsarRuna removes an entry.
    /// </summary>
    public List<RunaData> runaDataList = new List<RunaData>();

    private RunaDatabase database;
    private SelecaoRunas selecao;
    private LojaRunas loja;

    public EventSystem eventSystem;
    public GameObject botaoJogar;

    void Awake()
    {
        database = GetComponent<RunaDatabase>();
        selecao = GetComponent<SelecaoRunas>();
        loja = GetComponent<LojaRunas>();
    }

    void Start()
    {
        // Slots must exist before the saved runes load below, because CarregarRuna indexes runas
        // and slots by the saved slot number.
        for (int i = 0; i < numeroSlots; i++)
        {
            runas.Add(new Runa());        
            slots.Add(Instantiate(inventarioSlot));
            slots[i].transform.SetParent(slotPanel.transform);
            slots[i].transform.localScale = Vector3.one;
            slots[i].GetComponent<RunaSlot>().index = i;
        }

        foreach (RunaDataTO r in SaveManager.Instance.runaDataToList)
        {
            CarregarRuna(r.Runa, r.Quantidade, r.Slot);
        }
    }

    public void AddRuna(int id)
    {
        Runa runaParaAdicionar = database.FindById(id);
        AddRuna(runaParaAdicionar);
        SalvarInventario(true);
    }

    public void AddRuna(Runa runa)
    {
        int index = GetIndex(runa);

        // A Tipo 1 rune that is already present only has its count raised, and the grid is left
        // alone; for example, a stack of 2 becomes 3 and its child text shows 3.
        if (runa.Tipo == 1 && index != -1)
        {
            runaDataList[index].quantidade++;
            runaDataList[index].transform.GetChild(0).GetComponent<Text>().text = runaDataList[index].quantidade.ToString();
        }
        else
        {
            // Otherwise the rune goes into the lowest-numbered empty slot; if every slot is taken,
            // the loop ends and nothing is added.
            for (int r = 0; r < runas.Count; r++)
            {
                if (runas[r].ID == -1)
                {
                    runas[r] = runa;
                    GameObject iconeRuna = Instantiate(inventarioRuna, slots[r].transform);
                    RunaData data = iconeRuna.GetComponent<RunaData>();
                    data.runa = runa;
                    data.quantidade = 1;
                    data.slot = r;
                    runaDataList.Add(data);
                    iconeRuna.transform.position = slots[r].transform.position;
                    runa.InstanciaSprite();
                    iconeRuna.GetComponent<Image>().sprite = runa.Sprite;
                    iconeRuna.name = runa.Nome;
                    break;
                }
            }
        }
    }

    public void AddRuna(Runa runa, int slot)
    {
        int index = GetIndex(runa);

        if (runa.Tipo == 1 && index != -1)
        {
            runaDataList[index].quantidade++;
            runaDataList[index].transform.GetChild(0).GetComponent<Text>().text = runaDataList[index].quantidade.ToString();
        }
        else
        {
            // Unlike the overload above, only the given slot is tried; if it is occupied and the
            // rune does not stack, nothing happens.
            if (runas[slot].ID == -1)
            {
                runas[slot] = runa;
                GameObject iconeRuna = Instantiate(inventarioRuna, slots[slot].transform);
                RunaData data = iconeRuna.GetComponent<RunaData>();
                data.runa = runa;
                data.quantidade = 1;
                data.slot = slot;
                runaDataList.Add(data);
                iconeRuna.transform.position = slots[slot].transform.position;
                runa.InstanciaSprite();
                iconeRuna.GetComponent<Image>().sprite = runa.Sprite;
                iconeRuna.name = runa.Nome;
            }
        }
    }

    public void UsarRuna(RunaData runaData)
    {
        if (runaData.quantidade > 1)
        {
            runaData.quantidade--;
            // The text is cleared once one rune remains, so single icons show no number; 3 becomes
            // 2 and shows 2, and 2 becomes 1 and shows nothing.
            runaData.transform.GetChild(0).GetComponent<Text>().text = runaData.quantidade > 1 ? runaData.quantidade.ToString() : "";
        }
        else
        {
            // For the last rune, the slot is reset, the icon leaves runaDataList and its object is
            // destroyed immediately, so callers must not use runaData afterwards.
            runas[runaData.slot] = new Runa();
            runaDataList.Remove(runaData);
            DestroyImmediate(runaData.gameObject);
        }
    }

    private void CarregarRuna(Runa runa, int quantidade, int slot)
    {
        // The slot gets a new Runa built from the loaded fields, while the icon below keeps the
        // loaded instance itself.
        runas[slot] = new Runa(runa.ID, runa.Nomes, runa.Descricoes, runa.Preco, runa.Tipo, runa.EfeitoAcumulavel, runa.Permissoes, runa.Referencia);

        GameObject iconeRuna = Instantiate(inventarioRuna, slots[slot].transform);
        RunaData data = iconeRuna.GetComponent<RunaData>();
        data.runa = runa;
        data.quantidade = quantidade;

        if (quantidade > 1)
        {
            data.transform.GetChild(0).GetComponent<Text>().text = data.quantidade.ToString();
        }

        data.slot = slot;
        runaDataList.Add(data);
        iconeRuna.transform.position = slots[slot].transform.position;
        runa.InstanciaSprite();
        iconeRuna.GetComponent<Image>().sprite = runa.Sprite;
        iconeRuna.name = runa.Nome;
    }

    public bool ExisteNoInventario(Runa runa)
    {
        foreach (RunaData r in runaDataList)
        {
            if (r.runa.ID == runa.ID)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Returns the position in runaDataList of the first icon with the same ID, or -1; it is a list
    /// position, not a slot number.
    /// </summary>
    public int GetIndex(Runa runa)
    {
        int index = -1;

        for (int r = 0; r < runaDataList.Count; r++)
        {
            if (runaDataList[r].runa.ID == runa.ID)
            {
                index = r;
                break;
            }
        }

        return index;
    }

    public int QuantidadeNoInventario(Runa runa)
    {
        int quantidade = 0;

        // Sums the quantity of the first child RunaData of each slot whose rune has the same ID.
        for (int r = 0; r < runas.Count; r++)
        {
            if (runas[r].ID == runa.ID)
            {
                quantidade += slots[r].transform.GetChild(0).GetComponent<RunaData>().quantidade;
            }
        }

        return quantidade;
    }

    public void SalvarInventario(bool gravar)
    {
        // Selected runes are saved first with false, and only the inventory call passes gravar on.
        if (selecao.TotalRunas() > 0)
        {
            selecao.SalvarRunasSelecionadas(false);
        }

        SaveManager.Instance.SalvarInventario(runaDataList, gravar);
    }

    public void SelecionarPrimeiroSlot()
    {
        eventSystem.SetSelectedGameObject(slots[0]);
    }

    public void TratarFechamento()
    {
        // Focus after closing depends on the open panel: the play button while selection is
        // active, otherwise the shop's first slot.
        if (selecao.selecaoPainel.activeInHierarchy)
        {
            eventSystem.SetSelectedGameObject(botaoJogar);
        }
        else
        {
            loja.SelecionarPrimeiroSlot();
        }
    }
}
