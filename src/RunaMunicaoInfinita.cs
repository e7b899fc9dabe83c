/*
 * On start, calls MunicaoInfinita on the Inventario of the object tagged Player.
 */
using UnityEngine;

public class RunaMunicaoInfinita : MonoBehaviour
{
    void Start()
    {
        GameObject jogador = GameObject.FindGameObjectWithTag("Player");
        Inventario inv = jogador.GetComponent<Inventario>();
        inv.MunicaoInfinita();
    }
}
