/*
 * On start, gives armamento to the Player-tagged object's Inventario as its new special weapon.
 */
using UnityEngine;

public class RunaArmaEspecial : MonoBehaviour
{
    public GameObject armamento;
    
    void Start()
    {
        GameObject jogador = GameObject.FindGameObjectWithTag("Player");
        Inventario inv = jogador.GetComponent<Inventario>();
        inv.SetNovoEspecial(armamento);
    }
}
