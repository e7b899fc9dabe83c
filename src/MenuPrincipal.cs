/*
 * Eases the menu camera toward a chosen target transform, switches it to character or loading
 * views, and starts the chosen map scene asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class MenuPrincipal : MonoBehaviour
{
    public EventSystem eventSystem;
    public GameObject botaoJogar;

    public Transform cameraPrincipal;
    public Transform[] transformNavegacoes;
    public int indexPrimeiroPersonagem;
    public int indexCarregandoMapa;
    public GameObject carregandoDisplay;
    private string mapa;

    public Dialogo[] dialogosCarregando;

    private Transform transformDestino;
    private AsyncOperation async;
    public float smoothing = 5;

    void Start()
    {
        transformDestino = transformNavegacoes[0];
        ControleManager.OnControleAlterado += SelecionarBotaoContinuar;
    }

    void Update()
    {
        // Lerping with smoothing times deltaTime eases the camera in; at 60 frames per second and
        // smoothing 5, each frame covers about 8% of the remaining distance.
        cameraPrincipal.position = Vector3.Lerp(cameraPrincipal.position, transformDestino.position, smoothing * Time.deltaTime);
        cameraPrincipal.rotation = Quaternion.Lerp(cameraPrincipal.rotation, transformDestino.rotation, smoothing * Time.deltaTime);
    }

    public void PosicionarCamera(int index)
    {
        transformDestino = transformNavegacoes[index];
    }

    public void FocarPersonagem(int indexPersonagem)
    {
        // Character views follow one another in transformNavegacoes from indexPrimeiroPersonagem;
        // with that set to 3, character 1 uses index 4.
        PosicionarCamera(indexPrimeiroPersonagem + indexPersonagem);
    }

    public void SetMapa(string mapa)
    {
        this.mapa = mapa;
    }

    public void CarregarMapa()
    {
        PosicionarCamera(indexCarregandoMapa);

        for (int i = 0; i < dialogosCarregando.Length; i++)
        {
            dialogosCarregando[i].enabled = true;
        }
        carregandoDisplay.SetActive(true);

        // mapa must already have been set through SetMapa, and the loaded scene replaces the menu.
        SceneManager.LoadSceneAsync(mapa, LoadSceneMode.Single);
    }

    private void SelecionarBotaoContinuar()
    {
        if (botaoJogar.activeInHierarchy)
        {
            eventSystem.SetSelectedGameObject(botaoJogar);
        }
    }

    void OnDestroy()
    {
        ControleManager.OnControleAlterado -= SelecionarBotaoContinuar;
    }
}
