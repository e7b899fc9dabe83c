/*
 * On each enable, highlights the button for the current language in Opcoes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuOpcoes : MonoBehaviour {
    private void OnEnable() {
        Opcoes.Instance.SelecionarBotaoIdioma();
    }
}
