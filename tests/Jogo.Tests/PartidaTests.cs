/*
 * Plays full matches through the PartidaEmJogo helpers and checks in-match rules. Covered are the
 * start with help and selected runes, movement and aiming on mouse and joystick, firing, reloading
 * and swapping, enemy pursuit and freezing, scoring and rounds, loot, the points shop, the
 * ultimate, bombs, revive and results, ads, pause and scene behaviours. Figures chain across
 * tests: a round-1 enemy has 51 life and a round-2 enemy 54, a kill gives 20 points, and the
 * pistol holds 15 shots. Time moves only through "esperar" commands, so each wait length is part
 * of what is checked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PartidaTests : PartidaEmJogo
{
    [Fact]
    public void PartidaComecaComAjudaRunasEPrimeiroRound()
    {
        // Selects rune ids 0, 1 and 8. The saved selection reads back as 0, -1 and 8.
        Selecionar(0, 1, 8);
        Jogar("clicar Jogar", "clicar ConfirmarMapa", "clicar JogarPersonagem", "esperar 1.2");
        Assert.Equal("Mensageiro", Jogador.name);
        Assert.Equal("ControlesTITULO: Controls Guide", Linha("ControlesTITULO"));
        // The help screen holds time at scale 0 until dismissed.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(110, Jogador.GetComponent<VidaJogador>().vidaMaxima);
        Assert.Equal(7, Jogador.GetComponent<MovimentoJogador>().velocidade);
        Assert.Equal("[SlotArma2] <MolduraAtiva> <Crossbow>", Linha("SlotArma2"));
        Assert.Equal(new[] { 0, -1, 8 }, SaveManager.Instance.runasSelecionadas.Select(r => r.ID));

        // No enemy spawns while help is open. After dismissing it and waiting 3.05 s, round 1 has
        // exactly one enemy at one of three spawn points 18 units from the origin.
        Jogar("esperar 5");
        Assert.Empty(Inimigos);
        Jogar("clicar Dispensar", "esperar 3.05");
        Assert.Equal("Round: 1", Linha("Round"));
        Vector3[] pontos = { new Vector3(0, 0, 18), new Vector3(18, 0, 0), new Vector3(-18, 0, 0) };
        Assert.Contains(pontos, p => (Inimigos.Single().transform.position - p).magnitude < 0.5f);
    }

    [Fact]
    public void JogadorAndaMiraETrocaDeControle()
    {
        Selecionar(4);
        EntrarNaPartida();
        IrPara(new Vector3(7, 0, 5));
        Assert.True((Jogador.transform.position - new Vector3(7, 0, 5)).magnitude < 0.5f);
        // The buy hint shows a keyboard key until a joystick button is pressed, which swaps it for
        // the gamepad prompt.
        Assert.Equal("TeclaComprar: [E]", Linha("TeclaComprar"));
        Mirar(Jogador.transform.position + new Vector3(-5, 0, 0));
        Assert.True(Jogador.transform.forward.x < -0.9f);

        Jogar("tecla \"Joystick A\"");
        Assert.Equal("BotaoComprar: (X)", Linha("BotaoComprar"));
        Assert.Null(Linha("TeclaComprar"));
        // Right stick Y −1 aims toward −z, and half a second of left stick X 1 carries the player
        // from x = 7 past 9.
        Jogar("eixo RightJoystickY -1", "eixo LeftJoystickX 1", "esperar 0.5", "eixo LeftJoystickX 0");
        Assert.True(Jogador.transform.forward.z < -0.9f);
        Assert.True(Jogador.transform.position.x > 9);

        ControleManager controle = ControleManager.Instance;
        Assert.True(controle.botaoDash.activeSelf);
        // Layout2 shows an attack button, enables the movement-aim script and hides the attack
        // joystick.
        Jogar("clicar Layout2");
        Assert.True(controle.botaoAtaque.activeSelf && controle.miraMovimentoScript.enabled && !controle.miraAtaqueJoystick.activeSelf);
        Jogar("clicar MirarAtirar", "esperar 1", "clicar PararDeAtirar");
        // One second of firing spends 4 of the 15-shot magazine, leaving 11.
        Assert.Equal("TextoMunicao: 11 / 150", Linha("TextoMunicao"));
    }

    [Fact]
    public void ArmasAtiramRecarregamETrocam()
    {
        EntrarNaPartida();
        // An enemy within 14 of the origin takes one pistol hit of 20, going from 51 to 31, and
        // the magazine drops from 15 to 14.
        GameObject alvo = Esperar(i => i.transform.position.magnitude < 14);
        Mirar(alvo.transform.position + Vector3.up);
        Jogar("tecla Fire1");
        Assert.Equal(31, alvo.GetComponent<VidaInimigo>().vidaAtual);
        Assert.Equal("TextoMunicao: 14 / 150", Linha("TextoMunicao"));
        Assert.Equal("DanoArma: 20", Linha("DanoArma"));

        Abater(5);
        // Splitting "TextoMunicao: 14 / 150" on ':' and '/' and skipping the label gives {14,
        // 150}; int.Parse accepts the surrounding spaces.
        int[] municao = Linha("TextoMunicao").Split(':', '/').Skip(1).Select(int.Parse).ToArray();
        // Empties the magazine one shot every 0.3 s. The next shot reloads 15 from the reserve and
        // fires, leaving 14.
        for (int i = 0; i < municao[0]; i++) Jogar("esperar 0.3", "tecla Fire1");
        Assert.Equal("TextoMunicao: 0 / " + municao[1], Linha("TextoMunicao"));
        Jogar("esperar 0.3", "tecla Fire1");
        Assert.Equal("TextoMunicao: 14 / " + (municao[1] - 15), Linha("TextoMunicao"));

        // Standing at (7, 0, 7) buys the Tri-Shotgun with Buy. Alpha1, SwapWeapon and clicking
        // SlotArma1 each switch weapons, and the pistol's ammo carries across the swaps.
        IrPara(new Vector3(7, 0, 7));
        Jogar("tecla Buy");
        Assert.Equal("NomeArma: Tri-Shotgun", Linha("NomeArma"));
        Jogar("tecla Alpha1");
        Assert.Equal("NomeArma: Pistol", Linha("NomeArma"));
        Jogar("tecla SwapWeapon");
        Assert.Equal("NomeArma: Tri-Shotgun", Linha("NomeArma"));
        Jogar("clicar SlotArma1");
        Assert.Equal("NomeArma: Pistol", Linha("NomeArma"));
        Assert.Equal("TextoMunicao: 14 / " + (municao[1] - 15), Linha("TextoMunicao"));

        // With an enemy within 1.5 units, one second of held fire kills it, and the player's life
        // has dropped meanwhile.
        alvo = Esperar(i => Distancia(i) < 1.5f);
        VidaJogador vida = Jogador.GetComponent<VidaJogador>();
        int antes = vida.vidaAtual;
        Mirar(alvo.transform.position + Vector3.up);
        Jogar("segurar Fire1", "esperar 1", "soltar Fire1");
        Assert.Equal(0, alvo.GetComponent<VidaInimigo>().vidaAtual);
        Assert.True(vida.vidaAtual < antes);
    }

    [Fact]
    public void PomboPersegueMordeECongelaPorUmTempo()
    {
        // Rune 9 starts the Warrior with the Ice Sword.
        Guerreira(9);
        Assert.Equal("NomeArma: Ice Sword", Linha("NomeArma"));

        GameObject pombo = Esperar(i => true);
        Vector3 antes = pombo.transform.position;
        Jogar("esperar 1");
        // In one second the pigeon covers RoundManager's enemy speed, to one decimal, and ends
        // closer to the player.
        float velocidade = RoundManager.Instance.VelocidadeInimigo;
        Assert.Equal(velocidade, (pombo.transform.position - antes).magnitude, 1);
        Assert.True((pombo.transform.position - Jogador.transform.position).magnitude < (antes - Jogador.transform.position).magnitude);

        Esperar(i => i == pombo && (i.transform.position - Jogador.transform.position).magnitude < 1.5f);
        // Half a second after closing to 1.5 units, the bite leaves the player at 95 life or less.
        Jogar("esperar 0.6");
        Assert.True(Jogador.GetComponent<VidaJogador>().vidaAtual <= 95);

        Mirar(pombo.transform.position);
        // Three sword strikes kill the pigeon. After 0.2 s more its NavMeshAgent is disabled.
        Jogar("tecla Fire1", "esperar 0.2", "tecla Fire1", "esperar 0.3", "tecla Fire1", "esperar 0.5");
        Assert.Equal(0, pombo.GetComponent<VidaInimigo>().vidaAtual);
        Jogar("esperar 0.2");
        Assert.False(pombo.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled);

        GameObject outro = Esperar(i => (i.transform.position - Jogador.transform.position).magnitude is > 5 and < 6);
        Mirar(outro.transform.position);
        // A 2.1-second charged special on an enemy 5–6 units away takes life 51 − 30 = 21 and
        // halves its agent speed. Two seconds later the speed is restored.
        Jogar("segurar Fire1", "esperar 2.1", "soltar Fire1", "esperar 0.5");
        UnityEngine.AI.NavMeshAgent nav = outro.GetComponent<UnityEngine.AI.NavMeshAgent>();
        Assert.Equal(21, outro.GetComponent<VidaInimigo>().vidaAtual);
        Assert.Equal(velocidade / 2, nav.speed, 3);
        Jogar("esperar 2");
        Assert.Equal(velocidade, nav.speed, 3);
    }

    [Fact]
    public void AbatesPontuamCarregamAUltimateEPassamORound()
    {
        // One kill gives 20 points and 20 of 1000 mana, and round 1 has 6 enemies at 51 life. Five
        // more kills make 120 points and drop loot; 0.1 s later round 2 has 7 enemies at 54 life.
        EntrarNaPartida();
        GameObject alvo = Esperar(i => true);
        Abater(1);
        Assert.Equal(20, Score.pontos);
        Assert.Equal("ManaInfo: 20 / 1000", Linha("ManaInfo"));
        Assert.Equal(51, RoundManager.Instance.VidaInimigo);
        Assert.Equal(6, RoundManager.Instance.TotalInimigos);

        Abater(5);
        Assert.Equal(120, Score.pontos);
        Assert.Contains(Motor.Objetos, o => o.GetComponent<Loot>() != null);
        Jogar("esperar 0.1");
        Assert.Equal("Round: 2", Linha("Round"));
        Assert.Equal(7, RoundManager.Instance.TotalInimigos);
        Assert.Equal(54, Esperar(i => true).GetComponent<VidaInimigo>().vidaAtual);
    }

    [Fact]
    public void ColetaveisDaoPontosMoedasMunicaoERunas()
    {
        SaveManager.Instance.SalvarMoedas(750, true);
        Reabrir();
        // Twenty-five Life Rune clicks on 750 coins end at a balance of 30.
        Jogar(Enumerable.Repeat("clicar \"Life Rune\"", 25).Prepend("clicar Loja").Append("clicar VoltarLoja").ToArray());
        Assert.Equal("Saldo: 30", Linha("Saldo"));
        EntrarNaPartida();
        RunaManager runas = GameObject.FindGameObjectWithTag("RunaManager").GetComponent<RunaManager>();
        List<string> coletados = new List<string>();
        // Up to 30 single kills, walking to each loot type not yet collected until three kinds are
        // seen. Money adds 10 points and 5 match coins, an ammo box restores the reserve to 150,
        // and a rune loot adds one collected rune.
        for (int i = 0; i < 30 && coletados.Count < 3; i++)
        {
            Abater(1);
            foreach (Loot l in Motor.Objetos.Select(o => o.GetComponent<Loot>()).Where(l => l != null && !coletados.Contains(l.GetType().Name)).ToArray())
            {
                int pontos = Score.pontos, moedas = MoedaManager.saldoPartida;
                string municao = Linha("TextoMunicao").Split('/')[0];
                IrPara(l.transform.position);
                if (l is Dinheiro) { Assert.Equal(pontos + 10, Score.pontos); Assert.Equal(moedas + 5, MoedaManager.saldoPartida); }
                if (l is CaixaMunicao) Assert.Equal(municao + "/ 150", Linha("TextoMunicao"));
                if (l is RunaLoot) Assert.Single(runas.GetRunasColetadas());
                coletados.Add(l.GetType().Name);
            }
        }
        Assert.Equal(3, coletados.Count);
    }

    [Fact]
    public void LojaDaPartidaVendeComPontosEDobraOPreco()
    {
        EntrarNaPartida();
        // Six kills give 120 points. The damage stand costs 50 and then 100, raising damage from
        // 20 to 40; the second buy is refused since 70 is less than 100.
        Abater(6);
        Assert.Equal(120, Score.pontos);
        GameObject dano = Jogo.Achar("BarracaDanoArma");
        IrPara(dano.transform.position);
        Assert.Equal("NomeItem: Damage", Linha("NomeItem"));
        Assert.Equal("PrecoItem: 50 pts", Linha("PrecoItem"));
        Jogar("tecla Buy");
        Assert.Equal(70, Score.pontos);
        Assert.Equal("PrecoItem: 100 pts", Linha("PrecoItem"));
        Assert.Equal("DanoArma: 40", Linha("DanoArma"));
        Jogar("tecla Buy");
        Assert.Equal(70, Score.pontos);
        Assert.Equal("DanoArma: 40", Linha("DanoArma"));

        GameObject velocidade = Jogo.Achar("BarracaVelocidadeJogador");
        IrPara(velocidade.transform.position);
        int pontos = Score.pontos;
        // TocarEm touches the screen point one unit above the stand. It buys speed for 50 and
        // shows 70. Walking away hides the item name line.
        TocarEm(velocidade);
        Assert.Equal(pontos - 50, Score.pontos);
        Assert.Equal("VelocidadeInfo: 70", Linha("VelocidadeInfo"));
        IrPara(Vector3.zero);
        Assert.Null(Linha("NomeItem"));
    }

    [Fact]
    public void UltimateSoComManaJogaBombasOuFortaleceArmas()
    {
        EntrarNaPartida();
        // Without mana the ultimate shows a notice that is gone within 2 s. With 1000 mana it
        // throws at least five bombs, empties the mana, and every bomb is gone 6 s later.
        Jogar("tecla Ultimate");
        Assert.Equal("ManaInsuficiente: Not enough mana", Linha("ManaInsuficiente"));
        Jogar("esperar 2");
        Assert.Null(Linha("ManaInsuficiente"));

        Ultimate ultimate = Jogador.GetComponent<Ultimate>();
        ultimate.AddPontos(1000);
        Assert.Equal("TextoUltimate: ULTIMATE!", Linha("TextoUltimate"));
        Jogar("tecla Ultimate", "esperar 0.5");
        Assert.True(Motor.Objetos.Count(o => o.name == "Bomba(Clone)") >= 5);
        Assert.Equal("ManaInfo: 0 / 1000", Linha("ManaInfo"));
        Jogar("esperar 6");
        Assert.DoesNotContain(Motor.Objetos, o => o.name == "Bomba(Clone)");
    }

    [Fact]
    public void BombaArremessadaFereQuemEstaNoAlcance()
    {
        EntrarNaPartida();
        // Six kills earn the points for Bombs. Holding fire for 0.5 s builds force 1.5.
        Abater(6);
        Comprar("Bombas");
        Assert.Equal("NomeArma: Bomb", Linha("NomeArma"));
        GameObject alvo = Esperar(i => i.transform.position.magnitude < 8);
        GameObject longe = Inimigos.OrderBy(i => (i.transform.position - alvo.transform.position).magnitude).Last();
        Mirar(alvo.transform.position);
        Jogar("segurar Fire1", "esperar 0.5");
        Assert.StartsWith("[Forca] = 1.5", Linha("Forca"));
        // The released bomb kills the target. The farthest enemy, more than 5 units away, keeps
        // round 2's full 54, and the bomb ammo reads 0 / 5.
        Jogar("soltar Fire1", "esperar 1.5");
        Assert.Equal(0, alvo.GetComponent<VidaInimigo>().vidaAtual);
        Assert.True((longe.transform.position - alvo.transform.position).magnitude > 5);
        Assert.Equal(54, longe.GetComponent<VidaInimigo>().vidaAtual);
        Assert.Equal("TextoMunicao: 0 / 5", Linha("TextoMunicao"));
    }

    [Fact]
    public void MorteComVidaExtraReviveSenaoOResultadoContaESalva()
    {
        Selecionar(5);
        EntrarNaPartida();
        for (int i = 0; i < 20 && Coletavel<RunaLoot>() == null; i++) Abater(1);
        RunaLoot runa = Coletavel<RunaLoot>();
        IrPara(runa.transform.position);
        Runa coletada = GameObject.FindGameObjectWithTag("RunaManager").GetComponent<RunaManager>().GetRunasColetadas().Single();
        if (Coletavel<Dinheiro>() is Dinheiro dinheiro) IrPara(dinheiro.transform.position);
        int vidaAntes = Jogador.GetComponent<VidaJogador>().vidaAtual;
        Jogar("esperar 0.5");
        // Enemies must already be hurting the player before Morrer waits for death.
        Assert.True(Jogador.GetComponent<VidaJogador>().vidaAtual < vidaAntes);

        Morrer();
        // After the first death, the player is back at 100 / 100 within 5.2 s. The second death
        // leads to the results.
        Jogar("esperar 5.2");
        Assert.Equal("VidaInfo: 100 / 100", Linha("VidaInfo"));
        Morrer();
        int pontos = Score.pontosAcumulados, moedas = MoedaManager.saldoPartida, round = RoundManager.Instance.roundAtual;
        // Cancelar turns down the offer. The poll waits up to 300 × 0.02 s = 6 s for the result
        // rune, and Fire1 is pressed before the totals are read.
        Jogar("esperar 2.1", "clicar Cancelar");
        for (int i = 0; i < 300 && Jogo.Achar("RunaResultado(Clone)") == null; i++) Jogar("esperar 0.02");
        Jogar("tecla Fire1");
        Assert.Equal("ResultadoPontos: " + pontos, Linha("ResultadoPontos"));
        Assert.Equal("ResultadoRounds: " + round, Linha("ResultadoRounds"));
        Assert.Equal("ResultadoMoedas: " + moedas, Linha("ResultadoMoedas"));
        Assert.Equal("ResultadoBonus: 0", Linha("ResultadoBonus"));
        Assert.Equal("ResultadoMoedasTotal: " + moedas, Linha("ResultadoMoedasTotal"));
        // Exactly one result rune line, which is the rune collected earlier.
        Assert.Equal(new[] { "(RunaResultado(Clone)) <" + coletada.Referencia + ">" }, Tela().Split('\n').Where(l => l.StartsWith("(RunaResultado")));

        // Restart begins at 0 points. The menu inventory then shows the match coins and the
        // collected rune as saved.
        Jogar("clicar Restart", "esperar 0.1");
        Assert.Equal("Pontos: 0", Linha("Pontos"));
        Jogar("tecla Pause", "clicar MenuPrincipal", "esperar 0.1", "clicar Loja", "clicar AbrirInventario");
        Assert.Equal("Saldo: " + moedas, Linha("Saldo"));
        Assert.StartsWith("(" + coletada.Nome + ") <" + coletada.Referencia + ">", Linha("(" + coletada.Nome + ")"));
    }

    [Fact]
    public void AnuncioDaUmaChanceUmaVezEOBannerAparecePausaSimPausaNao()
    {
        EntrarNaPartida();
        // The Pausar button shows the banner as the last screen line, and unpausing removes it.
        Jogar("tecla Pause", "tecla Pause", "clicar Pausar");
        Assert.Equal("Anúncio: banner na tela", Tela().Split('\n').Last(l => l.Length > 0));
        Jogar("tecla Pause");
        Assert.DoesNotContain("Anúncio", Tela());

        Morrer();
        // The first death offers an ad, and watching it revives at full life. The second death
        // skips the offer and goes straight to Result.
        Jogar("esperar 2.1");
        Assert.Equal("TituloAnuncio: One more chance?", Linha("TituloAnuncio"));
        Jogar("clicar Assistir", "esperar 5.2");
        Assert.Equal("VidaInfo: 100 / 100", Linha("VidaInfo"));
        Assert.Null(Linha("TituloAnuncio"));
        Morrer();
        Jogar("esperar 2.1");
        Assert.Null(Linha("TituloAnuncio"));
        Assert.Equal("TituloResultado: Result", Linha("TituloResultado"));
    }

    [Fact]
    public void PausaParaOJogoMostraAjudaEVoltaAoMenu()
    {
        EntrarNaPartida();
        GameObject pombo = Esperar(i => true);
        // Pause sets time scale 0, so the pigeon does not move during one second.
        Jogar("tecla Pause");
        Assert.Equal("[Continuar] Continue", Linha("Continuar"));
        Assert.Equal(0, Time.timeScale);
        Vector3 parado = pombo.transform.position;
        Jogar("esperar 1");
        Assert.Equal(parado, pombo.transform.position);

        // While help is open from pause, neither Pause nor Cancel resumes. After FecharAjuda,
        // Cancel resumes at scale 1.
        Jogar("clicar Controles", "tecla Pause", "tecla Cancel");
        Assert.Equal("ControlesTITULO: Controls Guide", Linha("ControlesTITULO"));
        Assert.Equal(0, Time.timeScale);
        Jogar("clicar FecharAjuda", "tecla Cancel");
        Assert.Null(Linha("Continuar"));
        Assert.Equal(1, Time.timeScale);
        Jogar("esperar 0.5");
        Assert.NotEqual(parado, pombo.transform.position);

        // Pausing again shows the ad, and MenuPrincipal loads Menu and removes it.
        Jogar("tecla Pause");
        Assert.Contains("Anúncio", Tela());
        Jogar("clicar MenuPrincipal");
        Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.DoesNotContain("Anúncio", Tela());
    }

    [Fact]
    public void ComportamentosDeCenaFazemSuaParte()
    {
        // In the menu, the pigeon's speech changes after 2 s, the balloon hides and Mensageiro
        // turns. Mouse0 stops the turning for a time, and the balloon returns 3 s later.
        Transform mensageiro = Jogo.Achar("Mensageiro").transform;
        Quaternion antes = mensageiro.rotation;
        Assert.Equal("Pomba: Coo!", Linha("Pomba"));
        Assert.NotNull(Linha("Balao"));
        Jogar("esperar 2");
        Assert.Equal("Pomba: Nice to see you!", Linha("Pomba"));
        Assert.Null(Linha("Balao"));
        Assert.NotEqual(antes, mensageiro.rotation);
        Jogar("tecla Mouse0");
        antes = mensageiro.rotation;
        Jogar("esperar 1");
        Assert.Equal(antes, mensageiro.rotation);
        Jogar("esperar 2");
        Assert.NotNull(Linha("Balao"));
        Assert.Equal(Jogo.Achar("Cursor").GetComponent<ToggleCursor>().cursorMenu, Cursor.textura);

        // Entering the match keeps MusicaMenu and swaps to the aim cursor. The bow model turns,
        // Cenario's mesh has 72 vertices and no Banco object exists.
        EntrarNaPartida();
        Assert.NotNull(Jogo.Achar("MusicaMenu"));
        Assert.Equal(Jogo.Achar("Ajuda").GetComponent<ToggleCursor>().cursorMira, Cursor.textura);
        Transform modelo = Jogo.Achar("Arco/Modelo").transform;
        antes = modelo.rotation;
        Jogar("esperar 0.5");
        Assert.NotEqual(antes, modelo.rotation);
        Assert.Equal(72, Jogo.Achar("Cenario").GetComponent<MeshFilter>().mesh.vertexCount);
        Assert.Null(Jogo.Achar("Banco"));

        // Entering the audio zone enables the ambient AudioSource. Near z = −28, an enemy past z =
        // −18 dies within a second.
        IrPara(Jogo.Achar("ZonaAudio").transform.position);
        Assert.True(Jogo.Achar("Ambiente").GetComponent<AudioSource>().enabled);
        IrPara(new Vector3(0, 0, -28));
        GameObject pombo = Esperar(i => i.transform.position.z < -18);
        Jogar("esperar 1");
        Assert.Equal(0, pombo.GetComponent<VidaInimigo>().vidaAtual);
        // Every live enemy's pitch lies between 0.9 and 1.1.
        float[] tons = Inimigos.Select(i => i.GetComponent<AudioSource>().pitch).ToArray();
        Assert.All(tons, t => Assert.InRange(t, 0.9f, 1.1f));
        Assert.Equal("VelocidadeInfo: 60", Linha("VelocidadeInfo"));
        Assert.Equal("(Avatar) <Placeholder>", Linha("Avatar"));
    }
}
