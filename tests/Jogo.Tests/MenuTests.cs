/*
 * Exercises the main menu and the flows that start from it: camera moves between views, options
 * apply at once and persist, coin purchases in the rune, map and character shops, rune selection
 * slots, credits, reset and quit. Coins are written through SaveManager and the game is restarted
 * on the same save, so each test starts from a known balance. Assertions read the text screen
 * through Linha, whose lines look like "Name: text", "[Button] label" or "(Item) <sprite>".
 * Reabrir is used again to prove that purchases and settings survive a restart.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class MenuTests : Partida
{
    /// <summary>
    /// Saves the balance and restarts, so the menu reads the new balance when it starts.
    /// </summary>
    void Moedas(int moedas)
    {
        SaveManager.Instance.SalvarMoedas(moedas, true);
        Reabrir();
    }

    /// <summary>
    /// The distance from the main camera to a named view object. Under 0.1 means the camera has
    /// arrived there.
    /// </summary>
    static float DistanciaDaCamera(string vista) => (Camera.main.transform.position - Jogo.Achar(vista).transform.position).magnitude;

    [Fact]
    public void MenuMostraSaldoTextosEMoveACamera()
    {
        Assert.Equal("[Jogar] Play", Linha("Jogar"));
        Assert.Equal("Saldo: 0", Linha("Saldo"));
        // Every active IdiomaText must have produced nonempty text in its Text component.
        Assert.All(Motor.Objetos.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<IdiomaText>()).Where(t => t != null),
            t => Assert.NotEmpty(t.GetComponent<UnityEngine.UI.Text>().text));

        // The 2-second waits let the camera finish moving to each view.
        Jogar("clicar Loja", "esperar 2");
        Assert.True(DistanciaDaCamera("VistaLoja") < 0.1f);
        Jogar("clicar VoltarLoja", "clicar Creditos", "esperar 2");
        Assert.True(DistanciaDaCamera("VistaCreditos") < 0.1f);
    }

    [Fact]
    public void OpcoesMudamNaHoraESaoSalvas()
    {
        // Sets volume to 0.4 and turns music and screen shake off. Music off is applied through
        // the "MusicaDesligada" mixer snapshot.
        Jogar("clicar Opcoes", "valor Volume 0.4", "clicar Musica", "clicar ScreenShake");
        Opcoes opcoes = Opcoes.Instance;
        Assert.Equal("MusicaDesligada", opcoes.musicaOffSnapshot.audioMixer.snapshotAtual.name);
        Assert.Equal(0.4f, AudioListener.volume);

        // Switching to Portuguese relabels lines already on screen, including the menu pigeon's
        // speech.
        Jogar("clicar Portugues");
        Assert.Equal("[Musica] Música = desligado", Linha("Musica"));
        Assert.Equal("RotuloIdioma: Idioma", Linha("RotuloIdioma"));
        Assert.Equal("Pomba: Pru!", Linha("Pomba"));

        Jogar("clicar VoltarOpcoes");
        // After a restart, the language, volume and both toggles are read back from the save.
        // Effects stays on because it was never clicked.
        Reabrir();
        Assert.Equal("[Jogar] Jogar", Linha("Jogar"));
        Jogar("clicar Opcoes");
        Assert.Equal("[Volume] = 0.4", Linha("Volume"));
        Assert.Equal("[Musica] Música = desligado", Linha("Musica"));
        Assert.Equal("[Efeitos] Efeitos = ligado", Linha("Efeitos"));
        Assert.Equal("[ScreenShake] Screen Shake = desligado", Linha("ScreenShake"));
        Assert.Equal(0.4f, AudioListener.volume);

        // Enters a match. With shake off, firing leaves no tremor; turning shake on from the pause
        // menu makes the next shot shake.
        Jogar("clicar VoltarOpcoes", "clicar Jogar", "clicar ConfirmarMapa", "clicar JogarPersonagem", "esperar 1.2", "clicar Dispensar", "tecla Fire1");
        Assert.Null(EZCameraShake.CameraShaker.Instance.ultimoTremor);
        Jogar("tecla Pause", "clicar ScreenShake", "tecla Pause", "esperar 0.3", "tecla Fire1");
        Assert.NotNull(EZCameraShake.CameraShaker.Instance.ultimoTremor);
    }

    [Fact]
    public void LojaVendeRunaSoComSaldo()
    {
        // With 50 coins, Life Rune at 30 is priced in white and Points Rune at 60 in red. After
        // buying, 50 − 30 = 20 turns the Life Rune price red too.
        Moedas(50);
        Jogar("clicar Loja");
        Assert.Equal("[Life Rune] <color=#FFFFFF>30</color>", Linha("Life Rune"));
        Assert.Equal("[Points Rune] <color=#E2172A>60</color>", Linha("Points Rune"));

        Jogar("apontar \"Life Rune\"");
        string dica = Linha("TooltipTexto");
        foreach (string parte in new[] { "Life Rune", "Raises your maximum life by 10", "Cumulative Effect", "Fortificated Rune", "In the inventory: 0", "30G" })
            Assert.Contains(parte, dica);

        Jogar("clicar \"Life Rune\"");
        Assert.Equal("Saldo: 20", Linha("Saldo"));
        Assert.Contains("In the inventory: 1", Linha("TooltipTexto"));
        Assert.Equal("[Life Rune] <color=#E2172A>30</color>", Linha("Life Rune"));

        // Both clicks are refused, since 20 is less than 30 and less than 60, so the balance stays
        // 20.
        Jogar("clicar \"Life Rune\"", "clicar \"Points Rune\"");
        Assert.Equal("Saldo: 20", Linha("Saldo"));

        Reabrir();
        Jogar("clicar Loja", "clicar AbrirInventario");
        Assert.Equal("Saldo: 20", Linha("Saldo"));
        // After a restart, the inventory holds the bought rune and no line for the unbought one.
        Assert.Equal("(Life Rune) <RunaVida>", Linha("(Life Rune)"));
        Assert.Null(Linha("(Points Rune)"));
    }

    [Fact]
    public void RunasVaoDoInventarioParaASelecaoEFicamSalvas()
    {
        Moedas(100);
        Jogar("clicar Loja", "clicar \"Speed Rune\"", "clicar \"Speed Rune\"", "clicar \"Life Rune\"", "clicar VoltarLoja");
        Jogar("clicar Jogar", "clicar ConfirmarMapa", "clicar Runas");
        // The trailing 2 is the stack count. With one left after the drag into a selection slot,
        // the line shows no count.
        Assert.Equal("(Speed Rune) <RunaVelocidade> 2", Linha("(Speed Rune)"));

        Jogar("arrastar \"Speed Rune\" SlotSelecao0");
        Assert.Equal("(Speed Rune) <RunaVelocidade>", Linha("(Speed Rune)"));
        Assert.Equal("Speed Rune", Jogo.Achar("SlotSelecao0").transform.GetChild(0).name);
        // Drags the rune back to the eleventh inventory slot clone (index #10), then into slot 0
        // again.
        Jogar("arrastar \"SlotSelecao0/Speed Rune\" \"InventarioSlot(Clone)#10\"", "arrastar \"Speed Rune\" SlotSelecao0");
        Assert.NotNull(Jogo.Achar("SlotSelecao0/Speed Rune"));

        Jogar("clicar \"Life Rune\"");
        Assert.NotNull(Linha("(Life Rune)"));
        // The left stick moves to the next selection slot, so clicking Life Rune fills
        // SlotSelecao1. A single RunaVida line shows it left the inventory.
        Jogar("eixo LeftJoystickX 1", "eixo LeftJoystickX 0", "clicar \"Life Rune\"");
        Assert.Equal("Life Rune", Jogo.Achar("SlotSelecao1").transform.GetChild(0).name);
        Assert.Single(Tela().Split('\n'), l => l.Contains("<RunaVida>"));

        // Starting the match stores the selection, which the restart then restores slot by slot.
        Jogar("clicar JogarPersonagem");
        Reabrir();
        Jogar("clicar Jogar", "clicar ConfirmarMapa", "clicar Runas");
        Assert.Equal("Speed Rune", Jogo.Achar("SlotSelecao0").transform.GetChild(0).name);
        Assert.Equal("Life Rune", Jogo.Achar("SlotSelecao1").transform.GetChild(0).name);
        Assert.Equal(0, Jogo.Achar("SlotSelecao2").transform.childCount);
        Assert.Equal("(Speed Rune) <RunaVelocidade>", Linha("(Speed Rune)"));
    }

    [Fact]
    public void MapaBloqueadoPedeMoedasEConfirmadoECarregado()
    {
        // With 120 coins, the Horizontal axis steps to a locked map ("???") that has no confirm
        // button. The half-second wait and releasing the axis let the next step register, landing
        // back on Square.
        Moedas(120);
        Jogar("clicar Jogar");
        Assert.Equal("NomeMapa: Square", Linha("NomeMapa"));
        Jogar("eixo Horizontal 1");
        Assert.Equal("NomeMapa: ???", Linha("NomeMapa"));
        Assert.Null(Linha("ConfirmarMapa"));
        Jogar("esperar 0.5", "eixo Horizontal 0", "eixo Horizontal 1", "eixo Horizontal 0");
        Assert.Equal("NomeMapa: Square", Linha("NomeMapa"));

        // Unlocking costs 100 (120 − 100 = 20). Confirming then loads that map as scene Cenario02.
        Jogar("clicar MapaAnterior", "clicar DesbloquearMapa");
        Assert.Equal("Saldo: 20", Linha("Saldo"));
        Assert.Equal("NomeMapa: Park", Linha("NomeMapa"));
        Jogar("clicar ConfirmarMapa", "clicar JogarPersonagem", "esperar 1.2");
        Assert.Equal("Cenario02", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PersonagemDesbloqueadoLevaSuasRunasALojaEEntraNaPartida()
    {
        // Unlocking the second character takes the balance from 200 to 50 and creates its "Ice
        // Sword Rune" object exactly once.
        Moedas(200);
        Jogar("clicar Jogar", "clicar ConfirmarMapa");
        Assert.Equal("NomePersonagem: Messenger", Linha("NomePersonagem"));
        Jogar("clicar PersonagemProximo");
        Assert.Equal("NomePersonagem: ???", Linha("NomePersonagem"));
        Assert.DoesNotContain(Motor.Objetos, o => o.name == "Ice Sword Rune");

        Jogar("clicar DesbloquearPersonagem");
        Assert.Equal("Saldo: 50", Linha("Saldo"));
        Assert.Equal("NomePersonagem: Warrior", Linha("NomePersonagem"));
        Assert.Single(Motor.Objetos, o => o.name == "Ice Sword Rune");

        Jogar("clicar JogarPersonagem");
        Assert.Equal("TextoCarregando: Loading...", Linha("TextoCarregando"));
        Jogar("esperar 1.2");
        Assert.Equal("Guerreira", GameObject.FindGameObjectWithTag("Player").name);
    }

    [Fact]
    public void CreditosLinkResetESair()
    {
        Jogar("clicar Creditos");
        Assert.Equal("CreditosELENCO: Cast", Linha("CreditosELENCO"));
        Jogar("clicar VoltarCreditos");

        // Console output is captured for the link click and restored in finally even if the click
        // throws.
        TextWriter console = Console.Out;
        StringWriter escrito = new StringWriter();
        Console.SetOut(escrito);
        try { Jogar("clicar Facebook"); } finally { Console.SetOut(console); }
        Assert.Contains("https://www.facebook.com/NormerioStudio/", escrito.ToString());

        Jogar("clicar Opcoes", "clicar Portugues", "clicar VoltarOpcoes");
        // Writing coins makes sure a save file exists for Resetar to delete. Reset also clears the
        // language preference set just before.
        SaveManager.Instance.SalvarMoedas(10, true);
        Jogar("clicar Resetar");
        Assert.False(File.Exists(Path.Combine(pasta, "save.data")));
        Assert.False(PlayerPrefs.HasKey("opcoesIdioma"));

        Jogar("clicar Sair");
        // Sair sets Motor.Encerrado.
        Assert.True(Motor.Encerrado);
    }
}
