/*
 * Closes the application when FecharJogo is called; Application.Quit has no effect in the editor.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour
{
    public void FecharJogo()
    {
        Application.Quit();
    }
}
