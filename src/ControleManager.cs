/*
 * Tracks whether the player is on a gamepad or on mouse and keyboard, hides the cursor and raises
 * OnControleAlterado when that switches, and swaps the on-screen mobile controls between three
 * layouts. Update polls input every frame, and the static usandoJoystick lets other scripts read
 * the current mode without a reference.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class ControleManager : MonoBehaviour
{
    public delegate void AcaoControleAlterado();
    public static event AcaoControleAlterado OnControleAlterado; 

    [Header("Mobile")]
    public GameObject movimentoJoystick;
    public GameObject miraAtaqueJoystick;
    public GameObject miraBotaoAtaqueJoystick;
    public Joystick miraMovimentoScript; 
    public GameObject botaoAtaque;
    public GameObject botaoDash;
    public GameObject botaoPause;

    private int layoutAtual;

    public static ControleManager Instance;

    private bool usandoMouseTeclado = true;
    public static bool usandoJoystick = false;

    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
        }
        else if(Instance != this)
        {
            // Destroys only this component, not its GameObject, when another instance already
            // holds Instance.
            Destroy(this);
        }
    }

    private void Update()
    {
        // Either stick axis past 0.2, or a press of "Joystick A", counts as gamepad use; the event
        // fires only on the switch, not on every frame.
        if(Mathf.Abs(Input.GetAxis("LeftJoystickX")) > 0.2 || Mathf.Abs(Input.GetAxis("LeftJoystickY")) > 0.2 || Input.GetButtonDown("Joystick A"))
        {
            if(!usandoJoystick)
            {
                usandoJoystick = true;
                usandoMouseTeclado = false;
                Cursor.visible = false;
                if (OnControleAlterado != null)
                    OnControleAlterado();
            }
        }
        else if(usandoMouseTeclado && usandoJoystick)
        {
            // Going back to mouse takes two frames: the mouse branch below first sets
            // usandoMouseTeclado and shows the cursor, then a later frame with no stick input
            // reaches here, clears usandoJoystick and raises the event.
            usandoJoystick = false;
            if (OnControleAlterado != null)
                OnControleAlterado();
        }

        if (Mathf.Abs(Input.GetAxis("Mouse X")) > 0.2 || Mathf.Abs(Input.GetAxis("Mouse Y")) > 0.2)
        {
            if (!usandoMouseTeclado)
            {
                usandoMouseTeclado = true;
                Cursor.visible = true;
            }
        }
    }

    public void SetMobileLayoutControl(int layout)
    {
        // Because layoutAtual starts at 0, a first call with 0 returns without touching any object
        // and keeps the scene's starting setup.
        if (layout == layoutAtual)
            return;

        // Each case enables its own controls and then disables the rest; a value outside 0 to 2
        // changes nothing but is still stored in layoutAtual.
        switch (layout)
        {
            case 0:
                movimentoJoystick.SetActive(true);
                miraAtaqueJoystick.SetActive(true);

                miraBotaoAtaqueJoystick.SetActive(false);
                miraMovimentoScript.enabled = false;
                botaoAtaque.SetActive(false);
                break;
            case 1:
                movimentoJoystick.SetActive(true);
                miraBotaoAtaqueJoystick.SetActive(true);

                miraAtaqueJoystick.SetActive(false);
                miraMovimentoScript.enabled = false;
                botaoAtaque.SetActive(false);
                break;
            case 2:
                movimentoJoystick.SetActive(true);
                botaoAtaque.SetActive(true);

                miraAtaqueJoystick.SetActive(false);
                miraBotaoAtaqueJoystick.SetActive(false);
                // Only layout 2 enables the Joystick component on miraMovimentoScript, alongside a
                // separate attack button.
                miraMovimentoScript.enabled = true;
                break;
        }

        layoutAtual = layout;
    }

    public void HabilitarBotaoDash()
    {
        botaoDash.SetActive(true);
    }

    public void HabilitarBotaoPause()
    {
        botaoPause.SetActive(true);
    }
}
