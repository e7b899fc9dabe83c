/*
 * Clicks the attached button whenever Submit is pressed, whichever element currently holds
 * selection.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class NavegacaoConfirmar : MonoBehaviour
{
    private Button botao;

    void Awake()
    {
        botao = GetComponent<Button>();
    }

    void Update()
    {
        if (Input.GetButtonDown("Submit"))
        {
            botao.onClick.Invoke();
        }
    }
}
