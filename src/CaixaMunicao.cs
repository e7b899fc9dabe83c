/*
 * Refills the collecting player's ammo through the Inventario found among the player's children.
 */
using UnityEngine;

public class CaixaMunicao : Loot
{
    public override void ColetarLoot(GameObject jogador)
    {
        jogador.GetComponentInChildren<Inventario>().MunicaoMaxima();
    }
}
