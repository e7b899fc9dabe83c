/*
 * Clicks the attached button when Cancel is pressed, unless an overlay menu is assigned and
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class NavegacaoVoltar : MonoBehaviour
{
    private Button botao;
    public GameObject menuSobreposto; 

    void Awake()
    {
        botao = GetComponent<Button>();
    }

    void Update()
    {
        if (Input.GetButtonDown("Cancel"))
        {
            if (menuSobreposto == null)
            {
                botao.onClick.Invoke();
            }
            else
            {
                // While the overlay is active, Cancel does not click this button.
                if (!menuSobreposto.activeSelf)
                {
                    botao.onClick.Invoke();
                }
            }
        }
    }
}
