/*
 * Shows a weapon's name, damage and fire rate in three Text fields, and redraws them whenever the
 * language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetalhesArma : MonoBehaviour
{
    public Text nome;
    public Text dano;
    public Text disparo;
    private Arma arma;

    private void Start(){
        Idioma.OnIdiomaAlterado += RefreshDisplay;
    }

    public void setArmaDisplay(Arma arma)
    {
        this.arma = arma;
        RefreshDisplay();
    }

    public void RefreshDisplay()
    {
        nome.text = arma.Nome;
        dano.text = "" + arma.dano;
        // A shorter attack time gives a bigger number: tempoAtaque 0.5 shows 150, and 1 shows 100.
        disparo.text = "" + (200f - arma.tempoAtaque*100f);
    }

    private void OnDestroy() {
        Idioma.OnIdiomaAlterado -= RefreshDisplay;
    }
}
