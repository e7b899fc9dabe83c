/*
 * Once, in Awake, copies the avatar sprite from the Player-tagged object's VidaJogador into this
 * Image; later changes to that sprite are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarJogador : MonoBehaviour
{
    private VidaJogador vidaJogador;
    private Image imgAvatar;

    private void Awake()
    {
        vidaJogador = GameObject.FindGameObjectWithTag("Player").GetComponent<VidaJogador>();
        imgAvatar = GetComponent<Image>();
        imgAvatar.sprite = vidaJogador.avatar;
    }
}
