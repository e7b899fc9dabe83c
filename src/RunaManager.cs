/*
 * Applies the saved rune selection when a level starts and tracks runes picked up during it. Start
 * takes both lists from SaveManager.Instance, which its Awake has already loaded, runs UsarRunas,
 * then rebuilds slot occupancy from the saved Slot values. ColetarRuna merges each pickup into the
 * inventory, and SalvarInventario writes the inventory. The inventory list is the very instance
 * SaveManager holds, so pickups change its data before any save.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class RunaManager : MonoBehaviour
{
    public GameObject runaDisplay;

    private RunaDatabase database;

    private List<RunaDataTO> listaRunasInventario;
    private List<Runa> runasSelecionadas = new List<Runa>();
    private List<Runa> runasColetadas = new List<Runa>();

    /// <summary>
    /// Slot occupancy: -1 means free and 1 means taken. Start marks each saved entry's Slot, so
    /// those values must lie in 0..23.
    /// </summary>
    private int[] slots = new int[24];

    private void Awake()
    {
        database = GetComponent<RunaDatabase>();
    }

    // Start is called before the first frame update
    void Start()
    {
        runasSelecionadas = SaveManager.Instance.runasSelecionadas;
        listaRunasInventario = SaveManager.Instance.runaDataToList;

        UsarRunas();

        for(int i = 0; i < slots.Length; i++)
        {
            slots[i] = -1;
        }

        for(int i = 0; i < listaRunasInventario.Count; i++)
        {
            slots[listaRunasInventario[i].Slot] = 1;
        }
    }
    
    /// <summary>
    /// Skips entries whose ID is -1 or that the selected character may not use. Selection index i
    /// fills child i of runaDisplay, so runaDisplay needs one child per selected entry.
    /// </summary>
    private void UsarRunas()
    {
        for(int i = 0; i < runasSelecionadas.Count; i++)
        {
            if(runasSelecionadas[i].ID != -1 && runasSelecionadas[i].Permitido(GameManager.personagemSelecionado))
            {
                // A non-stacking rune takes effect only at its first index. With IDs [3, 5, 3] and
                // rune 3 non-stacking, rune 3 spawns at index 0 and is skipped at index 2, yet
                // both indexes still show its icon.
                if(runasSelecionadas[i].EfeitoAcumulavel || !JaUsou(runasSelecionadas[i], i))
                {
                    Instantiate(Resources.Load<GameObject>("Runas/" + runasSelecionadas[i].Referencia), transform);

                    const string RUNA_USADA = "RunaUtilizada";
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    dict.Add("nome", runasSelecionadas[i].Nomes[1]);
                    dict.Add("personagem", GameManager.personagemSelecionado);
                    Analytics.CustomEvent(RUNA_USADA, dict);
                }

                runasSelecionadas[i].InstanciaSprite();
                runaDisplay.transform.GetChild(i).GetComponent<Image>().sprite = runasSelecionadas[i].Sprite;
            }
        }

        // Runs after all effects have spawned. Allowed entries with Tipo 1 are replaced in place
        // by a default Runa, and the changed selection is then written to disk.
        for(int i = 0; i < runasSelecionadas.Count; i++)
        {
            if(runasSelecionadas[i].ID != -1)
            {
                if(runasSelecionadas[i].Tipo == 1 && runasSelecionadas[i].Permitido(GameManager.personagemSelecionado))
                {
                    runasSelecionadas[i] = new Runa();
                }
            }
        }
        SaveManager.Instance.SalvarRunasSelecionadas(runasSelecionadas, true);
    }

    private bool JaUsou(Runa runa, int index)
    {
        for( int i = 0; i < index; i++)
        {
            if(runasSelecionadas[i].ID == runa.ID)
            {
                return true;
            }
        }
        return false;
    }

    public void ColetarRuna(int id)
    {
        Runa runa = database.FindById(id);
        // Keeps every pickup, duplicates included, while the inventory merges pickups by ID.
        runasColetadas.Add(runa);
        AddRuna(runa);
    }

    private void AddRuna(Runa runa)
    {
        // A known ID only raises Quantidade. Otherwise the new entry takes the lowest free slot,
        // so with slots 0 and 1 taken it gets Slot 2. With all 24 slots taken it is not kept.
        int index = GetIndex(runa);

        if(index != -1)
        {
            listaRunasInventario[index].Quantidade++;
        }
        else
        {
            // Procura um slot vazio
            for(int i = 0; i < slots.Length; i++)
            {
                if(slots[i] == -1)
                {
                    index = i;
                    break;
                }
            }

            if(index == -1)
            {
                return;
            }
            
            RunaDataTO runaData = new RunaDataTO();
            runaData.Runa = runa;
            runaData.Quantidade = 1;
            runaData.Slot = index;

            listaRunasInventario.Add(runaData);

            slots[index] = 1;
        }
    }

    private int GetIndex(Runa runa)
    {
        for(int i = 0; i < listaRunasInventario.Count; i++)
        {
            if(runa.ID == listaRunasInventario[i].Runa.ID)
            {
                return i;
            }
        }
        return -1;
    }

    public void SalvarInventario()
    {
        SaveManager.Instance.SalvarInventario(listaRunasInventario, true);
    }

    public List<Runa> GetRunasColetadas()
    {
        return runasColetadas;
    }
}
