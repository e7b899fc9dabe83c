/*
 * The messenger's ultimate. On use it plays a sound, changes the post-processing for a while, and
 * makes the player invulnerable. It also launches totalBombas bomb prefabs one at a time,
 * delayLancamento apart, each pushed with a random force in a random upward diagonal.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;
using System.Collections;

public class UltimateMensageiro : Ultimate
{
    [Header("Audio")]
    public AudioClip clipUltimate;

    [Header("Ultimate")]
    public GameObject bombaUltimate;
    public float forcaMinima, forcaMaxima;

    VidaJogador vidaJogador;

    public int totalBombas = 10;
    public float delayLancamento = 0.1f;
    public Vector3 offsetInstancia = new Vector3(0, 1.5f, 0.8f);

    /// <summary>
    /// Horizontal offsets picked separately for X and Z, so neither horizontal part is ever zero.
    /// </summary>
    float[] direcoes = new float[] { -1f, -0.5f, 0.5f, 1f };

    protected override void Awake()
    {
        base.Awake();
        vidaJogador = GetComponent<VidaJogador>();
    }

    public override void UsarUltimate()
    {
        base.UsarUltimate();
        audioJogador.clip = clipUltimate;
        audioJogador.Play();
        StartCoroutine(AtivarEfeitos());
        // With the defaults, launching lasts 10 × 0.1 = 1 s, invulnerability 5 s and the visual
        // effect 3 s.
        vidaJogador.FicarInvensivel((delayLancamento * totalBombas) + 4f);
        StartCoroutine(LancarBombas());
    }  

    IEnumerator AtivarEfeitos()
    {
        // Saves the current settings and enable state so they can be put back afterwards.
        VignetteModel.Settings vignetteOriginal = profile.vignette.settings;
        ColorGradingModel.Settings colorOriginal = profile.colorGrading.settings;
        bool corEnable = profile.colorGrading.enabled;

        profile.vignette.settings = vignetteAlterado;
        profile.colorGrading.enabled = true;
        profile.colorGrading.settings = colorAlterado;

        yield return new WaitForSeconds(delayLancamento * totalBombas + 2f);

        profile.vignette.settings = vignetteOriginal;
        profile.colorGrading.settings = colorOriginal;
        profile.colorGrading.enabled = corEnable;
    }    

    IEnumerator LancarBombas()
    {
        int restante = totalBombas;
        while(restante > 0)
        {
            // The spawn offset is added in world space, so it does not turn with the player.
            GameObject bomba = Instantiate(bombaUltimate, transform.position + offsetInstancia, Quaternion.identity);
            float forca = Random.Range(forcaMinima, forcaMaxima);
            // The local up vector is counted twice, so the vertical part carries weight 2 against
            // offsets of 0.5 or 1 on world X and Z. For example, (1, 2, -0.5) is then normalised.
            Vector3 diagonal = transform.up + transform.up + new Vector3(direcoes[Random.Range(0, direcoes.Length)], 0, direcoes[Random.Range(0, direcoes.Length)]);
            // The force is drawn between forcaMinima and forcaMaxima for each bomb.
            bomba.GetComponent<Rigidbody>().AddForce(diagonal.normalized * forca);
            restante--;
            // The first bomb leaves immediately; each later one waits delayLancamento.
            yield return new WaitForSeconds(delayLancamento);
        }
    }

    /// <summary>
    /// Fills the altered settings used during the ultimate: a stronger vignette, no tonemapping,
    /// lower exposure, a changed green channel mix and small log color wheel shifts.
    /// </summary>
    protected override void SetPostProcessingSettings()
    {
        vignetteAlterado.intensity = 0.5f;
        vignetteAlterado.smoothness = 0.3f;

        colorAlterado.tonemapping.tonemapper = ColorGradingModel.Tonemapper.None;
        colorAlterado.basic.postExposure = -0.4f;
        colorAlterado.channelMixer.green = new Vector3(-0.04f, 1.75f, 0.25f);
        colorAlterado.colorWheels.log.slope = new Color(0.99f, 1.01f, 0.99f, 0.0f);
        colorAlterado.colorWheels.log.power = new Color(0.99f, 1f, 1.01f, 0.0f);
        colorAlterado.colorWheels.log.offset = new Color(0.01f, 0.0f, -0.01f, 0.0f);
    }
}
