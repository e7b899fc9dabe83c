/*
 * Holds an enemy's health and its hit and death effects. Hits play a sound, briefly swap every
 * renderer to materialDano, and can start one damage-over-time sequence at a time. Death sets
 * estaMorto first, so later hits are ignored, then finishes either at once or after
 * delayDestruicao. The final step awards score and loot only when asked, always reports the death
 * to InimigoManager, and logs an analytics event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class VidaInimigo : MonoBehaviour
{
    private int vidaMaxima;
    public int vidaAtual;
    private bool estaMorto;

    public bool usarDelay;
    public float delayDestruicao;
    public GameObject coco;
    Animator ani;
    private AudioSource audioInimigo;
    [Header("Audio")]
    public AudioClip clipDano;
    public AudioClip clipMorte;

    private InimigoHUD inimigoHUD;
    private CapsuleCollider colisor;
    private LootManager loot;
    private Rigidbody rigidInimigo;

    [Header("Visual")]
    [Tooltip("Material apresentado quando o inimigo recebe um dano")]
    public Material materialDano;
    public SkinnedMeshRenderer skinnedMeshRender;
    public MeshRenderer[] meshRenders;
    private Material[] materiais;
    public GameObject particulasHit;
    public float altura;
    public GameObject particulasMorto;

    private bool efeitoDanoTempo;

    public int vidaMaximaMult = 1;
    public int pontuacao = 20;
    public float pitchRange = 0.1f;

    [Header("Analytics")]
    public string nome = "Pomba";

    void Awake()
    {
        ani = GetComponent<Animator>();
        audioInimigo = GetComponent<AudioSource>();
        inimigoHUD = GetComponentInChildren<InimigoHUD>();
        colisor = GetComponent<CapsuleCollider>();
        loot = GetComponent<LootManager>();

        // Armazenamento de materiais
        materiais = new Material[meshRenders.Length + 1];
        materiais[0] = skinnedMeshRender.material;
        for (int i = 0; i < meshRenders.Length; i++)
        {
            materiais[i + 1] = meshRenders[i].material;
        }
    }

    public void LevarDano(int dano)
    {
        if (estaMorto)
        {
            return;
        }
        audioInimigo.clip = clipDano;
        audioInimigo.Play();
        // Health can go below zero here, for example 30 - 50 = -20, and Morrer then sets it to 0.
        vidaAtual -= dano;
        StartCoroutine(EfeitoDano());
        if (vidaAtual <= 0)
        {
            Morrer(true);
        }
    }

    public void LevarDano(int dano, RaycastHit hit)
    {
        LevarDano(dano);
        // Particles appear on about 30% of hits, oriented along the surface normal.
        if (Random.value <= 0.30)
        {
            Instantiate(particulasHit, hit.point, Quaternion.LookRotation(hit.normal));
        }
    }

    public void LevarDanoPorTempo(int danoInicial, int danoPorIteracao, int iteracoes, float tempoTotal)
    {
        // While a sequence is running, a new call is dropped entirely, including its initial
        // damage.
        if (!efeitoDanoTempo)
        {
            efeitoDanoTempo = true;
            LevarDano(danoInicial);
            StartCoroutine(EfeitoDanoPorTempo(danoPorIteracao, iteracoes, tempoTotal));
        }
    }

    public void Morrer(bool ganharPontuacao)
    {
        vidaAtual = 0;
        // Set before any delay, so hits during MorrerComDelay and later ticks of
        // EfeitoDanoPorTempo do nothing.
        estaMorto = true;

        if (usarDelay)
        {
            StartCoroutine(MorrerComDelay(ganharPontuacao));
        }
        else
        {
            MorrerFinal(ganharPontuacao);
        }
    }

    IEnumerator MorrerComDelay(bool ganharPontuacao)
    {
        // Resets the animator speed and stops the run animation before waiting.
        ani.speed = 1;
        ani.SetBool("IsRunning", false);
        yield return new WaitForSeconds(delayDestruicao);
        MorrerFinal(ganharPontuacao);
    }

    private void MorrerFinal(bool ganharPontuacao)
    {
        colisor.isTrigger = true;
        audioInimigo.clip = clipMorte;
        // The pitch is randomized around its current value. With pitch 1 and pitchRange 0.1, it
        // falls between 0.9 and 1.1.
        audioInimigo.pitch = Random.Range(audioInimigo.pitch - pitchRange, audioInimigo.pitch + pitchRange);
        audioInimigo.Play();
        inimigoHUD.SetFalaDerrota();
        ani.speed = 1;
        ani.SetTrigger("Die");

        // Stays 0 when no score is awarded, so the analytics event reports 0 for those deaths.
        int p = 0;
        if (ganharPontuacao)
        {
            p = pontuacao;
            Score.AtualizarScore(pontuacao);
            loot.DroparItem(transform.position);
            InimigoManager.Instance.InimigoMorto(pontuacao);
        }
        else
        {
            InimigoManager.Instance.InimigoMorto(0);
        }
        if (RoundManager.Instance.Cagar)
        {
            Instantiate(coco, transform.position, Quaternion.identity);
        }

        Analytics.CustomEvent("InimigoMorto", new Dictionary<string, object>
        {
            {"nome", nome },
            {"pontuacao", p },
            {"mapa", GameManager.Instance.nomeMapa }
        });
    }

    public void EfeitosMorte()
    {
        // Spawns the death particles altura units above the enemy's pivot.
        Vector3 pos = new Vector3(transform.position.x, transform.position.y + altura, transform.position.z);
        Instantiate(particulasMorto, pos, Quaternion.identity);
    }

    public void Destruir()
    {
        Destroy(gameObject);
    }

    public void SetVidaMaxima(int nVidaMaxima)
    {
        // For example, 100 with vidaMaximaMult 2 gives 200. This also refills the current health.
        vidaMaxima = nVidaMaxima * vidaMaximaMult;
        vidaAtual = vidaMaxima;
    }

    public IEnumerator EfeitoDano()
    {
        skinnedMeshRender.material = materialDano;
        for (int i = 0; i < meshRenders.Length; i++)
        {
            meshRenders[i].material = materialDano;
        }
        yield return new WaitForSeconds(0.05f);
        // Restoring from the cache rather than from a saved copy means overlapping flashes still
        // end on the original materials.
        skinnedMeshRender.material = materiais[0];
        for (int i = 0; i < meshRenders.Length; i++)
        {
            meshRenders[i].material = materiais[i + 1];
        }
    }

    IEnumerator EfeitoDanoPorTempo(int danoPorIteracao, int iteracoes, float tempoTotal)
    {
        // For example, 5 iterations over 2 seconds gives a tick every 0.4 s, each dealing
        // danoPorIteracao.
        float intervalo = tempoTotal / iteracoes;
        while (tempoTotal > 0)
        {
            yield return new WaitForSeconds(intervalo);
            LevarDano(danoPorIteracao);
            tempoTotal -= intervalo;
        }
        efeitoDanoTempo = false;
    }
}
