/*
 * Sells one of several player upgrades during a match, chosen per instance through the upgrade
 * field. On purchase the matching player component is adjusted, and an analytics event records the
 * fixed-index name, the round and the map. The player components are found in Awake from the
 * jogador that the base class sets. Prices follow GameManager's readjustment event while the
 * object exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class BarracaFeira : ItemPartida
{
    public enum PowerUp
    {
        DanoArma,
        VelocidadeJogador,
        TempoDisparo,
        Municao,
        VidaMaxima
    }

    public PowerUp upgrade;

    private Inventario inventarioJogador;
    private MovimentoJogador movimentoJogador;
    private VidaJogador vidaJogador;

    protected override void Awake()
    {
        base.Awake();
        inventarioJogador = jogador.GetComponentInChildren<Inventario>();
        movimentoJogador = jogador.GetComponentInChildren<MovimentoJogador>();
        // Health is taken from the player root object, while the other two components are searched
        // for among its children.
        vidaJogador = jogador.GetComponent<VidaJogador>();
    }

    protected override void Start()
    {
        base.Start();
        GameManager.OnReajustePreco += ReajustarPreco;
    }

    public override void Comprar()
    {
        switch (upgrade)
        {
            case PowerUp.DanoArma:
                // Every case acts on the player's current weapon or stats at the moment of
                // purchase.
                inventarioJogador.AjustarDanoArmaAtual(20);
                break;
            case PowerUp.VelocidadeJogador:
                movimentoJogador.PowerUp(1f);
                break;
            case PowerUp.TempoDisparo:
                // The step depends on the selected character: index 0 changes the attack time by
                // -0.025, and every other index changes it by +0.2.
                if (GameManager.personagemSelecionado == 0)
                {
                    inventarioJogador.AjustarTempoAtaqueArmaAtual(-0.025f);
                }
                else
                {
                    inventarioJogador.AjustarTempoAtaqueArmaAtual(0.2f);
                }
                break;
            case PowerUp.Municao:
                inventarioJogador.UpgradeMunicaoArmaAtual();
                break;
            case PowerUp.VidaMaxima:
                vidaJogador.AumentarVida(50);
                break;
            default:
                Debug.Log("Seleção inválida");
                break;
        }

        Analytics.CustomEvent("UpgradeComprado", new Dictionary<string, object>()
        {
            {"nome", nomes[1] },
            {"round", RoundManager.Instance.roundAtual },
            {"mapa", GameManager.Instance.nomeMapa }
        });
    }

    private void ReajustarPreco(float reajuste)
    {
        // Scales the price and truncates it, then refreshes the price label.
        preco = (int)(preco * reajuste);
        AtualizarPrecoUI();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameManager.OnReajustePreco -= ReajustarPreco;
    }
}
