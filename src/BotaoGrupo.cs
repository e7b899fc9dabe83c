/*
 * Shows either the joystick or the keyboard prompt to match ControleManager.usandoJoystick. It
 * refreshes once in Start and again on each OnControleAlterado event, until OnDestroy
 * unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BotaoGrupo : MonoBehaviour
{
    public GameObject botaoTeclado;
    public GameObject botaoJoystick;
    public GameObject botaoMobile;

    // Start is called before the first frame update
    void Start()
    {
        ControleManager.OnControleAlterado += AtualizarControles;

        AtualizarControles();
    }

    /// <summary>
    /// botaoMobile is hidden in both branches. The null checks let any of the three objects be left
    /// unassigned in the scene.
    /// </summary>
    private void AtualizarControles()
    {
        if(ControleManager.usandoJoystick)
        {
            if(botaoMobile != null)
            {
                botaoMobile.SetActive(false);
            }
            if(botaoJoystick != null)
            {
                botaoJoystick.SetActive(true);
            }
            if(botaoTeclado != null)
            {
                botaoTeclado.SetActive(false);
            }
        }
        else
        {
            if(botaoMobile != null)
            {
                botaoMobile.SetActive(false);
            }
            if(botaoJoystick != null)
            {
                botaoJoystick.SetActive(false);
            }
            if(botaoTeclado != null)
            {
                botaoTeclado.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Unsubscribing keeps the static event from calling into this destroyed object after it leaves
    /// the scene.
    /// </summary>
    private void OnDestroy()
    {
        ControleManager.OnControleAlterado -= AtualizarControles;
    }
}
