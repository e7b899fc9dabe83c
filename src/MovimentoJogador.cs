/*
 * Moves and turns the player's Rigidbody on each physics step, using either the gamepad sticks or
 * the keyboard and mouse, and runs a short dash. Update only records a dash press. FixedUpdate
 * then reads the axes, aims, and walks unless a dash is running. It ends a dash once duracaoDash
 * has passed, and starts a new one when a dash was requested, is enabled, and the cooldown has
 * elapsed. Finally it clears the request. timerDash measures both the dash length and the
 * cooldown. Other objects change speed through PowerUp and SetMultiplicadorVelocidade.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class MovimentoJogador : MonoBehaviour
{
    public float velocidade = 6f;

    Vector3 movimento;
    Rigidbody rigidbodyJogador;
    float camRayDistancia = 150f;
    int mascaraChao;

    bool mirando;
    bool atirarParado;
    /// <summary>
    /// Last nonzero right-stick direction, so the player keeps facing the same way after the stick
    /// is released.
    /// </summary>
    Vector2 ultimaMira = Vector2.zero;

    Animator animatorPlayer;
    AudioSource audioPlayer;

    public bool dashHabilitado;
    bool isDashing;
    bool dashPedido;
    /// <summary>
    /// Reset to zero when a dash starts and again when it ends, so the cooldown counts from the end
    /// of the dash.
    /// </summary>
    float timerDash;
    float duracaoDash = 0.1f;
    float cooldownDash = 1f;
    float multiplicadorVelocidade = 1f;

    public AudioClip clipDash;

    public GameObject particulasUpgrade;
    public GameObject sombraMobile;

    float speedAnim = 1f;

    void Awake()
    {
        rigidbodyJogador = GetComponent<Rigidbody>();
        mascaraChao = LayerMask.GetMask("Chao");
        animatorPlayer = GetComponent<Animator>();
        audioPlayer = GetComponent<AudioSource>();
    }

    void Start()
    {
        // Starting the timer at the cooldown lets the first dash happen right away.
        timerDash = cooldownDash;
        // Animation speed scales with walk speed; with the default 6 it is 1.2.
        speedAnim = velocidade / 5f;
        sombraMobile.SetActive(false);
    }

    void Update()
    {
        // O botao e lido a cada frame: no FixedUpdate um GetButtonDown pode se perder
        if (CrossPlatformInputManager.GetButtonDown("Dash"))
        {
            dashPedido = true;
        }
    }

    void FixedUpdate()
    {
        float h = 0, v = 0;

        // Inside FixedUpdate, Time.deltaTime returns the fixed step length.
        timerDash += Time.deltaTime;

        if (ControleManager.usandoJoystick)
        {
            float hMira = Input.GetAxisRaw("RightJoystickX");
            float vMira = Input.GetAxisRaw("RightJoystickY");
            h = Input.GetAxisRaw("LeftJoystickX");
            v = Input.GetAxisRaw("LeftJoystickY");
            VirarJoystick(hMira, vMira);
        } else
        {
            h = Input.GetAxisRaw("Horizontal");
            v = Input.GetAxisRaw("Vertical");
            Virar();
        }

        if (!isDashing)
        {
            Movimentar(h, v);            
        }
        else
        {
            // Zeroing velocity stops the dash push. With the defaults 0.1 and 1, the next dash can
            // start no sooner than about 1.1 s after the last one began.
            if (timerDash > duracaoDash)
            {
                isDashing = false;
                rigidbodyJogador.velocity = Vector3.zero;
                timerDash = 0f;
            }
        }

        if (dashPedido && dashHabilitado && !isDashing && timerDash >= cooldownDash)
        {
            isDashing = true;
            timerDash = 0f;
            // A dash follows the movement input if there is any; otherwise it goes the way the
            // player faces.
            if(h != 0f || v != 0f)
            {
                movimento.Set(h, 0f, v);
            }
            else
            {
                movimento = transform.forward;
            }
            audioPlayer.clip = clipDash;
            audioPlayer.Play();
            Dash();
        }
        // Cleared every step even when the dash was refused, so a press during the cooldown is
        // dropped, not queued.
        dashPedido = false;
    }

    void Dash()
    {
        // Dash speed is fixed at 30 units per second whatever velocidade is. Over roughly 0.1 s
        // that covers about 3 units.
        movimento = movimento.normalized * 30f;
        rigidbodyJogador.velocity = movimento;
    }

    void Movimentar(float h, float v)
    {        
        if(h == 0f && v == 0f)
        {
            animatorPlayer.SetBool("idle", true);
        } else
        {
            animatorPlayer.SetBool("idle", false);
            // The sign comes from movimento before it is overwritten below, so it reflects the
            // previous step's displacement. It is positive when moving toward the facing direction
            // and negative when backpedalling.
            animatorPlayer.SetFloat("speed", Mathf.Sign(Vector3.Dot(transform.forward, movimento)) * speedAnim);
            movimento.Set(h, 0f, v);
            // Normalising keeps diagonals from moving faster. Example: speed 6, multiplier 1 and a
            // 0.02 s step move 0.12 units per step.
            movimento = movimento.normalized * velocidade * multiplicadorVelocidade * Time.deltaTime;
            rigidbodyJogador.MovePosition(transform.position + movimento);
        }
    }

    void VirarMobile(float x, float y)
    {
        if (mirando)
        {
            // Atan2(x, y) gives the yaw measured from +Z toward +X; for example x=1, y=0 gives 90
            // degrees.
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, Mathf.Atan2(x, y) * Mathf.Rad2Deg,
            transform.eulerAngles.z);
        }
    }

    void VirarJoystick(float x, float y)
    {
        // A centred stick keeps the last aim instead of snapping to a zero angle.
        if(x != 0f || y != 0f)
        {
            ultimaMira.x = x;
            ultimaMira.y = y;
        }
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, Mathf.Atan2(ultimaMira.x, ultimaMira.y) * Mathf.Rad2Deg,
            transform.eulerAngles.z);
    }

    void Virar()
    {
        Ray camRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitFloor;
        // Rotates only when the cursor ray hits the Chao layer within 150 units.
        if (Physics.Raycast(camRay, out hitFloor, camRayDistancia, mascaraChao))
        {
            Vector3 direcaoMouse = hitFloor.point - transform.position;
            // Flattening the direction leaves pitch untouched so only yaw changes.
            direcaoMouse.y = 0;
            Quaternion newRotation = Quaternion.LookRotation(direcaoMouse);
            rigidbodyJogador.MoveRotation(newRotation);
        }
    }

    public void SetMirando(bool mirando)
    {
        this.mirando = mirando;
        // Pushes the last stick aim into the virtual MiraH and MiraV axes.
        CrossPlatformInputManager.SetAxis("MiraH", ultimaMira.x);
        CrossPlatformInputManager.SetAxis("MiraV", ultimaMira.y);
    }

    public void PowerUp(float velocidadeAdicional)
    {
        velocidade += velocidadeAdicional;
        speedAnim = velocidade / 5f;
        // Recomputes the animation speed so the walk cycle keeps pace with the new speed, then
        // shows the upgrade particles.
        particulasUpgrade.SetActive(true);
    }

    public void SetMultiplicadorVelocidade(float multiplicador)
    {
        // Affects walking only; Dash uses its own fixed speed.
        multiplicadorVelocidade = multiplicador;
    }
}
