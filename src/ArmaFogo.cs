/*
 * Aims a ray from the weapon and fires repeatedly while Fire1 or the trigger axis is held, with
 * TentarAtacar enforcing the cooldown. Mirar rebuilds tiroRay every frame, and subclasses read
 * that ray when they fire.
 */
using UnityEngine;

public class ArmaFogo : Arma
{
    protected int mascaraAtiravel;

    public float alcance = 100;
    public GameObject hitParticle;
    public LineRenderer linhaMira;
    protected Ray tiroRay;

    protected override void Awake()
    {
        base.Awake();
        // Shots can only hit colliders on the Atiravel layer.
        mascaraAtiravel = LayerMask.GetMask("Atiravel");
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (!GameManager.jogoPausado)
        {
            Mirar();
            if (Input.GetButton("Fire1") || Input.GetAxisRaw("Fire1") < 0)
            {
                TentarAtacar();
            }

            if (timer >= tempoEfeitos)
                DesabilitarEfeitos();
        }
        else
        {
            // While paused, the end of the aim line is pulled back onto the weapon.
            linhaMira.SetPosition(1, transform.position);
        }
    }

    public override void Atacar()
    {
    }

    protected Ray Mirar()
    {
        if (!ControleManager.usandoJoystick)
        {
            linhaMira.SetPosition(0, transform.position);

            // The weapon's forward direction is the fallback when the cursor is over neither
            // ground nor a shootable object; the aim line's end then keeps its last position.
            tiroRay.origin = transform.position;
            tiroRay.direction = transform.forward;

            RaycastHit cursorHit;
            Ray cameraRay = Camera.main.ScreenPointToRay(Input.mousePosition);

            LayerMask mascaraChao = LayerMask.GetMask("Chao") | LayerMask.GetMask("Atiravel");

            // Aims the shot at the point under the cursor, up to 150 units from the camera, so the
            // shot can tilt up or down.
            if (Physics.Raycast(cameraRay, out cursorHit, 150, mascaraChao))
            {
                Vector3 novaDirecao = cursorHit.point - transform.position;

                tiroRay.direction = novaDirecao;
                linhaMira.SetPosition(1, cursorHit.point);
            }
        }
        else
        {
            tiroRay.origin = transform.position;
            // Joystick aim follows the player's facing and hides the aim line by giving both of
            // its ends the same point.
            tiroRay.direction = anim.transform.forward;
            linhaMira.SetPosition(0, transform.position);
            linhaMira.SetPosition(1, transform.position);
        }

        return tiroRay;
    }

    public override void DesabilitarEfeitos()
    {
    }

    public override void IniciarAtaque()
    {
        // The shooting animation only starts from idle, but the shot is fired either way.
        if (anim.GetBool("idle"))
        {
            anim.SetTrigger("atirar");
        }
        Atacar();
    }

    private void OnDisable()
    {
        linhaMira.SetPosition(1, transform.position);
    }

    public override void FinalizarAtaque()
    {
    }

    public override void Especial()
    {
    }
}
