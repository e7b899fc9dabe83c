/*
 * Casts a ray from the main camera for each new touch and, on an Item-tagged hit in the
 * ItemPartida layer within 100 units, calls TentarComprar on its ItemPartida.
 */
using UnityEngine;

public class CameraTouch : MonoBehaviour {

    private int layerMask;

    private void Awake() {
        layerMask = LayerMask.GetMask("ItemPartida");
    }

    void Update() {

        for (int i = 0; i < Input.touchCount; i++) {

            // Only the Began phase counts, so a held finger does not retry the purchase every
            // frame.
            if (Input.GetTouch(i).phase == TouchPhase.Began) {
                Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (i).position);
                
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 100, layerMask)) {
                    if (hit.transform.gameObject.CompareTag("Item")) {
                        hit.transform.GetComponent<ItemPartida>().TentarComprar();
                    } 
                }
            }

        }

    }
}
