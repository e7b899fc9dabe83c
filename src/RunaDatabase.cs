/*
 * Loads the rune definitions from the Resources JSON file Runas/Runas during Awake into a list of
 * Runa, and offers lookups by id and by permission. Each array element is turned back into JSON
 * and mapped to a Runa. The filter methods build new lists. FindAll returns the internal list
 * itself, so callers that change it change the database.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class RunaDatabase : MonoBehaviour
{
    private JsonData runaData;
    private List<Runa> database = new List<Runa>();

    void Awake()
    {
        TextAsset arquivoRunas = Resources.Load<TextAsset>("Runas/Runas");
        runaData = JsonMapper.ToObject(arquivoRunas.ToString());
        // Filled in Awake so the list is ready before other objects' Start methods query it.
        PopularLista();
    }

    private void PopularLista()
    {
        for (int i = 0; i < runaData.Count; i++)
        {
            database.Add(JsonMapper.ToObject<Runa>(runaData[i].ToJson()));
        }
    }

    public Runa FindById(int id)
    {
        foreach (Runa r in database)
        {
            if (r.ID == id)
            {
                // A linear search that returns the first match, so with duplicate ids the earlier
                // entry wins; it returns null when there is no match.
                return r;
            }
        }
        return null;
    }

    public List<Runa> FindAll()
    {
        return database;
    }

    public List<Runa> FindAllDesbloqueado()
    {
        List<Runa> desbloqueios = new List<Runa>();
        for (int i = 0; i < database.Count; i++)
        {
            // Only the first permission entry is checked: -1 (any character) or 0 counts as
            // unlocked.
            if(database[i].Permissoes[0] == -1 || database[i].Permissoes[0] == 0)
            {
                desbloqueios.Add(database[i]);
            }
        }
        return desbloqueios;
    }

    public List<Runa> FindByPermissao(int idPersonagem)
    {
        List<Runa> desbloqueios = new List<Runa>();
        for (int i = 0; i < database.Count; i++)
        {
            // Matches only the first permission entry; for example, a rune with {3,4} is not
            // returned for character 4, unlike Runa.Permitido.
            if (database[i].Permissoes[0] == idPersonagem)
            {
                desbloqueios.Add(database[i]);
            }
        }
        return desbloqueios;
    }
}
