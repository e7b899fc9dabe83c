/*
 * Holds audio, screen shake and language settings in a singleton. Awake loads them from
 * PlayerPrefs, with defaults where a key is missing, and Start pushes them to the listener, the
 * mixer snapshots and the UI controls. The Update* handlers change single values live from UI
 * events. Only UpdateOpcoes(true) writes the values back, and it also forwards a language change
 * to Idioma.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using TMPro;

public class Opcoes : MonoBehaviour {
    /// <summary>
    /// PlayerPrefs keys; renaming one loses the value already stored under the old name.
    /// </summary>
    private string KEY_VOLUME = "opcaoVolume";
    private string KEY_MUSICA = "opcaoMusica";
    private string KEY_EFEITOS = "opcaoEfeitos";
    private string KEY_SCREEN_SHAKE = "opcaoScreenShake";
    private string KEY_IDIOMA = "opcoesIdioma";

    [Header("Volume")]
    public Slider volumeSlider;
    [Header("Musica")]
    public Toggle toggleMusica;
    public AudioMixerSnapshot musicaOnSnapshot;
    public AudioMixerSnapshot musicaOffSnapshot;
    [Header("Efeitos")]
    public Toggle toggleEfeitos;
    public AudioMixerSnapshot efeitosOnSnapshot;
    public AudioMixerSnapshot efeitosOffSnapshot;
    [Header("Screen Shake")]
    public Toggle toggleScreenShake;
    [Header("Idioma")]
    public Button[] botoesIdiomas;
    /// <summary>
    /// 0 selects English and 1 Portuguese in Idioma; the value also indexes botoesIdiomas.
    /// </summary>
    public int idioma;
    /// <summary>
    /// Last language sent to Idioma, so that UpdateOpcoes raises a change only when idioma differs
    /// from it.
    /// </summary>
    private int idiomaAntigo;

    private float volume = 1;
    /// <summary>
    /// Stored as 1 or 0 because PlayerPrefs has no bool; any value other than 1 counts as off.
    /// </summary>
    private int musicaOn = 1;
    private int efeitosOn = 1;    
    public int screenShake = 1;

    public static Opcoes Instance;

    private float transicaoSnapshots = 0.1f;

    private void Awake() {
        // The most recently woken Opcoes becomes Instance; Idioma, Dialogo and MenuOpcoes read it.
        Instance = this;
        volume = PlayerPrefs.HasKey(KEY_VOLUME) ? PlayerPrefs.GetFloat(KEY_VOLUME) : 1;
        musicaOn = PlayerPrefs.HasKey(KEY_MUSICA) ? PlayerPrefs.GetInt(KEY_MUSICA) : 1;
        efeitosOn = PlayerPrefs.HasKey(KEY_EFEITOS) ? PlayerPrefs.GetInt(KEY_EFEITOS) : 1;
        screenShake = PlayerPrefs.HasKey(KEY_SCREEN_SHAKE) ? PlayerPrefs.GetInt(KEY_SCREEN_SHAKE) : 1;
        // With no stored language the value is 0, which Idioma maps to English.
        idioma = PlayerPrefs.HasKey(KEY_IDIOMA) ? PlayerPrefs.GetInt(KEY_IDIOMA) : 0;
        idiomaAntigo = idioma;
    }

    private void Start() {
        UpdateOpcoes(false);
    }

    /// <summary>
    /// Applies every setting to the audio and the UI; with salvar false, as from Start, nothing is
    /// written, and with salvar true all five values are saved.
    /// </summary>
    public void UpdateOpcoes(bool salvar) {
        AudioListener.volume = volume;
        volumeSlider.value = volume;

        if (musicaOn == 1) {
            musicaOnSnapshot.TransitionTo(transicaoSnapshots);
            toggleMusica.isOn = true;
        } else {
            musicaOffSnapshot.TransitionTo(transicaoSnapshots);
            toggleMusica.isOn = false;
        }

        if (efeitosOn == 1) {
            efeitosOnSnapshot.TransitionTo(transicaoSnapshots);
            toggleEfeitos.isOn = true;
        }else {
            efeitosOffSnapshot.TransitionTo(transicaoSnapshots);
            toggleEfeitos.isOn = false;
        }

        toggleScreenShake.isOn = screenShake == 1;

        // Skipped when only audio settings changed; Idioma.AtualizarIdioma swaps the table and
        // notifies subscribers.
        if (idioma != idiomaAntigo) {
            idiomaAntigo = idioma;
            Idioma.AtualizarIdioma();
        }

        if(salvar) {
            PlayerPrefs.SetFloat(KEY_VOLUME, volume);
            PlayerPrefs.SetInt(KEY_MUSICA, musicaOn);
            PlayerPrefs.SetInt(KEY_EFEITOS, efeitosOn);
            PlayerPrefs.SetInt(KEY_SCREEN_SHAKE, screenShake);
            PlayerPrefs.SetInt(KEY_IDIOMA, idioma);
        }
    }
    /// <summary>
    /// Live change only; it is not saved until UpdateOpcoes(true).
    /// </summary>
    public void UpdateVolume() {
        volume = volumeSlider.value;
        AudioListener.volume = volume;
    }

    public void UpdateMusica() {
        musicaOn = toggleMusica.isOn ? 1 : 0;

        if (musicaOn == 1) {
            musicaOnSnapshot.TransitionTo(transicaoSnapshots);
        }else {
            musicaOffSnapshot.TransitionTo(transicaoSnapshots);
        }
    }

    public void UpdateEfeitos() {
        efeitosOn = toggleEfeitos.isOn ? 1 : 0;

        if (efeitosOn == 1) {
            efeitosOnSnapshot.TransitionTo(transicaoSnapshots);
        } else {
            efeitosOffSnapshot.TransitionTo(transicaoSnapshots);
        }
    }

    public void UpdateScreenShake() {
        screenShake = toggleScreenShake.isOn ? 1 : 0;
    }

    public void UpdateIdioma(int idioma) {
        this.idioma = idioma;

        // Every other button gets alpha 0, which makes it transparent, and SelecionarBotaoIdioma
        // makes the chosen one opaque; idioma must be a valid index into botoesIdiomas.
        for (int a = 0; a < botoesIdiomas.Length; a++) {
            if (a != idioma)
                botoesIdiomas[a].GetComponent<Image>().color = new Color32(231, 209, 161, 0);
        }

        SelecionarBotaoIdioma();
    }

    public void SelecionarBotaoIdioma() {
        botoesIdiomas[idioma].GetComponent<Image>().color = new Color32(231, 209, 161, 255);
    }

    /// <summary>
    /// Silences both groups without touching musicaOn or efeitosOn, so DesmutarJogo restores only
    /// the groups the player had on.
    /// </summary>
    public void MutarJogo() {
        musicaOffSnapshot.TransitionTo(transicaoSnapshots);
        efeitosOffSnapshot.TransitionTo(transicaoSnapshots);
    }

    public void DesmutarJogo() {
        if (musicaOn == 1) {
            musicaOnSnapshot.TransitionTo(transicaoSnapshots);
        }

        if (efeitosOn == 1) {
            efeitosOnSnapshot.TransitionTo(transicaoSnapshots);
        }
    }


}
