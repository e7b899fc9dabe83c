/*
 * Floating enemy text that turns to face the main camera each frame and shows either a health
 * number or a random speech line. Start subscribes to the player-death, player-revived and
 * language events, and OnDestroy removes the same three handlers. AtualizarIdioma picks the
 * Portuguese sets for idioma 1 and English for 0 or any other value.
 */
using UnityEngine;

public class InimigoHUD : MonoBehaviour {
    
    private string[] falasDerrota, falasVitoria, falasRevivido;
    private TextMesh textMesh;

    /// <summary>
    /// The trailing string.Empty is a pickable entry that shows nothing, so a four-entry set leaves
    /// the bubble blank one time in four.
    /// </summary>
    string[] falasDerrotaPortugues = { "Aff...", "Nossa...", "Deixa você...", string.Empty}; // string empty eh uma chance
    string[] falasDerrotaIngles = { "Gee!", "Wat!?", "I'll come back...", string.Empty};
    string[] falasVitoriaPortugues = { "Réla pra\n você ver!", "Vassilaum!", "Aqui o bonde\n é pesado!" , string.Empty};
    string[] falasVitoriaIngles = { "Don't you dare\ntouch me!", "Loser!", "Don't mess with\nthe crew!" , string.Empty };
    string[] falasRevividoPortugues = { "Eita!", "Wat", "Eita pomba!", "Masoq?", "???", string.Empty };
    string[] falasRevividoIngles = { "What's happening?", "WAT!?", "I swear it wasn't me!", "?", "???", string.Empty };

    private void Awake() {
        textMesh = GetComponent<TextMesh>();
        textMesh.text = string.Empty;
    }

    private void Start() {
        GameManager.OnJogadorMortoEvento += SetFalaVitoria;
        GameManager.OnJogadorRevivido += SetFalaRevivido;
        Idioma.OnIdiomaAlterado += AtualizarIdioma;
        // Called here so the active arrays are filled; until then they are null and any Set call
        // would fail.
        AtualizarIdioma();
    }

    private void Update() {
        transform.LookAt(Camera.main.transform);
    }

    public void SetFalaDerrota() {
        // Integer Random.Range excludes its upper bound, so every index 0 to Length-1 can be
        // chosen.
        textMesh.text = falasDerrota[Random.Range(0, falasDerrota.Length)];
    }

    private void SetFalaVitoria() {
        textMesh.text = falasVitoria[Random.Range(0, falasVitoria.Length)];
    }

    private void SetFalaRevivido() {
        textMesh.text = falasRevivido[Random.Range(0, falasRevivido.Length)];
        // Only the revived line clears itself after three seconds; defeat and victory lines stay
        // until replaced.
        Invoke("LimparTexto", 3f);
    }

    private void LimparTexto() {
        textMesh.text = string.Empty;
    }

    public void SetVidaAtual(int vida) {
        textMesh.text = vida.ToString();
    }

    public void AtualizarIdioma() {
        switch (Opcoes.Instance.idioma) {
            case 0:
                falasDerrota = falasDerrotaIngles;
                falasVitoria = falasVitoriaIngles;
                falasRevivido = falasRevividoIngles;
                break;
            case 1:
                falasDerrota = falasDerrotaPortugues;
                falasVitoria = falasVitoriaPortugues;
                falasRevivido = falasRevividoPortugues;
                break;
            default:
                falasDerrota = falasDerrotaIngles;
                falasVitoria = falasVitoriaIngles;
                falasRevivido = falasRevividoIngles;
                break;
        }
    }

    private void OnDestroy() {
        GameManager.OnJogadorMortoEvento -= SetFalaVitoria;
        GameManager.OnJogadorRevivido -= SetFalaRevivido;
        Idioma.OnIdiomaAlterado -= AtualizarIdioma;
    }
}
