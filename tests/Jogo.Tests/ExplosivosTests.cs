/*
 * Plays two Warrior matches to check weapons bought in the match shop, with 200 points set on
 * Score first so the purchase goes through. The fire sword's charged special hits at once and then
 * burns over time. The popcorn draws enemy pursuit onto itself, then explodes and hands pursuit
 * back to the player.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ExplosivosTests : PartidaEmJogo
{
    [Fact]
    public void EspecialDeFogoQueimaAosPoucos()
    {
        Guerreira();
        Score.AtualizarScore(200);
        Comprar("EspadaFogo");
        Assert.Equal("NomeArma: Fire Sword", Linha("NomeArma"));
        Jogador.GetComponent<Ultimate>().AddPontos(20);
        // A target between 5 and 6 units away gives the charged special a fixed range to land at.
        GameObject alvo = Esperar(i => Distancia(i) is > 5 and < 6);
        Mirar(alvo.transform.position);
        Jogar("segurar Fire1", "esperar 2.1", "soltar Fire1", "esperar 0.3");
        VidaInimigo vida = alvo.GetComponent<VidaInimigo>();
        // Life goes from 51 to 21 after the 30-point hit. One second of burning takes it to 11,
        // and two more seconds reach 0.
        Assert.Equal(51 - 30, vida.vidaAtual);
        Jogar("esperar 1");
        Assert.Equal(51 - 30 - 10, vida.vidaAtual);
        Jogar("esperar 2");
        Assert.Equal(0, vida.vidaAtual);
    }

    [Fact]
    public void PipocaAtraiOsPombosEExplode()
    {
        Guerreira();
        Score.AtualizarScore(200);
        Comprar("Pipocas");
        Assert.Equal("NomeArma: Popcorn", Linha("NomeArma"));
        GameObject pombo = Esperar(i => Distancia(i) < 8);
        Jogar("tecla Fire1");
        GameObject pipoca = Motor.Objetos.Single(o => o.GetComponent<Pipoca>() != null);
        // Walking to (-10, 0, -6) separates player and popcorn, so the pigeon's position shows
        // which one it followed.
        IrPara(new Vector3(-10, 0, -6));
        Jogar("esperar 1.5");
        Assert.Equal(pipoca.transform, InimigoManager.Instance.perseguindo);
        Assert.True((pombo.transform.position - pipoca.transform.position).magnitude < 2);
        // Being more than 5 units from the player, yet within 2 of the popcorn, shows the popcorn
        // won the pursuit.
        Assert.True(Distancia(pombo) > 5);

        // After 4.5 more seconds the popcorn has exploded and killed the pigeon. Pursuit returns
        // to the player, which the next enemy closing in confirms.
        Jogar("esperar 4.5");
        Assert.Equal(0, pombo.GetComponent<VidaInimigo>().vidaAtual);
        Assert.Equal(Jogador.transform, InimigoManager.Instance.perseguindo);
        GameObject outro = Esperar(i => true);
        float longe = Distancia(outro);
        Jogar("esperar 1");
        Assert.True(Distancia(outro) < longe);
    }
}
