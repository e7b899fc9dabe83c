using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PartidaTests : PartidaEmJogo
{
    void Selecionar(params int[] ids)
    {
        RunaDatabase db = GameObject.FindGameObjectWithTag("RunaManager").GetComponent<RunaDatabase>();
        SaveManager.Instance.SalvarRunasSelecionadas(ids.Select(db.FindById).ToList(), true);
        Reabrir();
    }

    GameObject Esperar(System.Func<GameObject, bool> condicao, float segundos = 15)
    {
        for (int i = 0; i < segundos * 10; i++)
        {
            GameObject achado = Inimigos.FirstOrDefault(condicao);
            if (achado != null) return achado;
            Jogar("esperar 0.1");
        }
        return null;
    }

    [Fact]
    public void PartidaComecaComAjudaRunasEPrimeiroRound()
    {
        Selecionar(0, 1, 8);
        Jogar("clicar Jogar", "clicar ConfirmarMapa", "clicar JogarPersonagem", "esperar 1.2");
        Assert.Equal("Mensageiro", Jogador.name);
        Assert.Equal("ControlesTITULO: Controls Guide", Linha("ControlesTITULO"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(110, Jogador.GetComponent<VidaJogador>().vidaMaxima);
        Assert.Equal(7, Jogador.GetComponent<MovimentoJogador>().velocidade);
        Assert.Equal("[SlotArma2] <MolduraAtiva> <Crossbow>", Linha("SlotArma2"));
        Assert.Equal(new[] { 0, -1, 8 }, SaveManager.Instance.runasSelecionadas.Select(r => r.ID));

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
        EntrarNaPartida();
        IrPara(new Vector3(7, 0, 5));
        Assert.True((Jogador.transform.position - new Vector3(7, 0, 5)).magnitude < 0.5f);
        Assert.Equal("TeclaComprar: [E]", Linha("TeclaComprar"));
        Mirar(Jogador.transform.position + new Vector3(-5, 0, 0));
        Assert.True(Jogador.transform.forward.x < -0.9f);

        Jogar("tecla \"Joystick A\"");
        Assert.Equal("BotaoComprar: (X)", Linha("BotaoComprar"));
        Assert.Null(Linha("TeclaComprar"));
        Jogar("eixo RightJoystickY -1", "eixo LeftJoystickX 1", "esperar 0.5", "eixo LeftJoystickX 0");
        Assert.True(Jogador.transform.forward.z < -0.9f);
        Assert.True(Jogador.transform.position.x > 9);

        ControleManager controle = ControleManager.Instance;
        Jogar("clicar Layout2");
        Assert.True(controle.botaoAtaque.activeSelf && controle.miraMovimentoScript.enabled && !controle.miraAtaqueJoystick.activeSelf);
        Jogar("clicar MirarAtirar", "esperar 1", "clicar PararDeAtirar");
        Assert.Equal("TextoMunicao: 11 / 150", Linha("TextoMunicao"));
    }

    [Fact]
    public void ArmasAtiramRecarregamETrocam()
    {
        EntrarNaPartida();
        GameObject alvo = Esperar(i => i.transform.position.magnitude < 14);
        Mirar(alvo.transform.position + Vector3.up);
        Jogar("tecla Fire1");
        Assert.Equal(31, alvo.GetComponent<VidaInimigo>().vidaAtual);
        Assert.Equal("TextoMunicao: 14 / 150", Linha("TextoMunicao"));
        Assert.Equal("DanoArma: 20", Linha("DanoArma"));

        Abater(5);
        int[] municao = Linha("TextoMunicao").Split(':', '/').Skip(1).Select(int.Parse).ToArray();
        for (int i = 0; i < municao[0]; i++) Jogar("esperar 0.3", "tecla Fire1");
        Assert.Equal("TextoMunicao: 0 / " + municao[1], Linha("TextoMunicao"));
        Jogar("esperar 0.3", "tecla Fire1");
        Assert.Equal("TextoMunicao: 14 / " + (municao[1] - 15), Linha("TextoMunicao"));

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
    }

    [Fact]
    public void PomboPersegueMordeECongelaPorUmTempo()
    {
        SaveManager.Instance.SalvarDesbloqueavel("Guerreira", true, false);
        Selecionar(9);
        EntrarNaPartida("clicar PersonagemProximo");
        Assert.Equal("NomeArma: Ice Sword", Linha("NomeArma"));

        GameObject pombo = Esperar(i => true);
        Vector3 antes = pombo.transform.position;
        Jogar("esperar 1");
        float velocidade = RoundManager.Instance.VelocidadeInimigo;
        Assert.Equal(velocidade, (pombo.transform.position - antes).magnitude, 1);
        Assert.True((pombo.transform.position - Jogador.transform.position).magnitude < (antes - Jogador.transform.position).magnitude);

        Esperar(i => i == pombo && (i.transform.position - Jogador.transform.position).magnitude < 1.5f);
        Jogar("esperar 0.6");
        Assert.True(Jogador.GetComponent<VidaJogador>().vidaAtual <= 95);

        Mirar(pombo.transform.position);
        Jogar("tecla Fire1", "esperar 0.5", "tecla Fire1", "esperar 0.5");
        Assert.Equal(0, pombo.GetComponent<VidaInimigo>().vidaAtual);
        Jogar("esperar 0.2");
        Assert.False(pombo.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled);

        GameObject outro = Esperar(i => (i.transform.position - Jogador.transform.position).magnitude is > 5 and < 6);
        Mirar(outro.transform.position);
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
        EntrarNaPartida();
        RunaManager runas = GameObject.FindGameObjectWithTag("RunaManager").GetComponent<RunaManager>();
        List<string> coletados = new List<string>();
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
}
