/*
 * Checks special enemy kinds in real time. An explosive enemy dies on contact, costs the player at
 * least 30 life and gives no points. A mage pigeon holds at 10 units and fires a spell aimed at
 * the player. Droppings hurt a player standing on them and then disappear.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InimigosTests : PartidaEmJogo
{
    [Fact]
    public void PombaMagaAtacaDeLongeEExplosivaExplodeAoEncostar()
    {
        EntrarNaPartida();
        // Skips ahead four rounds before waiting up to 30 seconds for the explosive and mage
        // kinds.
        for (int i = 0; i < 4; i++) RoundManager.Instance.NextRound();
        VidaJogador vida = Jogador.GetComponent<VidaJogador>();

        GameObject explosivo = Esperar(i => i.GetComponent<InimigoExplosivo>() != null && Distancia(i) < 3, 30);
        int pontos = Score.pontos, antes = vida.vidaAtual;
        Jogar("esperar 0.5");
        Assert.Equal(0, explosivo.GetComponent<VidaInimigo>().vidaAtual);
        Assert.True(antes - vida.vidaAtual >= 30);
        // Points stay unchanged, so a contact explosion does not count as a kill by the player.
        Assert.Equal(pontos, Score.pontos);

        GameObject maga = Esperar(i => i.GetComponent<MovimentoPombaMaga>() != null, 30);
        Jogar("esperar 4");
        Assert.Equal(MovimentoPombaMaga.Estados.Atacando, maga.GetComponent<MovimentoPombaMaga>().estado);
        Assert.Equal(10, Distancia(maga), 0);
        // Spells already in flight are recorded so that the poll below accepts only a new one. It
        // polls up to 100 × 0.02 s = 2 s.
        GameObject[] voando = Motor.Objetos.Where(o => o.name == "TiroMagico(Clone)").ToArray();
        GameObject magia = null;
        for (int i = 0; i < 100 && magia == null; i++) { Jogar("esperar 0.02"); magia = Motor.Objetos.FirstOrDefault(o => o.name == "TiroMagico(Clone)" && !voando.Contains(o)); }
        // The mage is picked again as the one nearest the new spell, since more than one mage can
        // be alive.
        maga = Inimigos.Where(i => i.GetComponent<MovimentoPombaMaga>() != null).OrderBy(i => (i.transform.position - magia.transform.position).magnitude).First();
        Assert.True((magia.transform.position - maga.transform.position).magnitude < 1.5f);
        // A dot product above 0.9 puts the spell's heading within about 26 degrees of the
        // direction to the player.
        Assert.True(Vector3.Dot(magia.transform.forward, (Jogador.transform.position - maga.transform.position).normalized) > 0.9f);
    }

    [Fact]
    public void CocoFereQuemFicaEmCima()
    {
        EntrarNaPartida();
        // Kills one enemy at a time, up to 30 times, until a Coco object exists.
        for (int i = 0; i < 30 && !Motor.Objetos.Any(o => o.GetComponent<Coco>() != null); i++) Abater(1);
        GameObject coco = Motor.Objetos.First(o => o.GetComponent<Coco>() != null);
        // Clears the remaining live enemies so that only the Coco can hurt the player.
        Abater(Inimigos.Length);
        VidaJogador vida = Jogador.GetComponent<VidaJogador>();
        int antes = vida.vidaAtual;
        IrPara(coco.transform.position);
        Jogar("esperar 2.05");
        // Standing on it for 2.05 s costs exactly 15 life. Three seconds later it is destroyed,
        // and Unity's overloaded == then makes it compare equal to null.
        Assert.Equal(antes - 15, vida.vidaAtual);
        Jogar("esperar 3");
        Assert.True(coco == null);
    }
}
