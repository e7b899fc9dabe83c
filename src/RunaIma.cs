/*
 * On start, switches on the LootIma magnet trigger of the object tagged Player.
 */
using UnityEngine;

public class RunaIma : MonoBehaviour
{
    void Start()
    {
        GameObject jogador = GameObject.FindGameObjectWithTag("Player");
        LootIma loot = jogador.GetComponent<LootIma>();
        loot.AtivarIma(true);
    }
}
