/*
 * Holds the score in static fields so any code can add or spend points, while the single
 * instance's Text animates from the previous total to the new one. AtualizarScore applies the
 * multiplier and restarts the animation, and Update interpolates and floors the number shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    public static int pontos;
    public static int pontosAcumulados;
    private static int multiplicador = 1;
    private static Text texto;
    private static float t;
    private static int pontuacaoAnterior;
    private float marcacao;

    void Awake()
    {
        texto = GetComponent<Text>();
        pontos = 0;
        pontosAcumulados = 0;
        multiplicador = 1;
        pontuacaoAnterior = pontos;
        AtualizarScore(0);
    }

    void Update()
    {
        // t rises by 3 per second, so the count reaches the new total after about a third of a
        // second; Lerp clamps any t above 1.
        marcacao = Mathf.Floor(Mathf.Lerp(pontuacaoAnterior, pontos, t));
        texto.text = "" + marcacao;
        t += 3 * Time.deltaTime; // 3 = velocidade da animacao
    }

    public static void AtualizarScore(int pontuacaoAdicional)
    {
        pontuacaoAnterior = pontos;
        // Adding 10 with multiplicador 2 raises pontos by 20 and restarts the count from the old
        // total.
        pontos += pontuacaoAdicional * multiplicador;
        pontosAcumulados += pontuacaoAdicional * multiplicador;
        t = 0;
    }

    public void AddScore(int nPontos)
    {
        pontos += nPontos;
        pontosAcumulados += nPontos;
        texto.text = "Pontos: " + pontos;
    }

    public static bool Gastar(int preco)
    {
        if (preco <= pontos)
        {
            pontos -= preco;
            // pontos is already reduced here, so the previous and current values match and the
            // display jumps straight to the new total.
            AtualizarScore(0);
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void SetMultiplicador(int fator, bool multiplicar)
    {
        // Multiplying and then dividing by the same factor restores the value: 1 × 2 ÷ 2 gives 1.
        if (multiplicar)
            multiplicador *= fator;
        else
            multiplicador /= fator;
    }
}
