/*
 * Works out each round's difficulty from the base values set in the inspector and exposes it to
 * the spawning code. NextRound advances the counter and updates the on-screen text. It also
 * recalculates the enemy count, health, speed and spawn interval, the chance behind Cagar, and the
 * enemy weights used by randomInimigo. InimigoManager calls NextRound whenever a round is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundManager : MonoBehaviour
{
    public Text texto;
    public int roundAtual;

    [Header("Valores Base - Round Inicial")]
    [Space]
    [Header("Inimigos")]
    public int numeroInimigos = 5;
    public int vidaInimigo = 50;
    public float velocidadeInimigo = 4.5f;
    public float tempoSpawn = 1f;

    [Header("Probabilidades")]
    [Header("Cocô")]
    public float probCoco = 10f;
    public int roundCoco = 1;

    private int totalInimigos;
    private int vidaMaximaInimigo;

    private float velocidadeMaxima;
    private float probCocoAtual;
    private float tempoSpawnAtual;
    private float probTotalInimigos;
    
    [Space]
    public Inimigo[] inimigos;

    public static RoundManager Instance;
    
    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        MoedaManager.saldoPartida = 0;
        // Decremented so that NextRound below raises it back, making the first round the value set
        // in the inspector.
        roundAtual--;
        NextRound();
        InimigoManager.Instance.StartSpawn();
	}

    public int TotalInimigos { get { return totalInimigos; } }
    public int VidaInimigo { get { return vidaMaximaInimigo; } }
    public float VelocidadeInimigo { get { return velocidadeMaxima; } }
    public bool Cagar
    {
        get
        {
            // Random.Range with ints returns 1 to 99, so a chance of 10 is true on 10 of the 99
            // possible rolls.
            if (Random.Range(1, 100) <= probCocoAtual)
                return true;

            return false;
        }
    }
    public float tempoSpawnInimigo { get { return tempoSpawnAtual; } }

    public int randomInimigo
    {
        get
        {
            // The same weighted pick as the loot drop, using weights refreshed by NextRound, with
            // index 0 as the fallback.
            float prob = Random.value * probTotalInimigos;
            for (int i = 0; i < inimigos.Length; i++)
            {
                if (prob < inimigos[i].probabilidade)
                {
                    return i;
                }
                else
                {
                    prob -= inimigos[i].probabilidade;
                }
            }
            return 0;
        }
    }

    public void NextRound()
    {
        roundAtual++;
        texto.text = "" + roundAtual;

        //Calcular dificuldade decorrente ao round atual
        //1. Número de inimigos
        float numInimRaw = 0.00005f * Mathf.Pow(roundAtual, 3f) + 0.075f * Mathf.Pow(roundAtual, 2f) + 0.70f * roundAtual + numeroInimigos;
        //2. Vida Inimigo
        float vidaInimRaw = 0.00050f * Mathf.Pow(roundAtual, 3f) + 0.575f * Mathf.Pow(roundAtual, 2f) + 0.80f * roundAtual + vidaInimigo;
        //3. Velocidade Inimigo
        float velInimRaw = 0.00005f * Mathf.Pow(roundAtual, 3f) + 0.002f * Mathf.Pow(roundAtual, 2f) + 0.05f * roundAtual + velocidadeInimigo;
        //4. Tempo Spawn Inimigo
        float tempoSpawnRaw = -0.00005f * Mathf.Pow(roundAtual, 3f) - 0.0015f * Mathf.Pow(roundAtual, 2f) - 0.002f * roundAtual + tempoSpawn;

        // Example with the defaults: round 1 gives a count of 5.775, rounded to 6, and health of
        // 51.375, rounded to 51; round 10 gives a count of 19.55, so 20.
        totalInimigos = Mathf.RoundToInt(numInimRaw);
        vidaMaximaInimigo = Mathf.RoundToInt(vidaInimRaw);
        velocidadeMaxima = (velInimRaw <= 14f) ? velInimRaw : 14f;
        // Speed is capped at 14 and the spawn interval floored at 0.1; with the default tempoSpawn
        // of 1, the raw interval is -0.04 at round 20, so 0.1 is used.
        tempoSpawnAtual = (tempoSpawnRaw >= 0.1f) ? tempoSpawnRaw : 0.1f;
        // Before roundCoco, probCocoAtual keeps its earlier value, which is 0 at the start; from
        // roundCoco on it starts at probCoco, grows each round and is capped at 80.
        if (roundAtual >= roundCoco)
        {
            probCocoAtual = 0.00005f * Mathf.Pow(roundAtual - roundCoco, 3f) + 0.040f * Mathf.Pow(roundAtual - roundCoco, 2f) + 0.70f * (roundAtual - roundCoco) + probCoco;
            probCocoAtual = (probCocoAtual <= 80f) ? probCocoAtual : 80f;
        }

        // Reset before summing so the weights don't pile up across rounds.
        probTotalInimigos = 0f;
        foreach(Inimigo i in inimigos)
        {
            probTotalInimigos += i.CalcularProbabilidade(roundAtual);
        }
    }

    public override string ToString()
    {
        string text = "Round: " + roundAtual + "\n";
        text += "Total Inimigos: " + totalInimigos + "\n";
        text += "Vida Máxima: " + vidaMaximaInimigo + "\n";
        text += "Velocidade Máxima: " + velocidadeMaxima + "\n";
        text += "Tempo Spawn: " + tempoSpawnAtual + "\n";
        for (int i = 0; i < inimigos.Length; i++)
        {
            text += "Prob Inimigo " + i + " : " + inimigos[i].probabilidade + "\n";
        }
        text += "Prob Cocô: " + probCocoAtual;

        return text;
    }
}
