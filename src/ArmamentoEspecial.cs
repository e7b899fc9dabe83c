/*
 * Sells a special weapon during a match through Inventario.SetNovoEspecial and logs the purchase.
 * The price follows GameManager's OnReajustePreco events, which are subscribed in Start and
 * removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class ArmamentoEspecial : ItemPartida
{
    public GameObject armamentoEspecial;

    private Inventario inventarioJogador;

    protected override void Awake()
    {
        // Runs first because ItemPartida.Awake sets jogador.
        base.Awake();
        inventarioJogador = jogador.GetComponentInChildren<Inventario>();
    }

    protected override void Start()
    {
        base.Start();
        GameManager.OnReajustePreco += ReajustarPreco;
    }

    public override void Comprar()
    {
        inventarioJogador.SetNovoEspecial(armamentoEspecial);
        Analytics.CustomEvent("ArmamentoEspecialComprado", new Dictionary<string, object>()
        {
            {"nome", nomes[1] },
            {"round", RoundManager.Instance.roundAtual },
            {"mapa", GameManager.Instance.nomeMapa }
        });
    }

    private void ReajustarPreco(float reajuste)
    {
        // Truncates toward zero. For example, 200 × 1.25 gives 250 and 333 × 1.5 gives 499.
        preco = (int)(preco * reajuste);
        AtualizarPrecoUI();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameManager.OnReajustePreco -= ReajustarPreco;
    }
}
