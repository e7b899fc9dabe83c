/*
 * Wipes all PlayerPrefs and asks SaveManager to delete its save, resetting stored progress.
 */
using UnityEngine;

public class DeletePlayerPrefs : MonoBehaviour
{
    public void DeletarPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
        SaveManager.Instance.ExcluirSave();
    }
}
