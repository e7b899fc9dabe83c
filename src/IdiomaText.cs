/*
 * Fills the attached Text with the selected language's string for KEY, at Start and again on each
 * language change.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class IdiomaText : MonoBehaviour
{
    private Text texto;
    public string KEY;

    private void Awake()
    {
        texto = GetComponent<Text>();
    }

    private void Start()
    {
        Idioma.OnIdiomaAlterado += AtualizarTexto;
        AtualizarTexto();
    }

    public void AtualizarTexto()
    {
        // The indexer throws if KEY is missing from the selected table.
        texto.text = Idioma.idiomaSelecionado[KEY];
    }

    private void OnDestroy() {
        Idioma.OnIdiomaAlterado -= AtualizarTexto;
    }

}
