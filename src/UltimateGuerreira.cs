/*
 * The warrior's ultimate. On use it makes the player invulnerable for duracao and plays a sound.
 * For duracao seconds it adds danoBonus and tempoAtaqueBonus to each weapon and swaps in altered
 * vignette and color grading. Afterwards it applies the negated amounts to the same weapons and
 * restores the saved post-processing state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;
using System.Collections;

public class UltimateGuerreira : Ultimate
{
    [Header("Audio")]
    public AudioClip clipUltimate;

    [Header("Ultimate")]
    public float duracao = 5f;
    public int danoBonus = 100;
    public float tempoAtaqueBonus = 1f;

    VidaJogador vidaJogador;
    Arma[] armas;
    Inventario inventario;

    protected override void Awake()
    {
        base.Awake();
        vidaJogador = GetComponent<VidaJogador>();
        inventario = GetComponent<Inventario>();
    }

    public override void UsarUltimate()
    {
        base.UsarUltimate();
        vidaJogador.FicarInvensivel(duracao);       
        // The weapon array is captured here, and the coroutine's end adjusts these same weapons.
        armas = inventario.GetArmasInventario();
        audioJogador.clip = clipUltimate;
        audioJogador.Play();
        StartCoroutine(AtivarUltimate());
    }

    IEnumerator AtivarUltimate()
    {
        // Saves the current settings and color grading enable state so they can be put back after
        // the effect.
        VignetteModel.Settings vignetteOriginal = profile.vignette.settings;
        ColorGradingModel.Settings colorOriginal = profile.colorGrading.settings;
        bool corEnable = profile.colorGrading.enabled;

        profile.vignette.settings = vignetteAlterado;
        profile.colorGrading.enabled = true;
        profile.colorGrading.settings = colorAlterado;

        AjustarArmas(danoBonus, tempoAtaqueBonus);

        // Refreshes the inventory details so the shown stats include the bonus.
        inventario.RefreshDetalhesDisplay();

        yield return new WaitForSeconds(duracao);

        // Applies the negated amounts to the same weapons the bonus was given to.
        AjustarArmas(-danoBonus, -tempoAtaqueBonus);

        // Refreshes the display again so the shown stats drop the bonus.
        inventario.RefreshDetalhesDisplay();

        profile.vignette.settings = vignetteOriginal;
        profile.colorGrading.settings = colorOriginal;
        profile.colorGrading.enabled = corEnable;
    }

    private void AjustarArmas(int dano, float tempoAtaque)
    {
        for (int i = 0; i < armas.Length; i++)
        {
            // Empty inventory slots are skipped.
            if(armas[i] != null)
            {
                armas[i].AjustarDano(dano);
                armas[i].AjustarTempoAtaque(tempoAtaque);
            }
        }
    }

    /// <summary>
    /// Fills the altered settings used during the ultimate: a stronger vignette, no tonemapping,
    /// lower exposure and a tinted log color wheel.
    /// </summary>
    protected override void SetPostProcessingSettings()
    {
        vignetteAlterado.intensity = 0.5f;
        vignetteAlterado.smoothness = 0.3f;

        colorAlterado.tonemapping.tonemapper = ColorGradingModel.Tonemapper.None;
        colorAlterado.basic.postExposure = -0.4f;
        colorAlterado.colorWheels.log.slope = new Color(1f, 0.682f, 0.916f, 0.0f);
        colorAlterado.colorWheels.log.power = new Color(1f, 0.484f, 0.782f, 0.0f);
        colorAlterado.colorWheels.log.offset = new Color(1f, 0.728f, 0.878f, 0.0f);
    }
}
