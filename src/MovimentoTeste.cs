/*
 * A simpler movement controller. Keyboard axes move the Rigidbody on each physics step. On mobile
 * the aim comes from the virtual AtaqueH and AtaqueV axes; on other platforms a mouse ray onto the
 * Chao layer sets it. It has no dash, no animation and no speed multiplier.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class MovimentoTeste : MonoBehaviour
{
    public float velocidade = 6f;

    Vector3 movimento;
    Rigidbody rigidbodyJogador;
    float camRayDistancia = 100f;
    int mascaraChao;

    bool mirando;
    Vector2 ultimaMira = new Vector2();

    void Awake()
    {
        rigidbodyJogador = GetComponent<Rigidbody>();
        mascaraChao = LayerMask.GetMask("Chao");
    }

    void FixedUpdate()
    {
        float h = Input.GetAxisRaw("Horizontal");
        float v = Input.GetAxisRaw("Vertical");

        Movimentar(h, v);

        if (Application.isMobilePlatform)
        {
            float hMira = CrossPlatformInputManager.GetAxis("AtaqueH");
            float vMira = CrossPlatformInputManager.GetAxis("AtaqueV");
            // Stored every step, including zeros, so SetMirando writes back whatever the latest
            // axis values were.
            ultimaMira.x = hMira;
            ultimaMira.y = vMira;
            VirarMobile(hMira, vMira);
        }
        else
        {
            Virar();
        }
    }

    void Movimentar(float h, float v)
    {
        // With no input the vector is zero, its normalised form stays zero, and MovePosition
        // leaves the position unchanged.
        movimento.Set(h, 0f, v);
        movimento = movimento.normalized * velocidade * Time.deltaTime;
        rigidbodyJogador.MovePosition(transform.position + movimento);
    }

    void VirarMobile(float x, float y)
    {
        // Yaw is set from the stick only while mirando is on; Atan2(x, y) measures from +Z toward
        // +X.
        if (mirando)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, Mathf.Atan2(x, y) * Mathf.Rad2Deg,
            transform.eulerAngles.z);
        }
    }

    void Virar()
    {
        Ray camRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitFloor;
        // The ray reaches 100 units here.
        if (Physics.Raycast(camRay, out hitFloor, camRayDistancia, mascaraChao))
        {
            Vector3 direcaoMouse = hitFloor.point - transform.position;
            direcaoMouse.y = 0;
            Quaternion newRotation = Quaternion.LookRotation(direcaoMouse);
            rigidbodyJogador.MoveRotation(newRotation);
        }
    }

    public void SetMirando(bool mirando)
    {
        this.mirando = mirando;
        // Writes the stored aim back into the same virtual axes it was read from.
        CrossPlatformInputManager.SetAxis("AtaqueH", ultimaMira.x);
        CrossPlatformInputManager.SetAxis("AtaqueV", ultimaMira.y);
    }

    public void PowerUp(float velocidadeAdicional)
    {
        // Only the movement speed grows; nothing else is updated.
        velocidade += velocidadeAdicional;
    }
}
