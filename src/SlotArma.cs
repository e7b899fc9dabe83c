/*
 * Draws one weapon slot. SetAtivo swaps the frame sprite between its active and default look, and
 * SetIcone shows a weapon icon or hides the icon image.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotArma : MonoBehaviour
{
    public Image iconeArma;
    public Image moldura;
    public Sprite molduraPadrao;
    public Sprite molduraAtiva;
    public int idSlot;
    public Button botaoSlot;
    private Inventario inventario;

    private void Start()
    {
        inventario = GameObject.FindGameObjectWithTag("Player").GetComponent<Inventario>();
        botaoSlot.onClick.AddListener(TrocarArma);
    }

    public void SetAtivo(bool ativo)
    {
        moldura.sprite = ativo ? molduraAtiva : molduraPadrao;
    }

    public void SetIcone(Sprite icone)
    {
        if (icone != null)
        {
            // The colour is reset to white so the sprite shows in its own colours after having
            // been hidden.
            iconeArma.color = Color.white;
            iconeArma.sprite = icone;
        }
        else
        {
            // A clear colour hides the Image without disabling it, so the slot keeps its layout.
            iconeArma.color = Color.clear;
            iconeArma.sprite = null;
        }
    }

    private void TrocarArma()
    {
        inventario.TrocarArma(idSlot);
    }
}
