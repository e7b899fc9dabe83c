/*
 * Adds a saved locked or unlocked state to a coin-priced item. On the first OnEnable, the state is
 * loaded from SaveManager unless it was already set true on the object, in which case that true is
 * written to the save. Start then writes the state back, toggles the price display, and calls the
 * subclass's DesbloquearVisual. A purchase sets the flag, saves it, and logs the item, its price
 * and the balance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public abstract class ItemDesbloqueavel : Item
{
    [Tooltip("Key usada no SaveManager")]
    public string NOME_KEY;
    public bool desbloqueado;
    public Material matBloqueado;

    protected override void Start()
    {
        base.Start();
        Desbloquear();
    }

    /// <summary>
    /// Runs only after Item.TentarComprar has spent the price, so the saldoJogador logged below is
    /// the balance after the purchase.
    /// </summary>
    protected override void Comprar()
    {
        desbloqueado = true;
        Desbloquear();
        Analytics.CustomEvent("ItemDesbloqueado", new Dictionary<string, object>()
        {
            {"nome", nomes[1] },
            {"preco", preco },
            {"saldoJogador", MoedaManager.saldoJogador }
        });
    }

    private void Desbloquear()
    {
        if (desbloqueado)
        {
            SaveManager.Instance.SalvarDesbloqueavel(NOME_KEY, true, true);
            precoDisplay.SetActive(false);
            DesbloquearVisual();
        }
        else
        {
            SaveManager.Instance.SalvarDesbloqueavel(NOME_KEY, false, true);
            precoDisplay.SetActive(true);
            DesbloquearVisual();
        }
    }

    protected abstract void DesbloquearVisual();

    public override void RefreshUI()
    {
        // The price is hidden once the item is unlocked, before the base class writes the price
        // and its color.
        precoDisplay.SetActive(!desbloqueado);
        base.RefreshUI();
    }

    /// <summary>
    /// Keeps the load from the save to the first activation. Later re-enables keep the state held
    /// in memory.
    /// </summary>
    private bool primeiroOnEnable = true;
    protected override void OnEnable()
    {
        base.OnEnable();
        if (primeiroOnEnable)
        {
            if (desbloqueado)
            {
                SaveManager.Instance.SalvarDesbloqueavel(NOME_KEY, true, false);
            }
            else
            {
                desbloqueado = SaveManager.Instance.GetDesbloqueavel(NOME_KEY);
            }
            primeiroOnEnable = false;
        }
    }
}
