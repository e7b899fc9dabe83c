/*
 * Exercises gameplay rules through a live match driven by base-class helpers. Runes are chosen by
 * ID, the match is entered, enemies are killed and scripted input strings are fed to Jogar.
 * Assertions then read score, UI text lines and component fields. Some tests change global physics
 * timing and restore it before finishing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class RegrasTests : PartidaEmJogo
{
    [Fact]
    public void RunasDePontosImaEDash()
    {
        Selecionar(2, 3, 4);
        EntrarNaPartida();
        Abater(1);
        // With runes 2, 3 and 4 one kill gives 40 points, twice the 20 that runes 3 and 4 alone
        // give at the end of this test.
        Assert.Equal(40, Score.pontos);
        // Kills one enemy at a time, at most ten more, until a Loot collectible exists.
        for (int i = 0; i < 10 && Coletavel<Loot>() == null; i++) Abater(1);
        Loot loot = Coletavel<Loot>();
        // Stops 4 units short of the loot on the player's side, so pickup depends on the loot
        // being drawn to the player rather than on contact; a y below -40 counts as collected.
        IrPara(loot.transform.position + (Jogador.transform.position - loot.transform.position).normalized * 4, 0.3f);
        Jogar("esperar 1");
        Assert.True(loot.transform.position.y < -40);

        Vector3 antes = Jogador.transform.position;
        // A 0.1 s dash must move the player more than 3 units.
        Jogar("eixo Horizontal 1", "tecla Dash", "esperar 0.1", "eixo Horizontal 0");
        Assert.True((Jogador.transform.position - antes).magnitude > 3);

        // Physics at half the frame rate: the two presses fall on a frame with a physics step and on one without.
        Time.fixedDeltaTime = 0.04f;
        // The two walk-back lengths land the Dash press on different frames relative to the 0.04 s
        // physics step, and both must still dash past 2 units.
        foreach (string volta in new[] { "esperar 1.22", "esperar 1.2" })
        {
            Jogar("eixo Horizontal -1", volta, "eixo Horizontal 0");
            antes = Jogador.transform.position;
            Jogar("eixo Horizontal 1", "tecla Dash", "esperar 0.1", "eixo Horizontal 0");
            Assert.True((Jogador.transform.position - antes).magnitude > 2);
        }
        // Restores the 0.02 s step so the rest of the test runs at normal timing.
        Time.fixedDeltaTime = 0.02f;

        // Returning through the menu and re-entering checks that the rune bonus carries into a new
        // match.
        Jogar("tecla Pause", "clicar MenuPrincipal", "esperar 0.1");
        EntrarNaPartida();
        Abater(1);
        Assert.Equal(40, Score.pontos);
        Selecionar(3, 4);
        EntrarNaPartida();
        Abater(1);
        Assert.Equal(20, Score.pontos);
    }

    [Fact]
    public void RunaNaoAcumulavelValeUmaVezEDePersonagemAlheioFicaNaSelecao()
    {
        Selecionar(6, 6, 9);
        EntrarNaPartida();
        Assert.Equal(50, Jogo.Achar("TriShotgun").GetComponent<Armamento>().preco);
        Assert.Equal(60, Jogo.Achar("Bombas").GetComponent<ArmamentoEspecial>().preco);
        Assert.Equal("[SlotArma3]", Linha("SlotArma3"));
        // Duplicate picks of rune 6 are saved as -1, leaving only rune 9 in the selection.
        Assert.Equal(new[] { -1, -1, 9 }, SaveManager.Instance.runasSelecionadas.Select(r => r.ID));
    }

    [Fact]
    public void MunicaoInfinitaNaoGastaERecargaUsaOResto()
    {
        Selecionar(7);
        EntrarNaPartida();
        Assert.Equal("TextoMunicao: 0 / 0", Linha("TextoMunicao"));
        Arma pistola = Jogador.GetComponent<Inventario>().GetArmaAtual();
        pistola.municaoInfinita = false;
        pistola.UpgradeMunicao();
        // Each UpgradeMunicao adds 75 to the reserve: 225, then 300.
        Assert.Equal("TextoMunicao: 15 / 225", Linha("TextoMunicao"));
        pistola.UpgradeMunicao();
        Assert.Equal("TextoMunicao: 15 / 300", Linha("TextoMunicao"));
        // Trace: 15 shots empty the magazine, a reload takes 15 from the reserve to give 15 / 285,
        // and 6 more shots leave 9.
        for (int i = 0; i < 21; i++) Jogar("esperar 0.3", "tecla Fire1");
        Assert.Equal("TextoMunicao: 9 / 285", Linha("TextoMunicao"));

        // The start time must be 0.45. Subtracting 0.2 gives 0.25, then subtracting 0.17 gives
        // 0.08, which is compared to 3 decimals to absorb float error.
        pistola.AjustarTempoAtaque(-0.2f);
        Assert.Equal(0.25f, pistola.tempoAtaque);
        pistola.AjustarTempoAtaque(-0.17f);
        Assert.Equal(0.08f, pistola.tempoAtaque, 3);
    }

    [Fact]
    public void RoundsFicamMaisDificeisAteOLimite()
    {
        EntrarNaPartida();
        RoundManager round = RoundManager.Instance;
        int inimigos = round.TotalInimigos, vida = round.VidaInimigo;
        for (int i = 0; i < 5; i++) round.NextRound();
        Assert.Equal("Round: 6", Linha("Round"));
        Assert.True(round.TotalInimigos > inimigos && round.VidaInimigo > vida);
        // Speed is 4.5 + 0.00005·r³ + 0.002·r² + 0.05·r. With r = 6 that is 4.5 + 0.0108 + 0.072 +
        // 0.3 = 4.8828.
        Assert.Equal(4.5f + 0.00005f * 216 + 0.002f * 36 + 0.05f * 6, round.VelocidadeInimigo, 4);
        Assert.Equal(12, round.TotalInimigos);
        Assert.True(round.inimigos[1].probabilidade > 0 && round.inimigos[2].probabilidade > 0);
        // After 200 more rounds, speed, spawn interval and the third enemy's probability sit at
        // their limits.
        for (int i = 0; i < 200; i++) round.NextRound();
        Assert.Equal(14f, round.VelocidadeInimigo);
        Assert.Equal(0.1f, round.tempoSpawnInimigo);
        Assert.Equal(40f, round.inimigos[2].probabilidade);
    }

    [Fact]
    public void ItemDaLojaEsgotaEBloqueioAbreNovaRegiao()
    {
        EntrarNaPartida();
        Abater(6);
        Score.AtualizarScore(1000);
        IrPara(Jogo.Achar("Bloqueio").transform.position);
        // The 3.1 s wait gives the bought blocker time to disappear.
        Jogar("tecla Buy", "esperar 3.1");
        Assert.Null(Jogo.Achar("Bloqueio"));
        bool sul = false;
        for (int i = 0; i < 14 && !sul; i++)
        {
            // Each loop waits up to 1 s for an object south of z = -25, which shows the opened
            // region is in use.
            sul = Esperar(x => x.transform.position.z < -25, 1) != null;
            Abater(1);
        }
        Assert.True(sul);

        GameObject municao = Jogo.Achar("BarracaMunicao");
        IrPara(municao.transform.position);
        int pontos = Score.pontos;
        for (int i = 0; i < 4; i++) Jogar("tecla Buy");
        // The first three purchases cost 50, 100 and 200. The fourth charges nothing because the
        // item is sold out.
        Assert.Equal(pontos - 50 - 100 - 200, Score.pontos);
        Assert.EndsWith("/ 375", Linha("TextoMunicao"));
        Assert.Null(Linha("NomeItem"));
    }
}
