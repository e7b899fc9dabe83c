/*
 * Turns the magnet pickup trigger collider on or off, and at Start applies whatever ativado was
 * set to.
 */
using UnityEngine;

public class LootIma : MonoBehaviour
{
    public SphereCollider trigger;
    public bool ativado;

    void Start()
    {
        AtivarIma(ativado);
    }

    public void AtivarIma(bool ativar)
    {
        ativado = ativar;
        if(ativado)
            trigger.enabled = true;
        else
            trigger.enabled = false;
    }
}
