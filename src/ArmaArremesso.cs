/*
 * Throws a charged explosive. Pressing spawns the explosive as a child of the weapon, with physics
 * frozen and its collider off, and shows the charge slider. Holding raises a charge factor from 1
 * to 4, and releasing detaches the explosive, turns its physics back on and pushes it forward and
 * up. Mouse input uses button down, held and up; joystick input reads the Fire1 axis and uses
 * ataqueIniciado to tell the first pulled frame from holding. Disabling the weapon mid-hold
 * destroys the held explosive and returns its round.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class ArmaArremesso : Arma
{
    [Tooltip("Arma que sera arremessada. Precisa ser do tipo 'Explosivo'")]
    public GameObject armamento;
    [Tooltip("Grupo UI com Slider para exibir a forca do arremesso")]
    private GameObject forcaUI;

    public float forca = 60;

    private float tempoPressionado = 1;
    public float multiplicador = 4;

    private GameObject armamentoInstancia;
    private Rigidbody rigArmamento;
    private Collider colArmamento;
    private Explosivo expArmamento;

    private Slider forcaSlider;

    private bool ataqueIniciado;

    protected override void Awake()
    {
        base.Awake();
        // Weapon damage starts from the prefab's blast damage and is written into each spawned
        // copy, so AjustarDano upgrades reach the thrown explosive.
        dano = armamento.GetComponent<Explosivo>().danoExplosao;
        forcaUI = GameObject.FindGameObjectWithTag("ForcaUI");
        forcaSlider = forcaUI.GetComponentInChildren<Slider>();
        AtivarUI(false);
    }

    void Update()
    {
        // The cooldown keeps advancing while the game is paused.
        timer += Time.deltaTime;

        if (!GameManager.jogoPausado)
        {
            if (!ControleManager.usandoJoystick)
            {
                if (Input.GetButtonDown("Fire1"))
                {
                    TentarAtacar();
                }

                if (armamentoInstancia != null && Input.GetButton("Fire1"))
                {
                    // Holding for 3 s takes the charge from its floor of 1 to its cap of 4.
                    tempoPressionado = Mathf.Clamp(tempoPressionado + Time.deltaTime, 1, 4f);
                    forcaSlider.value = tempoPressionado;
                }

                if (armamentoInstancia != null && Input.GetButtonUp("Fire1"))
                {
                    Atacar();
                }
            }
            else
            {
                float eixoAtaque = Input.GetAxisRaw("Fire1");

                // A negative axis value means the trigger is held, and zero means it was released.
                if (eixoAtaque < 0)
                {
                    if (!ataqueIniciado)
                    {
                        TentarAtacar();
                    }
                    else
                    {
                        tempoPressionado = Mathf.Clamp(tempoPressionado + Time.deltaTime, 1, 4f);
                        forcaSlider.value = tempoPressionado;
                    }
                }

                if (eixoAtaque == 0)
                {
                    if (ataqueIniciado)
                    {
                        Atacar();
                    }
                }
            }
        }

        if (timer >= tempoEfeitos)
            DesabilitarEfeitos();
    }

    public override void IniciarAtaque()
    {
        armamentoInstancia = Instantiate(armamento, transform.position, transform.rotation);
        rigArmamento = armamentoInstancia.GetComponent<Rigidbody>();
        colArmamento = armamentoInstancia.GetComponent<Collider>();
        expArmamento = armamentoInstancia.GetComponent<Explosivo>();

        expArmamento.danoExplosao = dano;
        // While held, the explosive follows the weapon and cannot collide with anything before the
        // throw.
        rigArmamento.isKinematic = true;
        colArmamento.enabled = false;
        armamentoInstancia.transform.SetParent(transform);
        armamentoInstancia.transform.rotation = armamentoInstancia.transform.parent.rotation;
        armamentoInstancia.transform.localRotation = Quaternion.identity;
        armamentoInstancia.transform.localPosition = Vector3.zero;

        AtivarUI(true);
        ataqueIniciado = true;
    }

    public override void Atacar()
    {
        somArma.Play();
        if (armamentoInstancia != null)
        {
            armamentoInstancia.transform.SetParent(null);

            // Two parts up to one part forward, which after normalising points about 63 degrees
            // above the weapon's forward axis.
            Vector3 direcaoArremesso = transform.up + transform.up + transform.forward;

            rigArmamento.isKinematic = false;
            colArmamento.enabled = true;
            // With forca 60 and multiplicador 4, the force ranges from 240 with no charge to 960
            // at full charge.
            rigArmamento.AddForce(direcaoArremesso.normalized * forca * multiplicador * tempoPressionado);

            // Clearing the reference ends the hold checks in Update; a release with nothing held
            // still plays the sound but throws nothing.
            armamentoInstancia = null;
            tempoPressionado = 1;

            AtivarUI(false);
            ataqueIniciado = false;
        }
    }

    public override void DesabilitarEfeitos()
    {
        return;
    }

    public void OnDisable()
    {
        if (armamentoInstancia != null)
        {
            Destroy(armamentoInstancia);
            // The round was spent when the explosive was created, so destroying it unthrown gives
            // that round back.
            municaoAtual += 1;
        }

        armamentoInstancia = null;
        tempoPressionado = 1;
        AtivarUI(false);
        ataqueIniciado = false;
    }

    private void AtivarUI(bool ativar)
    {
        if (forcaUI != null)
        {
            // The charge UI is hidden by scaling it to zero rather than by deactivating it.
            Vector3 novaEscala = (ativar) ? Vector3.one : Vector3.zero;

            forcaSlider.value = 0;
            forcaUI.transform.localScale = novaEscala;
        }
    }

    public override void FinalizarAtaque()
    {
    }

    public override void Especial()
    {
    }
}
