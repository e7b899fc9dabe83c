/*
 * Holds the player's progress in memory and persists it as one AES-encrypted JSON file under
 * Application.persistentDataPath. Awake registers the instance; then Ler decrypts the file if it
 * exists, and Carregar fills the fields from the parsed data. With no file, the field defaults
 * stay. The Salvar setters update the in-memory copy and, when gravar is true, call Salvar. Salvar
 * builds the JSON text by hand and hands it to Gravar for encryption and writing. Readers such as
 * RunaManager take the lists in Start, which runs after every Awake.
 */
using System.IO;
using System.Text;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Assets.USecurity;

public class SaveManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recent instance; other components reach the save data through it.
    /// </summary>
    public static SaveManager Instance;

    private string path;
    private string KEY_INVENTARIO = "inventario";
    private string KEY_RUNAS_SELECIONADAS = "runasSelecionadas";
    private string KEY_MOEDAS = "moedas";
    private string KEY_MAPAS = "mapas";
    private string KEY_PERSONAGENS = "personagens";
    private string password = "SAVE_PASSWORD_PLACEHOLDER";
    private JsonData saveData;
    
    public List<RunaDataTO> runaDataToList = new List<RunaDataTO>();
    public List<Runa> runasSelecionadas = new List<Runa>();
    public int moedas;
    /// <summary>
    /// These defaults apply when there is no save or the save lacks a mapas entry. Carregar
    /// replaces the whole dictionary, so after loading only the keys stored in the save remain.
    /// </summary>
    public Dictionary<string, bool> mapas = new Dictionary<string, bool>
    {
        {"Cenario01", true},
        {"Cenario02", false}
    };
    /// <summary>
    /// Follows the same default-and-replace rule as mapas, keyed by character name.
    /// </summary>
    public Dictionary<string, bool> personagens = new Dictionary<string, bool>
    {
        {"Mensageiro", true},
        {"Guerreira", false}
    };

    private void Awake()
    {
        path = Application.persistentDataPath + "/save.data";
        // Assigned before the file is read, so the instance is reachable even when no save exists.
        Instance = this;

        string conteudo = Ler();
        if(conteudo != null)
        {
            saveData = JsonMapper.ToObject(conteudo);
            Carregar();
        }
    }

    /// <summary>
    /// Converts RunaData entries into new RunaDataTO objects and replaces the stored list rather
    /// than adding to it. It also clears each stored rune's Sprite, a field Salvar never writes.
    /// </summary>
    public void SalvarInventario(List<RunaData> runaData, bool gravar)
    {
        runaDataToList = new List<RunaDataTO>();
        for(int i = 0; i < runaData.Count; i++)
        {
            runaDataToList.Add(new RunaDataTO(runaData[i].runa, runaData[i].quantidade, runaData[i].slot));
            runaDataToList[i].Runa.Sprite = null;
        }
        if(gravar)
        {
            Salvar();
        }
    }

    /// <summary>
    /// Stores the caller's list itself, not a copy, so later changes to that list reach the next
    /// Salvar.
    /// </summary>
    public void SalvarInventario(List<RunaDataTO> runaData, bool gravar)
    {
        runaDataToList = runaData;
        if(gravar)
        {
            Salvar();
        }
    }

    /// <summary>
    /// Stores new Runa objects built from the persisted fields. Clearing their Sprite therefore
    /// leaves the caller's runes and their icons untouched.
    /// </summary>
    public void SalvarRunasSelecionadas(List<Runa> runas, bool gravar)
    {
        runasSelecionadas = new List<Runa>();
        for(int i = 0; i < runas.Count; i++)
        {
            runasSelecionadas.Add(new Runa(runas[i].ID, runas[i].Nomes, runas[i].Descricoes, runas[i].Preco, runas[i].Tipo, runas[i].EfeitoAcumulavel, runas[i].Permissoes, runas[i].Referencia));
            runasSelecionadas[i].Sprite = null;
        }
        if(gravar)
        {
            Salvar();
        }
    }

    public void SalvarMoedas(int moedas, bool gravar)
    {
        this.moedas = moedas;
        if(gravar)
        {
            Salvar();
        }
    }

    /// <summary>
    /// Maps are checked before characters, so a key present in both changes only the map. A key in
    /// neither changes nothing, though gravar still writes the file.
    /// </summary>
    public void SalvarDesbloqueavel(string key, bool desbloqueado, bool gravar)
    {
        if(mapas.ContainsKey(key))
        {
            mapas[key] = desbloqueado;
        }
        else if(personagens.ContainsKey(key))
        {
            personagens[key] = desbloqueado;
        }
        if(gravar)
        {
            Salvar();
        }
    }

    /// <summary>
    /// Unknown keys read as locked (false).
    /// </summary>
    public bool GetDesbloqueavel(string key)
    {
        if(mapas.ContainsKey(key))
        {
            return mapas[key];
        }
        else if(personagens.ContainsKey(key))
        {
            return personagens[key];
        }
        return false;
    }

    /// <summary>
    /// Builds the JSON by string concatenation, with property names that match Runa and RunaDataTO
    /// so Carregar can map each object back with JsonMapper. The layout is inventario as
    /// [{Runa:{...},Quantidade,Slot}], then runasSelecionadas as an array of Runa objects, then
    /// moedas, mapas and personagens. Null arrays are written as [].
    /// </summary>
    public void Salvar()
    {
        string json = "{";

        json += "\"" + KEY_INVENTARIO + "\":";
        json += "[";
        for(int i = 0; i < runaDataToList.Count; i++)
        {
            json += "{";
            json += "\"Runa\":";
                json += "{";
                    json += "\"ID\":" + runaDataToList[i].Runa.ID + ",";
                    json += "\"Nomes\":";
                    json += "[";
                    if(runaDataToList[i].Runa.Nomes != null)
                    {
                        for(int j = 0; j < runaDataToList[i].Runa.Nomes.Length; j++)
                        {
                            // Written as a JSON string, so quotes, backslashes and line breaks are escaped.
                            json += new JsonData(runaDataToList[i].Runa.Nomes[j]).ToJson();
                            // Commas go only between elements. With three names, j = 0 and j = 1
                            // each get one and j = 2 gets none.
                            if(j < runaDataToList[i].Runa.Nomes.Length - 1)
                            {
                                json += ",";
                            }
                        }
                    }
                    json += "],";
                    json += "\"Descricoes\":";
                    json += "[";
                    if(runaDataToList[i].Runa.Descricoes != null)
                    {
                        for(int j = 0; j < runaDataToList[i].Runa.Descricoes.Length; j++)
                        {
                            json += new JsonData(runaDataToList[i].Runa.Descricoes[j]).ToJson();
                            if(j < runaDataToList[i].Runa.Descricoes.Length - 1)
                            {
                                json += ",";
                            }
                        }
                    }
                    json += "],";
                    json += "\"Preco\":" + runaDataToList[i].Runa.Preco + ",";
                    json += "\"Tipo\":" + runaDataToList[i].Runa.Tipo + ",";
                    // bool.ToString gives True or False; lower-casing turns these into the JSON
                    // literals true and false.
                    json += "\"EfeitoAcumulavel\":" + runaDataToList[i].Runa.EfeitoAcumulavel.ToString().ToLower() + ",";
                    json += "\"Permissoes\":";
                    json += "[";
                    if(runaDataToList[i].Runa.Permissoes != null)
                    {
                        for(int j = 0; j < runaDataToList[i].Runa.Permissoes.Length; j++)
                        {
                            // Permission values are written as they are, without quotes.
                            json += runaDataToList[i].Runa.Permissoes[j];
                            if(j < runaDataToList[i].Runa.Permissoes.Length - 1)
                            {
                                json += ",";
                            }
                        }
                    }
                    json += "],";
                    json += "\"Referencia\":\"" + runaDataToList[i].Runa.Referencia + "\"";
                json += "}";
            json += ",";
            json += "\"Quantidade\":" + runaDataToList[i].Quantidade + ",";
            json += "\"Slot\":" + runaDataToList[i].Slot;
            json += "}";
            // Separates inventory objects, so two entries produce {...},{...} with no trailing
            // comma.
            if(i < runaDataToList.Count - 1)
            {
                json += ",";
            }
        }
        json += "]";
        json += ",";

        json += "\"" + KEY_RUNAS_SELECIONADAS + "\":";
        json += "[";
        for(int i = 0; i < runasSelecionadas.Count; i++)
        {
            json += "{";
            json += "\"ID\":" + runasSelecionadas[i].ID + ",";
            json += "\"Nomes\":";
            json += "[";
            if(runasSelecionadas[i].Nomes != null)
            {
                for(int j = 0; j < runasSelecionadas[i].Nomes.Length; j++)
                {
                    json += new JsonData(runasSelecionadas[i].Nomes[j]).ToJson();
                    if(j < runasSelecionadas[i].Nomes.Length - 1)
                    {
                        json += ",";
                    }
                }
            }
            json += "],";
            json += "\"Descricoes\":";
            json += "[";
            if(runasSelecionadas[i].Descricoes != null)
            {
                for(int j = 0; j < runasSelecionadas[i].Descricoes.Length; j++)
                {
                    json += new JsonData(runasSelecionadas[i].Descricoes[j]).ToJson();
                    if(j < runasSelecionadas[i].Descricoes.Length - 1)
                    {
                        json += ",";
                    }
                }
            }
            json += "],";
            json += "\"Preco\":" + runasSelecionadas[i].Preco + ",";
            json += "\"Tipo\":" + runasSelecionadas[i].Tipo + ",";
            json += "\"EfeitoAcumulavel\":" + runasSelecionadas[i].EfeitoAcumulavel.ToString().ToLower() + ",";
            json += "\"Permissoes\":";
            json += "[";
            if(runasSelecionadas[i].Permissoes != null)
            {
                for(int j = 0; j < runasSelecionadas[i].Permissoes.Length; j++)
                {
                    json += runasSelecionadas[i].Permissoes[j];
                    if(j < runasSelecionadas[i].Permissoes.Length - 1)
                    {
                        json += ",";
                    }
                }
            }
            json += "],";
            json += "\"Referencia\":\"" + runasSelecionadas[i].Referencia + "\"";
            json += "}";
            if(i < runasSelecionadas.Count - 1)
            {
                json += ",";
            }
        }
        json += "]";
        json += ",";

        json += "\"" + KEY_MOEDAS + "\":" + moedas;
        json += ",";

        json += "\"" + KEY_MAPAS + "\":";
        // LitJson serializes these dictionaries as JSON objects mapping each name to a boolean.
        json += JsonMapper.ToJson(mapas);
        json += ",";
        
        json += "\"" + KEY_PERSONAGENS + "\":";
        json += JsonMapper.ToJson(personagens);

        json += "}";
        Gravar(json);
    }
    
    /// <summary>
    /// Appends to the lists, which are still empty when Awake calls this. inventario and
    /// runasSelecionadas are read without a key check, while the other three fall back to defaults
    /// when absent.
    /// </summary>
    private void Carregar()
    {
        for(int i = 0; i < saveData[KEY_INVENTARIO].Count; i++)
        {
            RunaDataTO runaData = JsonMapper.ToObject<RunaDataTO>(saveData[KEY_INVENTARIO][i].ToJson());
            runaDataToList.Add(runaData);
        }

        for(int i = 0; i < saveData[KEY_RUNAS_SELECIONADAS].Count; i++)
        {
            Runa runa = JsonMapper.ToObject<Runa>(saveData[KEY_RUNAS_SELECIONADAS][i].ToJson());
            runasSelecionadas.Add(runa);
        }
        
        if(saveData.Keys.Contains(KEY_MOEDAS))
        {
            // Parsed from the text form of the stored JSON number.
            moedas = int.Parse(saveData[KEY_MOEDAS].ToString());
        }
        else
        {
            moedas = 0;
        }

        if(saveData.Keys.Contains(KEY_MAPAS))
        {
            mapas = JsonMapper.ToObject<Dictionary<string, bool>>(saveData[KEY_MAPAS].ToJson());
        }
        
        if(saveData.Keys.Contains(KEY_PERSONAGENS))
        {
            personagens = JsonMapper.ToObject<Dictionary<string, bool>>(saveData[KEY_PERSONAGENS].ToJson());
        }
    }

    /// <summary>
    /// Encrypts first, so a failure there leaves the existing file untouched. FileMode.Create then
    /// creates the file or truncates the old one. Exceptions propagate to whoever called Salvar.
    /// </summary>
    private void Gravar(string conteudo)
    {
        FileStream fs = null;
        try
        {
            conteudo = AES.Encrypt(conteudo, password);
            fs = new FileStream(path, FileMode.Create);
            using ( StreamWriter writer = new StreamWriter(fs, Encoding.UTF8) )
            {
                writer.Write(conteudo);
            }
        }
        catch
        {
            throw;
        }
        finally
        {
            if( fs != null)
            {
                // Covers a failure after the stream opens but before the writer takes it over;
                // disposing it again after the writer has closed it is harmless.
                fs.Dispose();
            }
        }
    }

    private string Ler()
    {
        // Stays null when the file is absent, which Awake treats as no save. Decryption runs only
        // on text actually read.
        string resultado = null;
        if(File.Exists(path))
        {
            try
            {
                resultado = File.ReadAllText(path, Encoding.UTF8);
            }
            catch
            {
                throw;
            }
        }

        if(resultado != null)
        {
            resultado = AES.Decrypt(resultado, password);
        }

        return resultado;
    }

    /// <summary>
    /// Removes only the file. The in-memory fields keep their values, and a later Salvar writes
    /// them again.
    /// </summary>
    public void ExcluirSave()
    {
        if(File.Exists(path))
        {
            File.Delete(path);
        }
    }
}
