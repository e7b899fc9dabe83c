/*
 * Sells a weapon during a match. Buying hands the armamento prefab to the player's Inventario and
 * logs the purchase. The price is rescaled whenever GameManager raises OnReajustePreco.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class Armamento : ItemPartida
{
    public GameObject armamento;

    private Inventario inventarioJogador;

    protected override void Awake()
    {
        // base.Awake must run first because it assigns jogador.
        base.Awake();
        inventarioJogador = jogador.GetComponentInChildren<Inventario>();
    }

    protected override void Start()
    {
        base.Start();
        // Subscribed here and removed in OnDestroy, so a destroyed item stops receiving price
        // changes.
        GameManager.OnReajustePreco += ReajustarPreco;
    }

    public override void Comprar()
    {
        inventarioJogador.SetNovaArma(armamento);
        Analytics.CustomEvent("ArmamentoComprado", new Dictionary<string, object>()
        {
            {"nome", nomes[1] },
            {"round", RoundManager.Instance.roundAtual },
            {"mapa", GameManager.Instance.nomeMapa }
        });
    }

    private void ReajustarPreco(float reajuste)
    {
        // The cast truncates. 333 × 1.5 = 499.5 becomes 499.
        preco = (int)(preco * reajuste);
        AtualizarPrecoUI();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameManager.OnReajustePreco -= ReajustarPreco;
    }
}
