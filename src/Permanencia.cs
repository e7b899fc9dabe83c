/*
 * Keeps this object alive across scene loads by marking it DontDestroyOnLoad in Awake.
 */
using UnityEngine;

public class Permanencia : MonoBehaviour
{
    void Awake ()
    {
        DontDestroyOnLoad(gameObject);
    }
}
