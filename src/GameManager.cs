/*
 * Runs a match: pausing, the game-over flow, a one-time rewarded-ad offer to revive, and a
 * match-start analytics event. Static flags jogoPausado and jogadorMorto, plus the death, revive
 * and price events, let other scripts react without a reference. On a final death,
 * ComunicarJogadorMorto waits two seconds and then opens either the ad dialog or the game-over
 * menu. AdManager's callbacks only set anuncioFechado and rewarded, and Update turns those flags
 * into a revive or into the game-over menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    //Menu
    public GameObject menuPause;
    public GameObject botaoContinuar;
    public GameObject menuGameOver;
    public GameObject botaoMenuPrincipalGO;
    public GameObject hud;
    public GameObject mobileLayoutControl;
    public GameObject dialogoAnuncio;
    public EventSystem eventSystem;
    public Resultado resultado;

    public static bool jogoPausado;
    public static bool jogadorMorto;

    public delegate void AcaoJogadorMorto();
    public delegate void AcaoReajustePreco(float reajuste);

    public static event AcaoJogadorMorto OnJogadorMortoEvento;
    public static AcaoJogadorMorto OnJogadorRevivido;
    public static event AcaoReajustePreco OnReajustePreco;

    //Audio
    private AudioSource somMenu;
    public AudioSource musicaFundo;

    //TogleCursor
    public ToggleCursor toggleCursor;

    /// <summary>
    /// Counts open overlays; the pause key works only while it is zero, so each AdicionarSobreposto
    /// needs a matching RemoverSobreposto.
    /// </summary>
    private int totalSobreposto;
    private bool apresentandoResultado;
    
    public static int personagemSelecionado;

    [Header("Toggle Exclusivos")]
    public GameObject[] exclusivosMensageiro;
    public GameObject[] exclusivosGuerreira;

    /// <summary>
    /// Set when the ad is watched and reset only in Start, so the revive offer appears at most once
    /// per match.
    /// </summary>
    private bool anuncioMostrado;
    public bool anuncioFechado;
    public bool rewarded;

    private VidaJogador vidaJogador;

    [HideInInspector] public string nomeMapa;
    [HideInInspector] public float tempoIniciado;

    // Use this for initialization
    private void Awake()
    {
        // Overwrites Instance on every Awake, so the most recently loaded GameManager wins.
        Instance = this;
        somMenu = GetComponent<AudioSource>();

        jogoPausado = false;
        jogadorMorto = false;
        vidaJogador = GameObject.FindGameObjectWithTag("Player").GetComponent<VidaJogador>();
    }

    // Use this for initialization
    private void Start ()
    {
        // Read in Start rather than Awake so that PlayerManager.Awake has already stored the
        // chosen character; index 0 enables exclusivosMensageiro and index 1 enables
        // exclusivosGuerreira.
        ToggleArray(exclusivosMensageiro, personagemSelecionado == 0);
        ToggleArray(exclusivosGuerreira, personagemSelecionado == 1);

        anuncioMostrado = false;
        anuncioFechado = false;
        rewarded = false;

        nomeMapa = SceneManager.GetActiveScene().name;
        tempoIniciado = Time.time;

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("mapa", nomeMapa);
        parameters.Add("personagem", personagemSelecionado);

        Analytics.CustomEvent("PartidaIniciada", parameters);
    }

    // Update is called once per frame
    private void Update ()
    {
        // The pause key is ignored while an overlay is open or while the death result or ad dialog
        // is on screen.
        if (Input.GetButtonDown("Pause") && totalSobreposto == 0 && !apresentandoResultado)
        {
            TogglePause();
        }

        // Handles the flags set by AdManager's close and reward handlers. A rewarded close revives
        // the player, while a close without a reward goes through CancelarAnuncio to the game-over
        // menu; in both cases the game is unmuted.
        if (anuncioFechado)
        {
            anuncioFechado = false;
            if (rewarded)
            {
                apresentandoResultado = false;
                RecompensarAnuncio();
            }
            CancelarAnuncio(rewarded);
        }
    }

    public void TogglePause()
    {
        if(!jogoPausado)
        {
            jogoPausado = true;
            Time.timeScale = 0.0f;
            // DespausarJogo multiplies the volume by four to undo this, so pause and unpause must
            // stay paired or the volume drifts.
            musicaFundo.volume = musicaFundo.volume / 4;
            somMenu.Play();
            toggleCursor.SetCursorMenu();
            menuPause.SetActive(true);
            // AdManager shows the banner only once it has loaded, and only on every second call.
            AdManager.Instance.ShowBanner();

            eventSystem.SetSelectedGameObject(botaoContinuar);
        }
        else
        {
            DespausarJogo();
        }
    }

    public void DespausarJogo()
    {
        jogoPausado = false;
        Time.timeScale = 1f;
        somMenu.Play();
        musicaFundo.volume = musicaFundo.volume * 4;
        toggleCursor.SetCursorMira();
        menuPause.SetActive(false);
        AdManager.Instance.CloseBanner();
    }

    private void OnDestroy()
    {
        // If a banner is on display when this object is destroyed, it is destroyed and a new one
        // is requested.
        AdManager.Instance.CloseBanner();
    }

    public void ComunicarJogadorMorto(bool mostrarGameOver)
    {
        jogadorMorto = true;
        if (OnJogadorMortoEvento != null)
            OnJogadorMortoEvento();

        if (mostrarGameOver)
        {
            apresentandoResultado = true;
            // The ad dialog is offered only if it has not been used this match and a rewarded
            // video is ready; otherwise the game-over menu follows after the same two-second
            // delay.
            if (!anuncioMostrado && AdManager.Instance.RewardedVideoIsLoad())
                Invoke("MostrarDialogoAnuncio", 2f);
            else
                Invoke("MostrarMenuGameOver", 2f);
        }
    }

    public void ComunicarJogadorRevivido()
    {
        jogadorMorto = false;
        if (OnJogadorRevivido != null)
            OnJogadorRevivido();

        // Restarts the enemy spawn chain, which Spawnar stops while the player is dead.
        InimigoManager.Instance.Spawnar();
    }

    private void MostrarMenuGameOver()
    {
        hud.SetActive(false);
        mobileLayoutControl.SetActive(false);

        toggleCursor.SetCursorMenu();
        menuGameOver.SetActive(true);

        resultado.ApresentarResultado();

        eventSystem.SetSelectedGameObject(botaoMenuPrincipalGO);
    }

    public void ReajustarPrecos(float reajuste)
    {
        if (OnReajustePreco != null)
            OnReajustePreco(reajuste);
    }

    public void AdicionarSobreposto()
    {
        totalSobreposto++;
    }

    public void RemoverSobreposto()
    {
        totalSobreposto--;
    }

    private void MostrarDialogoAnuncio()
    {
        hud.SetActive(false);
        mobileLayoutControl.SetActive(false);

        toggleCursor.SetCursorMenu();
        dialogoAnuncio.SetActive(true);
    }

    public void CancelarAnuncio(bool rewarded)
    {
        Debug.Log("Dentro Cancelar Anuncio");

        if (!rewarded)
        {
            dialogoAnuncio.SetActive(false);

            // Keeps the pause key blocked while the game-over menu is up.
            apresentandoResultado = true;
            MostrarMenuGameOver();
        }

        Opcoes.Instance.DesmutarJogo();
    }

    public void AssistirAnuncio()
    {
        anuncioMostrado = true;
        dialogoAnuncio.SetActive(false);

        // The game is muted before the video plays; CancelarAnuncio unmutes it once Update handles
        // the close.
        Opcoes.Instance.MutarJogo();

        AdManager.Instance.ShowRewardedVideo();
    }

    public void RecompensarAnuncio()
    {
        Debug.Log("Dentro Recompensar Anuncio");

        dialogoAnuncio.SetActive(false);

        hud.SetActive(true);
        mobileLayoutControl.SetActive(true);

        toggleCursor.SetCursorMira();

        // Starts the same timed revive used for spare lives, which later calls
        // ComunicarJogadorRevivido.
        vidaJogador.IniciarReviver();
    }

    private void ToggleArray(GameObject[] objs, bool setActive)
    {
        // A null array is skipped, so an exclusive list can be left unassigned.
        if (objs == null)
            return;

        for(int i = 0; i < objs.Length; i++)
        {
            objs[i].SetActive(setActive);
        }
    }
}
