/*
 * Helpers that optionally show a loading image, load a scene by index or name, and reset timeScale
 * so that a paused game runs again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour {

    public GameObject imagemCarregando;

    public void CarregarLevel(int level) {
        imagemCarregando.SetActive(true);
        SceneManager.LoadScene(level);
        Time.timeScale = 1;
    }

    public void CarregarLevel(string level) {
        imagemCarregando.SetActive(true);
        SceneManager.LoadScene(level);
        Time.timeScale = 1;
    }

    public void CarregarLevelSemImagem(int level) {
        SceneManager.LoadScene(level);
        Time.timeScale = 1;
    }

    public void CarregarLevelAtual() {
        Scene scene = SceneManager.GetActiveScene();
        // Reloads the active scene by build index but leaves timeScale unchanged.
        SceneManager.LoadScene(scene.buildIndex);
    }
}
