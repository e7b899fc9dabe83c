/*
 * Keeps the game's UI strings in two static dictionaries, Portuguese and English, keyed by the
 * same identifiers. Awake fills both once per run, then points idiomaSelecionado at one of them
 * according to Opcoes.Instance.idioma. When the option changes, AtualizarIdioma re-points
 * idiomaSelecionado and raises OnIdiomaAlterado. IdiomaText, DetalhesArma and Dialogo subscribe in
 * Start and unsubscribe in OnDestroy, so they redraw on each change.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Has to sit on a scene object so that Awake runs; other scripts use only its static members.
/// </summary>
public class Idioma : MonoBehaviour
{
    /// <summary>
    /// Built in Awake and, being private, never replaced afterwards; lookups go through
    /// idiomaSelecionado.
    /// </summary>
    private static Dictionary<string, string> idiomaPortugues;
    private static Dictionary<string, string> idiomaIngles;
    /// <summary>
    /// Refers to one of the two tables rather than a copy; null until the first Idioma Awake, so a
    /// lookup before then throws NullReferenceException.
    /// </summary>
    public static Dictionary<string, string> idiomaSelecionado;

    /// <summary>
    /// Parameterless delegate type; handlers read the new strings themselves from
    /// idiomaSelecionado.
    /// </summary>
    public delegate void AcaoIdiomaAlterado();
    /// <summary>
    /// Raised after idiomaSelecionado changes. Because it is static, a destroyed subscriber that
    /// never unsubscribed stays in the list, so subscribers should remove their handler in
    /// OnDestroy, as the ones here do.
    /// </summary>
    public static event AcaoIdiomaAlterado OnIdiomaAlterado;

    private void Awake() {
        // Dictionary.Add throws ArgumentException on a duplicate key, so filling the tables twice
        // would fail. The null check lets each later Idioma Awake skip straight to selection, and
        // each key may appear only once per table.
        if (idiomaPortugues == null && idiomaIngles == null) {
            // Both tables are created together, so the && check treats them as a pair.
            idiomaPortugues = new Dictionary<string, string>();
            idiomaIngles = new Dictionary<string, string>();


            // Main menu labels. Keys are matched exactly, so an IdiomaText KEY must be spelled as
            // it is here.
            idiomaPortugues.Add("MENU_PRINCIPAL_BOTAO_JOGAR", "Jogar");
            idiomaPortugues.Add("MENU_PRINCIPAL_BOTAO_LOJA", "Loja");
            idiomaPortugues.Add("MENU_PRINCIPAL_BOTAO_OPCOES", "Opções");
            idiomaPortugues.Add("MENU_PRINCIPAL_BOTAO_CREDITOS", "Créditos");
            idiomaPortugues.Add("MENU_PRINCIPAL_BOTAO_SAIR", "Sair");
            idiomaPortugues.Add("MENU_PRINCIPAL_FACEBOOK", "Junte-se à resistência");
            // The two literals joined by + form a single string at compile time, stored as one
            // entry.
            idiomaPortugues.Add("MENU_PRINCIPAL_ALPHA", "Versão Alpha 0.6.1 | As pombas ainda estão em treinamento, " +
                "mas disseram que já conseguem ganhar de você fácil. Vai deixar?");

            // The asterisk in the store title points to the footnote in MENU_LOJA_RODAPE; keep the
            // two paired in both languages.
            idiomaPortugues.Add("MENU_LOJA_TITULO", "Loja de Runas*");
            idiomaPortugues.Add("MENU_LOJA_RODAPE", "* Parecem ovos, mas juro que são runas");

            idiomaPortugues.Add("MENU_INVENTARIO_BOTAO", "Inventário");

            // Options menu labels; Screen Shake has the same text in both tables.
            idiomaPortugues.Add("MENU_OPCOES_VOLUME", "Volume");
            idiomaPortugues.Add("MENU_OPCOES_MUSICA", "Música");
            idiomaPortugues.Add("MENU_OPCOES_EFEITOS", "Efeitos");
            idiomaPortugues.Add("MENU_OPCOES_SCREEN_SHAKE", "Screen Shake");
            idiomaPortugues.Add("MENU_OPCOES_IDIOMA", "Idioma");

            // Credits texts; the ninja entries use the keys MENU_CREDITOS_POMBA_NIJA_1 and
            // MENU_CREDITOS_POMBA_NINJA_2 as written, and lookups must match them exactly.
            idiomaPortugues.Add("MENU_CREDITOS_ELENCO", "Elenco");
            idiomaPortugues.Add("MENU_CREDITOS_POMBA_MENU", "Pomba Menu");
            idiomaPortugues.Add("MENU_CREDITOS_POMBA_NIJA_1", "Pomba Ninja 1");
            idiomaPortugues.Add("MENU_CREDITOS_POMBA_NINJA_2", "Pomba Ninja 2");
            idiomaPortugues.Add("MENU_CREDITOS_POMBA_OBS", "(Parece ser um nome bem comum)");
            idiomaPortugues.Add("MENU_CREDITOS_MUSICAS", "Músicas");
            idiomaPortugues.Add("MENU_CREDITOS_MENU", "Menu");
            idiomaPortugues.Add("MENU_CREDITOS_MAPAS", "Mapas");
            idiomaPortugues.Add("MENU_CREDITOS_RESULTADO", "Resultado");
            idiomaPortugues.Add("MENU_CREDITOS_SONS", "Efeitos Sonoros");

            // Map and character selection labels; DESBLOQUEAR appears under both prefixes with the
            // same text but as separate keys, so changing one leaves the other alone.
            idiomaPortugues.Add("MENU_MAPA_TITULO", "Mapa");
            idiomaPortugues.Add("MENU_MAPA_BOTAO_DESBLOQUEAR", "Desbloquear");
            idiomaPortugues.Add("MENU_MAPA_BOTAO_SELECIONAR", "Ok");

            idiomaPortugues.Add("MENU_PERSONAGEM_TITULO", "Personagem");
            idiomaPortugues.Add("MENU_PERSONAGEM_BOTAO_DESBLOQUEAR", "Desbloquear");
            idiomaPortugues.Add("MENU_PERSONAGEM_BOTAO_SELECIONAR", "Jogar");
            idiomaPortugues.Add("MENU_PERSONAGEM_BOTAO_RUNAS", "Runas");
            idiomaPortugues.Add("MENU_PERSONAGEM_CARREGANDO", "Carregando...");

            // Rune status labels.
            idiomaPortugues.Add("RUNA_EFEITO_ACUMULAVEL", "Efeito acumulável");
            idiomaPortugues.Add("RUNA_EFEITO_NAO_ACUMULAVEL", "Efeito não acumulável");
            idiomaPortugues.Add("RUNA_FORTIFICADA", "Runa Fortificada");
            idiomaPortugues.Add("RUNA_FRAGIL", "Runa Frágil");
            idiomaPortugues.Add("RUNA_NO_INVENTARIO", "No inventário");
            idiomaPortugues.Add("RUNA_NAO_COMPATIVEL", "Não Compatível");

            // Pause menu texts, including the quit confirmation title and message, and the text
            // shown while the menu scene loads.
            idiomaPortugues.Add("MENU_PAUSE_CONTINUAR", "Continuar");
            idiomaPortugues.Add("MENU_PAUSE_CONTROLES", "Controles");
            idiomaPortugues.Add("MENU_PAUSE_MENU_PRINCIPAL", "Menu Principal");
            idiomaPortugues.Add("MENU_PAUSE_DESEJA_SAIR", "Deseja realmente sair?");
            idiomaPortugues.Add("MENU_PAUSE_DESEJA_SAIR_MSG", "Runas frágeis selecionadas e dinheiro coletado serão perdidos. Fica, vai ter pombo...");
            idiomaPortugues.Add("MENU_PAUSE_CANCELAR", "Cancelar");
            idiomaPortugues.Add("MENU_PAUSE_CARREGANDO_MENU", "Acordando as pombas...");

            // Controls help labels, one per input action, plus the DASH_OBS note.
            idiomaPortugues.Add("MENU_CONTROLES_TITULO", "Ajuda Controles");
            idiomaPortugues.Add("MENU_CONTROLES_MOVIMENTO", "Movimento");
            idiomaPortugues.Add("MENU_CONTROLES_ATACAR", "Atirar / Atacar");
            idiomaPortugues.Add("MENU_CONTROLES_ARMA_PRIMARIA", "Arma Primária");
            idiomaPortugues.Add("MENU_CONTROLES_ARMA_SECUNDARIA", "Arma Secundária");
            idiomaPortugues.Add("MENU_CONTROLES_ARMA_ESPECIAL", "Arma Especial");
            idiomaPortugues.Add("MENU_CONTROLES_COMPRAR", "Comprar / Liberar");
            idiomaPortugues.Add("MENU_CONTROLES_ULTIMATE", "Ultimate");
            idiomaPortugues.Add("MENU_CONTROLES_DASH", "Dash");
            idiomaPortugues.Add("MENU_CONTROLES_DASH_OBS", "(runa necessária)");
            idiomaPortugues.Add("MENU_CONTROLES_TROCAR_ARMA", "Trocar Arma");
            idiomaPortugues.Add("MENU_CONTROLES_MIRAR", "Mirar");
            idiomaPortugues.Add("MENU_CONTROLES_ESPACO", "Espaço");


            // Item prompt fragments used during a match, stored as separate entries.
            idiomaPortugues.Add("ITEM_PARTIDA_COMPRAR", "para comprar");
            idiomaPortugues.Add("ITEM_PARTIDA_TOQUE", "Toque");

            // End-of-match result screen labels.
            idiomaPortugues.Add("MENU_RESULTADO_TITULO", "Resultado");
            idiomaPortugues.Add("MENU_RESULTADO_MSG", "As pombas te derrotaram, essa musiquinha é mais para te motivar mesmo");
            idiomaPortugues.Add("MENU_RESULTADO_PONTOS", "Pontos");
            idiomaPortugues.Add("MENU_RESULTADO_ROUNDS",  "Rounds");
            idiomaPortugues.Add("MENU_RESULTADO_MOEDAS", "Moedas");
            idiomaPortugues.Add("MENU_RESULTADO_BONUS", "Bônus");
            idiomaPortugues.Add("MENU_RESULTADO_TOTAL_MOEDAS", "Total Moedas");
            idiomaPortugues.Add("MENU_RESULTADO_RUNAS_COLETADAS", "Runas Coletadas");
            idiomaPortugues.Add("MENU_RESULTADO_RESTART", "Restart");

            // Texts of the dialog that offers another chance after a video ad.
            idiomaPortugues.Add("DIALOGO_ANUNCIO_TITULO", "Mais uma chance?");
            idiomaPortugues.Add("DIALOGO_ANUNCIO_MSG", "Assista a um vídeo de anúncio para receber uma nova chance");
            idiomaPortugues.Add("DIALOGO_ANUNCIO_BOTAO_ASSISTIR", "Assistir");
            idiomaPortugues.Add("DIALOGO_ANUNCIO_BOTAO_CANCELAR", "Cancelar");

            // HUD message; this is the last Portuguese entry.
            idiomaPortugues.Add("HUD_MANA_INSUFICIENTE", "Mana insuficiente");



            // English table, with the same keys as the Portuguese one; a key present in only one
            // table makes a lookup in the other language throw KeyNotFoundException.
            idiomaIngles.Add("MENU_PRINCIPAL_BOTAO_JOGAR", "Play");
            idiomaIngles.Add("MENU_PRINCIPAL_BOTAO_LOJA", "Store");
            idiomaIngles.Add("MENU_PRINCIPAL_BOTAO_OPCOES", "Options");
            idiomaIngles.Add("MENU_PRINCIPAL_BOTAO_CREDITOS", "Credits");
            idiomaIngles.Add("MENU_PRINCIPAL_BOTAO_SAIR", "Exit");
            idiomaIngles.Add("MENU_PRINCIPAL_FACEBOOK", "Join the resistance!");
            // Joined with + into one entry, like its Portuguese counterpart.
            idiomaIngles.Add("MENU_PRINCIPAL_ALPHA", "Alpha Version 0.6.1 | The pigeons are still training, " +
                "but they said that they can already easily beat you down. What do you say?");

            idiomaIngles.Add("MENU_LOJA_TITULO", "Runes Store*");
            idiomaIngles.Add("MENU_LOJA_RODAPE", "* They look like eggs, but they really are runes, I swear.");

            idiomaIngles.Add("MENU_INVENTARIO_BOTAO", "Inventory");

            idiomaIngles.Add("MENU_OPCOES_VOLUME", "Volume");
            idiomaIngles.Add("MENU_OPCOES_MUSICA", "Music");
            idiomaIngles.Add("MENU_OPCOES_EFEITOS", "Effects");
            idiomaIngles.Add("MENU_OPCOES_SCREEN_SHAKE", "Screen Shake");
            idiomaIngles.Add("MENU_OPCOES_IDIOMA", "Language");

            idiomaIngles.Add("MENU_CREDITOS_ELENCO", "Cast");
            idiomaIngles.Add("MENU_CREDITOS_POMBA_MENU", "Menu Pigeon");
            idiomaIngles.Add("MENU_CREDITOS_POMBA_NIJA_1", "Ninja Pigeon 1");
            idiomaIngles.Add("MENU_CREDITOS_POMBA_NINJA_2", "Ninja Pigeon 2");
            idiomaIngles.Add("MENU_CREDITOS_POMBA_OBS", "(It must be a very common name)");
            idiomaIngles.Add("MENU_CREDITOS_MUSICAS", "Musics");
            idiomaIngles.Add("MENU_CREDITOS_MENU", "Menu");
            idiomaIngles.Add("MENU_CREDITOS_MAPAS", "Maps");
            idiomaIngles.Add("MENU_CREDITOS_RESULTADO", "Result");
            idiomaIngles.Add("MENU_CREDITOS_SONS", "Sound Effects");

            idiomaIngles.Add("MENU_MAPA_TITULO", "Map");
            idiomaIngles.Add("MENU_MAPA_BOTAO_DESBLOQUEAR", "Unlock");
            idiomaIngles.Add("MENU_MAPA_BOTAO_SELECIONAR", "Ok");

            idiomaIngles.Add("MENU_PERSONAGEM_TITULO", "Character");
            idiomaIngles.Add("MENU_PERSONAGEM_BOTAO_DESBLOQUEAR", "Unlock");
            idiomaIngles.Add("MENU_PERSONAGEM_BOTAO_SELECIONAR", "Play");
            idiomaIngles.Add("MENU_PERSONAGEM_BOTAO_RUNAS", "Runes");
            idiomaIngles.Add("MENU_PERSONAGEM_CARREGANDO", "Loading...");

            idiomaIngles.Add("RUNA_EFEITO_ACUMULAVEL", "Cumulative Effect");
            idiomaIngles.Add("RUNA_EFEITO_NAO_ACUMULAVEL", "Noncumulative Effect");
            idiomaIngles.Add("RUNA_FORTIFICADA", "Fortificated Rune");
            idiomaIngles.Add("RUNA_FRAGIL", "Fragile Rune");
            idiomaIngles.Add("RUNA_NO_INVENTARIO", "In the inventory");
            idiomaIngles.Add("RUNA_NAO_COMPATIVEL", "Not Compatible");

            idiomaIngles.Add("MENU_PAUSE_CONTINUAR", "Continue");
            idiomaIngles.Add("MENU_PAUSE_CONTROLES", "Controls");
            idiomaIngles.Add("MENU_PAUSE_MENU_PRINCIPAL", "Main Menu");
            idiomaIngles.Add("MENU_PAUSE_DESEJA_SAIR", "Do you really want to exit?");
            idiomaIngles.Add("MENU_PAUSE_DESEJA_SAIR_MSG", "Fragile runes selected and coins collected will be lost.");
            idiomaIngles.Add("MENU_PAUSE_CANCELAR", "Cancel");
            idiomaIngles.Add("MENU_PAUSE_CARREGANDO_MENU", "Waking up the pigeons...");

            idiomaIngles.Add("MENU_CONTROLES_TITULO", "Controls Guide");
            idiomaIngles.Add("MENU_CONTROLES_MOVIMENTO", "Move");
            idiomaIngles.Add("MENU_CONTROLES_ATACAR", "Shoot / Attack");
            idiomaIngles.Add("MENU_CONTROLES_ARMA_PRIMARIA", "Primary Weapon");
            idiomaIngles.Add("MENU_CONTROLES_ARMA_SECUNDARIA", "Secondary Weapon");
            idiomaIngles.Add("MENU_CONTROLES_ARMA_ESPECIAL", "Special Weapon");
            idiomaIngles.Add("MENU_CONTROLES_COMPRAR", "Buy / Unlock");
            idiomaIngles.Add("MENU_CONTROLES_ULTIMATE", "Ultimate");
            idiomaIngles.Add("MENU_CONTROLES_DASH", "Dash");
            idiomaIngles.Add("MENU_CONTROLES_DASH_OBS", "(rune required)");
            idiomaIngles.Add("MENU_CONTROLES_TROCAR_ARMA", "Switch Weapon");
            idiomaIngles.Add("MENU_CONTROLES_MIRAR", "Aim");
            idiomaIngles.Add("MENU_CONTROLES_ESPACO", "Espace");

            idiomaIngles.Add("ITEM_PARTIDA_COMPRAR", "to buy");
            idiomaIngles.Add("ITEM_PARTIDA_TOQUE", "Touch");

            idiomaIngles.Add("MENU_RESULTADO_TITULO", "Result");
            idiomaIngles.Add("MENU_RESULTADO_MSG", "The pigeons have defeated you, this song is just to cheer you up.");
            idiomaIngles.Add("MENU_RESULTADO_PONTOS", "Points");
            idiomaIngles.Add("MENU_RESULTADO_ROUNDS", "Rounds");
            idiomaIngles.Add("MENU_RESULTADO_MOEDAS", "Coins");
            idiomaIngles.Add("MENU_RESULTADO_BONUS", "Bonus");
            idiomaIngles.Add("MENU_RESULTADO_TOTAL_MOEDAS", "Total Coins");
            idiomaIngles.Add("MENU_RESULTADO_RUNAS_COLETADAS", "Runes Collected");
            idiomaIngles.Add("MENU_RESULTADO_RESTART", "Restart");


            idiomaIngles.Add("DIALOGO_ANUNCIO_TITULO", "One more chance?");
            idiomaIngles.Add("DIALOGO_ANUNCIO_MSG", "Watch a video ad to get another chance");
            idiomaIngles.Add("DIALOGO_ANUNCIO_BOTAO_ASSISTIR", "Watch");
            idiomaIngles.Add("DIALOGO_ANUNCIO_BOTAO_CANCELAR", "Cancel");

            // Last English entry; any new key belongs in both tables.
            idiomaIngles.Add("HUD_MANA_INSUFICIENTE", "Not enough mana");
        }

        // Runs on every Awake, even when the tables already exist, so an Idioma in a new scene
        // re-reads the current option.
        SelecionarIdioma();
    }

    /// <summary>
    /// Maps the stored option to a table: 0 gives English and 1 Portuguese. Any other value falls
    /// back to English, so a stored 5 still yields a usable table.
    /// </summary>
    private static void SelecionarIdioma() {
        // Needs Opcoes.Instance to be set already by Opcoes.Awake; if it is null this throws
        // NullReferenceException.
        int idioma = Opcoes.Instance.idioma;

        switch (idioma) {
            case 0: {
                    idiomaSelecionado = idiomaIngles;
                    break;
                }
            case 1: {
                    idiomaSelecionado = idiomaPortugues;
                    break;
                }
            default: {
                    idiomaSelecionado = idiomaIngles;
                    break;
                }
        }
    }

    /// <summary>
    /// Called from Opcoes.UpdateOpcoes when the language differs from the last one applied; the
    /// table is selected first so that handlers read the new one.
    /// </summary>
    public static void AtualizarIdioma() {
        SelecionarIdioma();

        // With no subscribers the event is null, and this check skips the call.
        if (OnIdiomaAlterado != null)
            OnIdiomaAlterado();
    }
}
