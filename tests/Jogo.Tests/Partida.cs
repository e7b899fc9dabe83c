/*
 * Test helper: a fresh game per test, started as `dotnet run --project exemplo` starts it, with
 * Application.persistentDataPath in a new temporary folder, driven by the same commands.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Partida : IDisposable
{
    protected readonly string pasta = Path.Combine(Path.GetTempPath(), "jogo-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter saida = new StringWriter();

    protected Partida()
    {
        Environment.SetEnvironmentVariable("JOGO_DADOS", pasta);
        Jogo.Iniciar();
    }

    /// <summary>Runs commands, one a line, as a person types them.</summary>
    protected void Jogar(params string[] comandos)
    {
        foreach (string c in comandos) Jogo.Executar(c, saida);
    }

    protected string Tela() => Jogo.Tela();

    /// <summary>The text that a line of the screen shows for the object called nome.</summary>
    protected string Linha(string nome) => Tela().Split('\n').FirstOrDefault(l => l.StartsWith(nome + ":") || l.StartsWith("[" + nome + "]") || l.StartsWith("(" + nome + ")"));

    protected static T Componente<T>(string nome) => Jogo.Achar(nome).GetComponent<T>();

    /// <summary>Starts a new game on the same save, as the next run of the program would.</summary>
    protected void Reabrir() => Jogo.Iniciar();

    public void Dispose()
    {
        Assert.Empty(Motor.excecoes);
        Motor.Reiniciar();
        Directory.Delete(pasta, true);
    }
}
