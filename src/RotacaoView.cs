/*
 * Spins the object around the Y axis, automatically at velocidade degrees per second and also by
 * dragging with the left mouse button. The first click stops the automatic spin until the
 * component is re-enabled, which also restores the starting rotation.
 */
using UnityEngine;

public class RotacaoView : MonoBehaviour
{
    public float velocidade = 200.0f;
    public bool rotacaoAutomatica = true;
    [Tooltip("Multiplicador da velocidade quando rotacionado pelo mouse")]
    public float multiplicador = 1.0f;
    private bool rotacionarAux;
    private Quaternion rotacaoInicial;

    void Awake()
    {
        // Captured in Awake, before OnEnable first resets the object to it.
        rotacaoInicial = transform.rotation;
    }

    void Start()
    {
        rotacionarAux = rotacaoAutomatica;
    }

    // Update is called once per frame
    void Update()
    {
        if (rotacionarAux)
        {
            // At 200 degrees per second and 60 frames per second, this turns about 3.3 degrees
            // each frame.
            float yaw = -velocidade * Time.deltaTime;
            transform.Rotate(new Vector3(0f, yaw, 0f));
        }
        if (Input.GetMouseButton(0))
        {
            // Drag speed follows the horizontal mouse movement, scaled by both velocidade and
            // multiplicador.
            float yaw = -Input.GetAxis("Mouse X") * velocidade * multiplicador * Time.deltaTime;
            transform.Rotate(new Vector3(0f, yaw, 0f));
        }
        if (Input.GetMouseButtonDown(0))
        {
            rotacionarAux = false;
        }
    }

    public void ResetRotation()
    {
        transform.rotation = rotacaoInicial;
    }

    private void OnEnable()
    {
        ResetRotation();
        // Re-enabling restarts the automatic spin from the saved rotation.
        rotacionarAux = rotacaoAutomatica;
    }
}
