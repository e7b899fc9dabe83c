/*
 * Shows a debug message on screen through the static Log, writing into the Text of the last
 * instance to run Awake; each call replaces the previous message.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugMobile : MonoBehaviour
{
    static private Text debugText;

    void Awake()
    {
        debugText = GetComponent<Text>();
    }

    static public void Log(string msg)
    {
        debugText.text = msg;
    }
}
