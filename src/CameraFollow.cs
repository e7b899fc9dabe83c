/*
 * Keeps the camera at its starting offset from the Player-tagged object, easing toward that spot
 * each physics step.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

    private Transform alvo;
    public float smoothing = 5.0f;
    private Vector3 offset;

    private void Awake() {
        alvo = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }

    void Start() {

        offset = transform.position - alvo.position;

    }


    void FixedUpdate() {
        Vector3 destino = alvo.position + offset;
        // With smoothing 5 and a 0.02 s step, the factor 0.1 closes a tenth of the gap per step.
        transform.position = Vector3.Lerp(transform.position, destino, smoothing * Time.deltaTime);
    }

}
