/*
 * Shows the controls help panel only until it has been dismissed once. If the PlayerPrefs flag is
 * unset, Start freezes time, marks the game paused, switches the cursor and swaps the close button
 * for a dismiss button. Dispensar reverses each step and stores 1 in the flag.
 */
using UnityEngine;

public class AjudaInicial : MonoBehaviour
{
    public GameObject ajudaControles;
    public GameObject botaoFecharDefault;
    public GameObject botaoDispensarAjuda;
    ToggleCursor cursor;
    private string KEY = "TutorialExibido";

    private void Awake()
    {
        cursor = GetComponent<ToggleCursor>();
    }

    private void Start()
    {
        // GetInt returns 0 for a missing key, so a first run reads 0.
        int exibido = PlayerPrefs.GetInt(KEY);

        if(exibido == 0) { 
            Time.timeScale = 0;
            GameManager.jogoPausado = true;
            cursor.SetCursorMenu();
            botaoFecharDefault.SetActive(false);
            botaoDispensarAjuda.SetActive(true);
            ajudaControles.SetActive(true);
        }
    }

    public void Dispensar()
    {
        botaoDispensarAjuda.SetActive(false);
        botaoFecharDefault.SetActive(true);
        ajudaControles.SetActive(false);
        cursor.SetCursorMira();
        GameManager.jogoPausado = false;
        Time.timeScale = 1;
        PlayerPrefs.SetInt(KEY, 1);
    }
}
