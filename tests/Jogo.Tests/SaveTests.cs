/*
 * Writes coins, an unlock, selected runes and inventory through SaveManager, then reloads with
 * Reabrir. It checks that the values come back and that the save file holds no plain key text.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : Partida
{
    [Fact]
    public void SaveEncriptadoVoltaNaProximaCarga()
    {
        SaveManager.Instance.SalvarMoedas(120, false);
        SaveManager.Instance.SalvarDesbloqueavel("Cenario02", true, true);

        string arquivo = File.ReadAllText(Path.Combine(pasta, "save.data"));
        Assert.DoesNotContain("moedas", arquivo);

        Reabrir();
        Assert.Equal(120, MoedaManager.saldoJogador);
        Assert.True(SaveManager.Instance.GetDesbloqueavel("Cenario02"));
        Assert.Equal("Saldo: 120", Linha("Saldo"));

        // Quotes, a backslash and a newline in names and descriptions check that escaping survives
        // the round trip.
        Runa runa = new Runa(0, new[] { "Runa \"Dupla\"", "Runa C:\\Vida" }, new[] { "Linha 1\nLinha 2", "Vida" }, 30, 0, true, new[] { -1 }, "RunaVida");
        SaveManager.Instance.SalvarRunasSelecionadas(new List<Runa> { runa }, false);
        SaveManager.Instance.SalvarInventario(new List<RunaDataTO> { new RunaDataTO(runa, 1, 0) }, true);
        Reabrir();
        Assert.Equal(runa.Nomes, SaveManager.Instance.runasSelecionadas[0].Nomes);
        Assert.Equal(runa.Descricoes, SaveManager.Instance.runaDataToList[0].Runa.Descricoes);
    }
}
