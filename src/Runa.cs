/*
 * A data record for one rune: its id, names and descriptions per language, price, type, stacking
 * flag, allowed character ids, and a resource key for its sprite. Nome and Descricao return the
 * entry for the current language in Opcoes.
 */
using UnityEngine;

public class Runa
{
    /// <summary>
    /// RunaDatabase builds runes through JsonMapper, which creates them with this constructor and
    /// then sets the properties.
    /// </summary>
    public Runa()
    {
        this.ID = -1;
        this.Sprite = null;
    }

    public Runa(int id, string[] nomes, string[] descricoes, int preco, int tipo, bool efeitoAcumulavel, int[] permissoes, string referencia)
    {
        this.ID = id;
        this.Nomes = nomes;
        this.Descricoes = descricoes;
        this.Preco = preco;
        this.Tipo = tipo;
        this.EfeitoAcumulavel = efeitoAcumulavel;
        this.Permissoes = permissoes;
        this.Referencia = referencia;
    }

    public int ID { get; set; }
    public string Nome {
        get {
            // The language index must be within the Nomes array.
            return Nomes[Opcoes.Instance.idioma];
        }
    }
    public string[] Nomes { get; set; }
    public string Descricao {
        get {
            return Descricoes[Opcoes.Instance.idioma];
        }
    }
    public string[] Descricoes { get; set; }
    public int Preco { get; set; }
    public int Tipo { get; set; }
    public bool EfeitoAcumulavel { get; set; }
    public int[] Permissoes { get; set; }
    public string Referencia { get; set; }
    public Sprite Sprite { get; set; }

    public void InstanciaSprite()
    {
        if(Sprite == null)
        {
            // Loads Sprites/Runas/<Referencia> from Resources the first time only, then reuses the
            // cached sprite.
            Sprite = Resources.Load<Sprite>("Sprites/Runas/" + this.Referencia);
        }
    }

    public bool Permitido(int idPersonagem)
    {
        // A -1 in the first slot means every character may use the rune. Otherwise every entry is
        // scanned; for example, {2,5} allows character 5.
        if(Permissoes[0] == -1)
        {
            return true;
        }
        for (int i = 0; i < Permissoes.Length; i++)
        {
            if(Permissoes[i] == idPersonagem)
            {
                return true;
            }
        }
        return false;
    }
}
