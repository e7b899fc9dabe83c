/*
 * These tests drive a running match through the shared PartidaEmJogo base to check weapon
 * behaviour end to end. In each test an enemy is picked with Esperar by a distance predicate, the
 * aim is set and scripted input and waits are fed to Jogar. Results are read back from the
 * enemies' VidaInimigo health, from clones found by name in Motor.Objetos, from text lines
 * returned by Linha, and from the Ultimate progress counter.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class ArmasTests : PartidaEmJogo
{
    [Fact]
    public void BestaCravaDardoQueExplodeDepois()
    {
        Selecionar(8);
        EntrarNaPartida();
        GameObject alvo = Esperar(i => Distancia(i) < 12);
        Mirar(alvo.transform.position + Vector3.up);
        Jogar("tecla Fire1");
        VidaInimigo vida = alvo.GetComponent<VidaInimigo>();
        Assert.Equal(26, vida.vidaAtual);
        GameObject dardo = Motor.Objetos.Single(o => o.name == "DardoExplosivo(Clone)");
        // The dart clone must end up as a child of the hit enemy's transform, so it rides along
        // with that enemy until it goes off.
        Assert.Equal(alvo.transform, dardo.transform.parent);
        // Health is 26 right after the hit and still 26 after 2.5 more seconds, then 0 after
        // another 0.5, so the delayed blast lands between 2.5 and 3 seconds after the shot.
        Jogar("esperar 2.5");
        Assert.Equal(26, vida.vidaAtual);
        Jogar("esperar 0.5");
        Assert.Equal(0, vida.vidaAtual);
    }

    [Fact]
    public void ArcoLancaFlechaQueVoaAteOAlvo()
    {
        EntrarNaPartida();
        Abater(6);
        Comprar("Arco");
        Assert.Equal("[SlotArma2] <MolduraAtiva> <Bow>", Linha("SlotArma2"));
        Score.AtualizarScore(50);
        Comprar("BarracaDanoArma");
        Assert.Equal("DanoArma: 60", Linha("DanoArma"));
        GameObject alvo = Esperar(i => Distancia(i) < 12 && i.transform.position.z > 3);
        Mirar(alvo.transform.position + Vector3.up);
        Jogar("tecla Fire1");
        Assert.Equal(54, alvo.GetComponent<VidaInimigo>().vidaAtual);
        VidaInimigo[] vidas = Inimigos.Select(i => i.GetComponent<VidaInimigo>()).ToArray();
        Jogar("esperar 0.8");
        // Health is still 54 right after firing, and 0.8 s later exactly one enemy has dropped
        // below 54 and is at 0, so the damage comes with the arrow's arrival, not with the click.
        Assert.Equal(0, Assert.Single(vidas, v => v.vidaAtual < 54).vidaAtual);
    }

    [Fact]
    public void EscopetaAtiraTresRaiosEmLeque()
    {
        EntrarNaPartida();
        Abater(6);
        Comprar("TriShotgun");
        GameObject alvo = Esperar(i => Distancia(i) < 6);
        Mirar(alvo.transform.position + Vector3.up);
        Jogar("tecla Fire1");
        // One shot from under 6 units takes 15 off a full 54, leaving 39.
        Assert.Equal(54 - 15, alvo.GetComponent<VidaInimigo>().vidaAtual);
        LineRenderer[] linhas = Jogador.GetComponentInChildren<TriShotgun>().GetComponentsInChildren<LineRenderer>().Where(l => l.enabled && l.name != "Mira").ToArray();
        Assert.Equal(3, linhas.Length);
        Vector3 meio = linhas[0].GetPosition(1) - linhas[0].GetPosition(0), lado = linhas[1].GetPosition(1) - linhas[1].GetPosition(0);
        meio.y = lado.y = 0;
        // With y set to 0 only the horizontal directions are compared: acos of the dot of the two
        // unit vectors gives radians, and times Rad2Deg it must round to 10 degrees at precision
        // 0.
        Assert.Equal(10, System.Math.Acos(Vector3.Dot(meio.normalized, lado.normalized)) * Mathf.Rad2Deg, 0);
    }

    [Fact]
    public void EspadaFazComboEspecialECancelaDevolvendoMana()
    {
        Guerreira(0);
        GameObject alvo = Esperar(i => Distancia(i) < 2);
        Mirar(alvo.transform.position);
        Jogar("tecla Fire1", "esperar 0.2", "tecla Fire1", "esperar 0.3", "tecla Fire1", "esperar 0.8");
        Assert.Single(Motor.Objetos, o => o.name == "Fenda(Clone)");
        Assert.Equal(0, alvo.GetComponent<VidaInimigo>().vidaAtual);

        Ultimate ultimate = Jogador.GetComponent<Ultimate>();
        alvo = Esperar(i => Distancia(i) is > 5 and < 6);
        Mirar(alvo.transform.position);
        int mana = ultimate.progresso, pontos = Score.pontos;
        Jogar("segurar Fire1", "esperar 1");
        // Holding Fire1 for 1 s costs 20 progress: the expected value is the starting progress
        // plus the points earned meanwhile, minus 20.
        Assert.Equal(mana + Score.pontos - pontos - 20, ultimate.progresso);
        Jogar("esperar 1.1", "soltar Fire1", "esperar 0.5");
        Assert.Equal(0, alvo.GetComponent<VidaInimigo>().vidaAtual);
        Assert.Equal(2, Motor.Objetos.Count(o => o.name == "Fenda(Clone)"));

        mana = ultimate.progresso;
        pontos = Score.pontos;
        Jogar("segurar Fire1", "esperar 1", "soltar Fire1");
        // Releasing after only 1 s leaves progress at its start plus the points earned meanwhile,
        // so the 20 spent while charging comes back.
        Assert.Equal(mana + Score.pontos - pontos, ultimate.progresso);
    }

    [Fact]
    public void UltimateDaGuerreiraFortaleceAsArmasPorUmTempo()
    {
        Guerreira();
        Jogador.GetComponent<Ultimate>().AddPontos(1000);
        Jogar("tecla Ultimate");
        // The ultimate lifts the shown weapon damage from 25 to 125, and 5.1 s later it is back to
        // 25.
        Assert.Equal("DanoArma: 125", Linha("DanoArma"));
        Jogar("esperar 5.1");
        Assert.Equal("DanoArma: 25", Linha("DanoArma"));
    }
}
