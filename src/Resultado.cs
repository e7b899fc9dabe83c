/*
 * Shows the end-of-match screen. ApresentarResultado credits the match coins plus a score bonus,
 * saves the rune inventory, sends an analytics event and starts a coroutine that counts each value
 * up, then adds the collected rune icons one by one. Pressing Fire1 before that ends stops the
 * coroutine, and SetValores writes the final values and any missing icons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class Resultado : MonoBehaviour
{
    [Tooltip("Texto onde os pontos serao apresentados")] public Text txtPontos;
    [Tooltip("Texto onde os rounds serao apresentados")] public Text txtRounds;
    public Text txtMoedas, txtBonus, txtMoedasTotal;
    public GameObject panelRunas, runaResultado;

    /// <summary>
    /// Set to false when the screen opens and to true once every value and icon is shown, by either
    /// path.
    /// </summary>
    private bool valoresAtualizados;
    private RunaManager runaManager;

    private float pontosBase;
    private int roundBase;
    private int moedasBase;
    private int bonusBase;
    private int moedasTotalBase;

    private Coroutine coroutine;

    private List<Runa> runasColetadas;
    private int bonus;

    public AudioSource musicaMapa;

    /// <summary>
    /// Progress of whichever count-up loop is running.
    /// </summary>
    private float t;

    void Awake()
    {
        runaManager = GameObject.FindGameObjectWithTag("RunaManager").GetComponent<RunaManager>();
    }

    public void ApresentarResultado()
    {
        musicaMapa.mute = true;

        pontosBase = 0;
        roundBase = 1;
        moedasBase = 0;
        bonusBase = 0;
        // Read before AddSaldoJogador so the total counter starts from the balance the player had
        // before this match.
        moedasTotalBase = MoedaManager.saldoJogador;

        runasColetadas = runaManager.GetRunasColetadas();

        // Scores of 5000 or more earn 2% as bonus coins, rounded; 5000 gives 100 and 7300 gives
        // 146, while 4999 gives nothing.
        if (Score.pontosAcumulados >= 5000)
            bonus = Mathf.RoundToInt(Score.pontosAcumulados * .02f);
        else
            bonus = 0;

        MoedaManager.AddSaldoJogador(MoedaManager.saldoPartida + bonus);
        runaManager.SalvarInventario();

        txtPontos.text = "" + pontosBase;
        txtRounds.text = "" + roundBase;
        txtMoedas.text = "" + moedasBase;
        txtMoedasTotal.text = "" + moedasTotalBase;

        valoresAtualizados = false;

        coroutine = StartCoroutine(AtualizarValores());

        // analytics
        var opcoes = new Dictionary<string, object>{
            {"pontos", Score.pontosAcumulados},
            {"moedas", MoedaManager.saldoPartida},
            {"bonus", bonus},
            {"moedasTotal", MoedaManager.saldoPartida + bonus},
            {"saldoJogador", MoedaManager.saldoJogador},
            {"roundFinal", RoundManager.Instance.roundAtual},
            {"runasColetadas", runasColetadas.Count},
            {"personagem", GameManager.personagemSelecionado},
            {"mapa", GameManager.Instance.nomeMapa},
            {"duracaoPartida", Time.time - GameManager.Instance.tempoIniciado}
        };

        Analytics.CustomEvent("PartidaFinalizada", opcoes);
    }

    IEnumerator AtualizarValores()
    {
        if (Score.pontosAcumulados > 0)
        {
            t = 0;
            // t rises by 2 times deltaTime per frame, so each count-up takes about half a second;
            // the loop exits once t passes 1, before the final value is drawn, so the exact total
            // is written after it.
            while (t <= 1)
            {
                txtPontos.text = "" + (int)Mathf.Lerp(pontosBase, Score.pontosAcumulados, t);
                t += 2 * Time.deltaTime;
                yield return null;
            }
            txtPontos.text = "" + Score.pontosAcumulados;
        }

        // A counter whose value equals its base skips the animation, so round 1 and zero scores,
        // coins or bonus keep their starting text.
        if (RoundManager.Instance.roundAtual > 1)
        {
            t = 0;
            while (t <= 1)
            {
                txtRounds.text = "" + (int)Mathf.Lerp(roundBase, RoundManager.Instance.roundAtual, t);
                t += 2 * Time.deltaTime;
                yield return null;
            }
            txtRounds.text = "" + RoundManager.Instance.roundAtual;
        }

        if (MoedaManager.saldoPartida > 0)
        {
            t = 0;
            while (t <= 1)
            {
                txtMoedas.text = "" + (int)Mathf.Lerp(moedasBase, MoedaManager.saldoPartida, t);
                t += 2 * Time.deltaTime;
                yield return null;
            }
            txtMoedas.text = "" + MoedaManager.saldoPartida;
        }

        if (bonus > 0)
        {
            t = 0;
            while (t <= 1)
            {
                txtBonus.text = "" + (int)Mathf.Lerp(bonusBase, bonus, t);
                t += 2 * Time.deltaTime;
                yield return null;
            }
            txtBonus.text = "" + bonus;
        }

        if (MoedaManager.saldoPartida > 0 || bonus > 0)
        {
            t = 0;
            while (t <= 1)
            {
                // Counts from the balance read before AddSaldoJogador to saldoJogador as it stands
                // afterwards.
                txtMoedasTotal.text = "" + (int)Mathf.Lerp(moedasTotalBase, MoedaManager.saldoJogador, t);
                t += 2 * Time.deltaTime;
                yield return null;
            }
            txtMoedasTotal.text = "" + MoedaManager.saldoJogador;
        }

        for (int i = 0; i < runasColetadas.Count; i++)
        {
            GameObject r = Instantiate(runaResultado, Vector3.zero, Quaternion.identity, panelRunas.transform);
            runasColetadas[i].InstanciaSprite();
            r.GetComponent<Image>().sprite = runasColetadas[i].Sprite;
            // Icons appear 0.2 seconds apart.
            yield return new WaitForSeconds(.2f);
        }

        valoresAtualizados = true;
    }

    void Update()
    {
        // Only a Fire1 press while the animation is unfinished skips it; later presses do nothing.
        if (Input.GetButtonDown("Fire1") && !valoresAtualizados)
        {
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }

            SetValores();
        }
    }

    private void SetValores()
    {
        valoresAtualizados = true;
        txtPontos.text = "" + Score.pontosAcumulados;
        txtRounds.text = "" + RoundManager.Instance.roundAtual;
        txtMoedas.text = "" + MoedaManager.saldoPartida;
        txtBonus.text = "" + bonus;
        txtMoedasTotal.text = "" + MoedaManager.saldoJogador;

        ListarRunas();
    }

    /// <summary>
    /// Adds icons from the panel's current child count onward; if 2 of 5 were shown, runes 2 to 4
    /// are added, so none appears twice.
    /// </summary>
    private void ListarRunas()
    {
        // As runas que a corrotina ja mostrou estao no painel
        for (int i = panelRunas.transform.childCount; i < runasColetadas.Count; i++)
        {
            GameObject r = Instantiate(runaResultado, Vector3.zero, Quaternion.identity, panelRunas.transform);
            runasColetadas[i].InstanciaSprite();
            r.GetComponent<Image>().sprite = runasColetadas[i].Sprite;
        }
    }
}
