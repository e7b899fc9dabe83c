/*
 * The base for a charged special ability. Kills and bonus points fill progresso toward maximo,
 * with kills worth more as a kill streak grows. A slider eases toward each new value, and a button
 * appears once the bar is full. Pressing Ultimate while the game is not paused spends maximo
 * points and calls UsarUltimate, which subclasses extend. If there are too few points, a sound
 * plays and a message fades. Awake clones the camera's post-processing profile, so subclasses edit
 * an instance rather than the shared asset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.PostProcessing;

public abstract class Ultimate : MonoBehaviour
{
    [Header("Visual")]
    public Slider slider;
    public GameObject botao;
    public Text textoMensagem;
    public int progresso;
    public int contagemInimigos;

    /// <summary>
    /// The slider animates from progressoAnterior to progresso as t grows from 0.
    /// </summary>
    int progressoAnterior;
    float t = 0;

    protected AudioSource audioJogador;

    [Header("Audio")]
    public AudioClip clipUltimateLiberado;
    public AudioClip clipPontosInsuficiente;

    [Header("Parametros")]
    public int maximo = 1000;
    public int multiplicador = 1;
    public int multiplicadorMax = 5;

    protected PostProcessingBehaviour postBehaviour;
    protected PostProcessingProfile profile;
    protected VignetteModel.Settings vignetteAlterado;
    protected ColorGradingModel.Settings colorAlterado;

    Coroutine coroutineMensagem;

    protected virtual void Awake()
    {
        audioJogador = GetComponent<AudioSource>();
        postBehaviour = Camera.main.GetComponent<PostProcessingBehaviour>();
        // The clone replaces the camera's profile, so later edits only affect this copy.
        profile = Object.Instantiate(postBehaviour.profile);
        postBehaviour.profile = profile;
        vignetteAlterado = profile.vignette.settings;
        colorAlterado = profile.colorGrading.settings;
        // This runs from the base Awake before a subclass's own Awake body, so overrides should
        // only fill the settings fields.
        SetPostProcessingSettings();
    }

    void Start()
    {
        // Start hides the button and empties the bar whatever values were set in the inspector.
        botao.SetActive(false);
        slider.maxValue = maximo;
        slider.value = 0;
        progresso = 0;
    }

    void Update()
    {
        // Lerp clamps t at 1, so growing t past 1 just holds the target; at 4 per second the
        // easing takes 0.25 s.
        slider.value = Mathf.Lerp(progressoAnterior, progresso, t);
        t += 4f * Time.deltaTime;

        // Short-circuiting means UsarPontos, which spends points or warns, runs only on a press
        // while not paused.
        if (CrossPlatformInputManager.GetButtonDown("Ultimate") && !GameManager.jogoPausado && UsarPontos(maximo))
        {
            UsarUltimate();
        }
    }

    public virtual void UsarUltimate()
    {
        // Sends an analytics event with the selected character, round and map.
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("personagem", GameManager.personagemSelecionado);
        data.Add("round", RoundManager.Instance.roundAtual);
        data.Add("mapa", GameManager.Instance.nomeMapa);

        UnityEngine.Analytics.Analytics.CustomEvent("UltimateUtilizado", data);
    }    

    public void InimigoMorto(int pontuacao)
    {
        // No points are gained once the bar is full.
        if (progresso >= maximo)
            return;

        contagemInimigos++;

        // Every 30th kill raises the multiplier by one, up to multiplicadorMax, and the 30th kill
        // already uses the new value. Example: at kill 30 the multiplier becomes 2, so a score of
        // 10 adds 20.
        if (multiplicador < multiplicadorMax && (contagemInimigos > 0 && contagemInimigos % 30 == 0))
        {
            multiplicador++;
        }
        progressoAnterior = progresso;
        // Can overshoot maximo; for example, 990 plus 20 gives 1010, and spending 1000 leaves 10.
        progresso += pontuacao * multiplicador;
        t = 0;
        ChecarProgresso();
    }

    public void AddPontos(int pontos)
    {
        if (progresso >= maximo)
            return;

        progressoAnterior = progresso;
        progresso += pontos;
        t = 0;
        ChecarProgresso();
    }

    protected void ChecarProgresso()
    {
        if(progresso >= maximo)
        {
            // The release sound plays on every check that finds the bar full.
            botao.SetActive(true);
            audioJogador.clip = clipUltimateLiberado;
            audioJogador.Play();
        }
        else
        {
            botao.SetActive(false);
        }
    }

    /// <summary>
    /// Only the streak resets; the collected progress is kept.
    /// </summary>
    public void ResetarKillstreak()
    {
        multiplicador = 1;
        contagemInimigos = 0;
    }

    public bool UsarPontos(int pontos)
    {
        if (progresso >= pontos)
        {
            progressoAnterior = progresso;
            progresso -= pontos;
            t = 0;
            ChecarProgresso();
            return true;
        } else
        {
            audioJogador.clip = clipPontosInsuficiente;
            audioJogador.Play();
            // Stopping the previous fade lets repeated presses restart the message at full
            // opacity.
            if (coroutineMensagem != null)
                StopCoroutine(coroutineMensagem);
            coroutineMensagem = StartCoroutine(ApresentarMensagem());
            return false;
        }
    }

    /// <summary>
    /// Shows the message at full opacity for 1.2 s, then fades it out over about 0.5 s.
    /// </summary>
    IEnumerator ApresentarMensagem()
    {        

        Color cor = textoMensagem.color;
        cor.a = 1f;
        textoMensagem.color = cor;

        yield return new WaitForSeconds(1.2f);

        float t = 0;

        while(t <= 1f)
        {
            cor.a = Mathf.Lerp(1f, 0f, t);
            textoMensagem.color = cor;
            t += 2f * Time.deltaTime;
            yield return null;
        }
    }

    protected abstract void SetPostProcessingSettings();
}
