/*
 * Spawns each round's enemies as a chain of delayed Spawnar calls, with at most 24 alive at once,
 * and tracks which Transform enemies should chase. RoundManager supplies the enemy count, health,
 * speed, interval and type. InimigoMorto drives the chain: it resumes spawning after the cap, or
 * starts the next round once every enemy has been spawned and killed.
 */
using System.Collections.Generic;
using UnityEngine;

public class InimigoManager : MonoBehaviour
{
    public GameObject[] inimigos;
    public Transform regiaoInicial;

    private Transform[] pontosSpawn;
    private List<Transform> listaSpawn;
    private int inimigosSpawnados;
    private int inimigosAtual;
    private bool esperandoMorrer;

    private Transform jogador;
    private List<Transform> filaPerseguindo;
    public Transform perseguindo;
    private Ultimate ultimateJogador;

    public static InimigoManager Instance;

    public float tempoSpawnRound = 3f;
    private int maximoSimultaneo = 24;

    private void Awake()
    {
        Instance = this;

        inimigosAtual = 0;
        inimigosSpawnados = 0;

        listaSpawn = new List<Transform>();
        if (regiaoInicial != null)
        {
            // Child 0 of regiaoInicial is skipped; only the children after it become spawn points.
            pontosSpawn = new Transform[regiaoInicial.childCount - 1];

            for (int i = 0; i < pontosSpawn.Length; i++)
            {
                pontosSpawn[i] = regiaoInicial.GetChild(i + 1);
            }
            AddSpawns(pontosSpawn);
        }

        ultimateJogador = GameObject.FindGameObjectWithTag("Player").GetComponent<Ultimate>();
        jogador = ultimateJogador.transform;
        perseguindo = jogador;
        filaPerseguindo = new List<Transform>();
    }

    public void StartSpawn()
    {
        inimigosSpawnados = 0;
        Invoke("Spawnar", tempoSpawnRound);
    }

    public void Spawnar()
    {
        // The chain stops while the player is dead or once the round's quota is spawned;
        // ComunicarJogadorRevivido and InimigoMorto are what restart it.
        if(!GameManager.jogadorMorto && inimigosSpawnados < RoundManager.Instance.TotalInimigos)
        {
            // Random.Range with ints excludes its upper bound, so the index stays inside the list.
            Transform pontoSpawn = listaSpawn[Random.Range(0, listaSpawn.Count)];

            GameObject inimigoSpawn = inimigos[RoundManager.Instance.randomInimigo];
            GameObject inimigo = Instantiate(inimigoSpawn, pontoSpawn.position, pontoSpawn.rotation);
            inimigo.GetComponent<VidaInimigo>().SetVidaMaxima(RoundManager.Instance.VidaInimigo);
            inimigo.GetComponent<MovimentoInimigo>().SetVelocidade(RoundManager.Instance.VelocidadeInimigo);

            inimigosAtual++;
            inimigosSpawnados++;

            // Example: in a round of 30 enemies, the chain pauses when 24 are alive, and the next
            // death resumes it.
            if (inimigosAtual == maximoSimultaneo)
            {
                esperandoMorrer = true;
            }
            else
            {

                Invoke("Spawnar", RoundManager.Instance.tempoSpawnInimigo);
            }
        }
    }

    public void InimigoMorto(int pontuacao)
    {
        inimigosAtual--;

        ultimateJogador.InimigoMorto(pontuacao);

        // A round ends only when the whole quota has been spawned and none of it is left alive.
        if (inimigosAtual == 0 && inimigosSpawnados == RoundManager.Instance.TotalInimigos)
        {
            RoundManager.Instance.NextRound();
            StartSpawn();
        }
        else if (esperandoMorrer)
        {
            esperandoMorrer = false;
            Invoke("Spawnar", RoundManager.Instance.tempoSpawnInimigo);
        }
    }

    public void AddSpawns(Transform[] novosPontos)
    {
        foreach(Transform t in novosPontos)
        {
            // Duplicates are skipped so that no point is weighted twice in the random pick.
            if(!listaSpawn.Contains(t))
            {
                listaSpawn.Add(t);
            }
        }
    }

    public void SetPerseguindo(Transform perseguindo)
    {
        // Passing null drops the oldest entry and chases the newest one left, or the player if
        // none are left. Example: adding A and then B chases B; a null removes A and B is still
        // chased; a second null removes B and the player is chased again.
        if(perseguindo == null)
        {
            filaPerseguindo.RemoveAt(0);
            this.perseguindo = filaPerseguindo.Count > 0 ? filaPerseguindo[filaPerseguindo.Count - 1] : jogador;
        }
        else
        {
            filaPerseguindo.Add(perseguindo);
            this.perseguindo = perseguindo;
        }
    }
}
