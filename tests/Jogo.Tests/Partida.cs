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

    /// <summary>The screen's line for the object called nome; "(nome" or "[nome" match as they are.</summary>
    protected string Linha(string nome) => Tela().Split('\n').FirstOrDefault(l => "([".Contains(nome[0]) ? l.StartsWith(nome)
        : l.StartsWith(nome + ":") || l.StartsWith("[" + nome + "]") || l.StartsWith("(" + nome + ")"));

    /// <summary>Starts a new game on the same save, as the next run of the program would.</summary>
    protected void Reabrir() => Jogo.Iniciar();

    public void Dispose()
    {
        Assert.Empty(Motor.excecoes);
        Motor.Reiniciar();
        Directory.Delete(pasta, true);
    }
}

public abstract class PartidaEmJogo : Partida
{
    protected static GameObject Jogador => GameObject.FindGameObjectWithTag("Player");
    protected static GameObject[] Inimigos => GameObject.FindGameObjectsWithTag("Inimigo").Where(i => i.GetComponent<VidaInimigo>().vidaAtual > 0).ToArray();

    /// <summary>From the menu into the chosen map with the chosen character, past the first-match help.</summary>
    protected void EntrarNaPartida(params string[] antesDeJogar)
    {
        Jogar("clicar Jogar", "clicar ConfirmarMapa");
        Jogar(antesDeJogar);
        Jogar("clicar JogarPersonagem", "esperar 1.2");
        if (Jogo.Achar("Dispensar") != null) Jogar("clicar Dispensar");
    }

    protected void Mirar(Vector3 ponto)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(ponto);
        Jogar(FormattableString.Invariant($"mouse {p.x:F0} {p.y:F0}"));
    }

    /// <summary>Walks with the movement axes until the player stands near the point.</summary>
    protected void IrPara(Vector3 destino, float perto = 0.5f)
    {
        for (int i = 0; i < 1000; i++)
        {
            Vector3 falta = destino - Jogador.transform.position;
            falta.y = 0;
            if (falta.magnitude < perto) break;
            Jogar(FormattableString.Invariant($"eixo Horizontal {Mathf.Clamp(falta.x, -1, 1):F2}"), FormattableString.Invariant($"eixo Vertical {Mathf.Clamp(falta.z, -1, 1):F2}"));
        }
        Jogar("eixo Horizontal 0", "eixo Vertical 0");
    }

    /// <summary>Aims at the nearest live enemy and fires until n enemies have died.</summary>
    protected void Abater(int n)
    {
        int mortos = 0;
        for (int i = 0; i < 3000 && mortos < n; i++)
        {
            GameObject alvo = Inimigos.OrderBy(x => (x.transform.position - Jogador.transform.position).magnitude).FirstOrDefault();
            if (alvo == null) { Jogar("esperar 0.2"); continue; }
            VidaInimigo vida = alvo.GetComponent<VidaInimigo>();
            Vector3 longe = Jogador.transform.position - alvo.transform.position;
            if (longe.magnitude < 2) IrPara(Jogador.transform.position + longe.normalized * 3, 1);
            Mirar(alvo.transform.position + Vector3.up);
            Jogar("segurar Fire1", "soltar Fire1");
            if (vida.vidaAtual <= 0) mortos++;
        }
    }

    protected void Selecionar(params int[] ids)
    {
        RunaDatabase db = GameObject.FindGameObjectWithTag("RunaManager").GetComponent<RunaDatabase>();
        SaveManager.Instance.SalvarRunasSelecionadas(ids.Select(db.FindById).ToList(), true);
        Reabrir();
    }

    protected void Guerreira(params int[] runas)
    {
        SaveManager.Instance.SalvarDesbloqueavel("Guerreira", true, false);
        Selecionar(runas);
        EntrarNaPartida("clicar PersonagemProximo");
    }

    /// <summary>Runs time until a live enemy meets the condition.</summary>
    protected GameObject Esperar(Func<GameObject, bool> condicao, float segundos = 15)
    {
        for (int i = 0; i < segundos * 10; i++)
        {
            GameObject achado = Inimigos.FirstOrDefault(condicao);
            if (achado != null) return achado;
            Jogar("esperar 0.1");
        }
        return null;
    }

    protected static float Distancia(GameObject a) => (a.transform.position - Jogador.transform.position).magnitude;

    protected static T Coletavel<T>() where T : Loot => Motor.Objetos.Select(o => o.GetComponent<T>()).FirstOrDefault(l => l != null);

    protected void Morrer()
    {
        VidaJogador vida = Jogador.GetComponent<VidaJogador>();
        for (int i = 0; i < 600 && vida.vidaAtual > 0; i++) Jogar("esperar 0.1");
        Assert.Equal(0, vida.vidaAtual);
    }

    protected void TocarEm(GameObject alvo)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(alvo.transform.position + Vector3.up);
        Jogar(FormattableString.Invariant($"tocar {p.x:F0} {p.y:F0}"));
    }

    /// <summary>Walks to a shop item, buys it with Buy and walks back to the middle.</summary>
    protected void Comprar(string item)
    {
        IrPara(Jogo.Achar(item).transform.position);
        Jogar("tecla Buy");
        IrPara(Vector3.zero);
    }
}
