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
    }
}
