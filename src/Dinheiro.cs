/*
 * Collecting adds pontos to the match score and moedas to the match coin balance, 10 and 5 by
 * default.
 */
using UnityEngine;

public class Dinheiro : Loot
{
    [Tooltip("Pontuacao recebida ao coletar")]
    public int pontos = 10;
    [Tooltip("Moedas recebidas ao coletar")]
    public int moedas = 5;

    public override void ColetarLoot(GameObject jogador)
    {
        Score.AtualizarScore(pontos);
        MoedaManager.AddSaldoPartida(moedas);
    }
}
