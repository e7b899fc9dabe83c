/*
 * On start, gives arma to the Inventario of the object tagged Player as its new weapon.
 */
using UnityEngine;

public class RunaArma : MonoBehaviour
{
    public GameObject arma;
    
    void Start()
    {
        GameObject jogador = GameObject.FindGameObjectWithTag("Player");
        Inventario inv = jogador.GetComponent<Inventario>();
        inv.SetNovaArma(arma);
    }
}
