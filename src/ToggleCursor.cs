/*
 * Sets the hardware cursor to the system default, a menu texture or an aiming texture.
 * cursorInicial is applied once in Awake, and the public setters can be called later, for example
 * from UI events, to switch style.
 */
using UnityEngine;

public class ToggleCursor : MonoBehaviour
{
    public enum Cursores { Default, Menu, Mira }
    public Texture2D cursorMira;
    public bool usarCentro;
    public Vector2 offsetCursorMira;
    public Texture2D cursorMenu;
    public Vector2 offsetCursorMenu;
    public Cursores cursorInicial;

    void Awake()
    {
        switch (cursorInicial)
        {
            case Cursores.Default:
                SetCursorDefault();
                break;
            case Cursores.Menu:
                SetCursorMenu();
                break;
            case Cursores.Mira:
                SetCursorMira();
                break;
            default:
                SetCursorDefault();
                break;
        }
    }

    public void SetCursorDefault()
    {
        // A null texture restores the system cursor.
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    public void SetCursorMenu()
    {
        Cursor.SetCursor(cursorMenu, offsetCursorMenu, CursorMode.Auto);
    }

    public void SetCursorMira()
    {
        if (usarCentro)
        {
            // Moves the hotspot to the texture centre, so a 32×32 texture gets (16, 16). This
            // overwrites offsetCursorMira for later calls.
            offsetCursorMira = new Vector2(cursorMira.width / 2, cursorMira.height / 2);
        }
        Cursor.SetCursor(cursorMira, offsetCursorMira, CursorMode.Auto);
    }
}
