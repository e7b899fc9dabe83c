/*
 * Keeps the player's coin balance and the current match's coins in static fields. Every change to
 * the player balance is saved through SaveManager straight away, while match coins stay in memory
 * only.
 */
using UnityEngine;

public class MoedaManager : MonoBehaviour
{
    public static string KEY_MOEDAS = "moedas";
    
    public static int saldoJogador;
    public static int saldoPartida;

    private void Awake()
    {
    }

    void Start()
    {
        saldoJogador = SaveManager.Instance.moedas;

        if (Application.isEditor)
        {
            // In the editor, the saved balance is replaced with 999999.
            saldoJogador = 999999;
        }

        saldoPartida = 0;
    }

    public static void AddSaldoJogador(int moedas)
    {
        saldoJogador += moedas;
        SaveManager.Instance.SalvarMoedas(saldoJogador, false);
    }

    public static bool GastarSaldoJogador(int moedas)
    {
        // A spend larger than the balance is refused and changes nothing.
        if (moedas > saldoJogador)
        {
            return false;
        }
        else
        {
            saldoJogador -= moedas;
            SaveManager.Instance.SalvarMoedas(saldoJogador, false);
            return true;
        }
    }

    public static void AddSaldoPartida(int moedas)
    {
        saldoPartida += moedas;
    }
}
