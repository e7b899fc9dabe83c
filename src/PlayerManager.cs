/*
 * Activates the child that matches the saved character index, caches its movement, inventory and
 * ultimate components, and forwards calls to them.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    int indexPersonagem;

    private MovimentoJogador movimentoJogador;
    private Inventario inventarioJogador;
    private Ultimate ultimateJogador;

    private void Awake()
    {
        // GetInt returns 0 when the key is missing, so the first child is the default.
        indexPersonagem = PlayerPrefs.GetInt("personagemSelecionado");
        GameObject personagem = transform.GetChild(indexPersonagem).gameObject;
        personagem.SetActive(true);

        movimentoJogador = personagem.GetComponent<MovimentoJogador>();
        inventarioJogador = personagem.GetComponent<Inventario>();
        ultimateJogador = personagem.GetComponent<Ultimate>();

        // Stored here so that GameManager.Start can toggle the character-specific objects.
        GameManager.personagemSelecionado = indexPersonagem;
    }

    public void SetMirandoAtirando(bool ativar)
    {
        movimentoJogador.SetMirando(ativar);
        inventarioJogador.SetAtirando(ativar);
    }

    public void UsarUltimate()
    {
        ultimateJogador.UsarUltimate();
    }
}
