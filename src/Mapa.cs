/*
 * Shows a coin-unlockable map's mesh with its own material once unlocked and with matBloqueado
 * while locked. The original material is captured in Awake, before Start calls DesbloquearVisual
 * through ItemDesbloqueavel.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class Mapa : ItemDesbloqueavel
{
    private Material matOriginal;
    private MeshRenderer meshRenderer;

    private void Awake()
    {
        meshRenderer = GetComponent<MeshRenderer>();
        // Captured before any swap so that unlocking can restore it.
        matOriginal = meshRenderer.material;
    }

    protected override void DesbloquearVisual()
    {
        if (desbloqueado)
        {
            meshRenderer.material = matOriginal;
        }
        else
        {
            meshRenderer.material = matBloqueado;
        }
    }
}
