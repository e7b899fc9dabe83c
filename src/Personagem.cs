/*
 * A character shown as unlockable. Awake caches the starting material of its first mesh.
 * DesbloquearVisual then shows that material on one or two meshes and unlocks the character's
 * runes in LojaRunas when unlocked, or shows matBloqueado otherwise.
 */
using UnityEngine;

public class Personagem : ItemDesbloqueavel
{
    Material matOriginal;

    public SkinnedMeshRenderer meshRenderer;
    public SkinnedMeshRenderer meshRenderer2;

    public int idPersonagem;

    LojaRunas lojaRunas;

    void Awake()
    {
        matOriginal = meshRenderer.material;
        // Requires an object tagged RunaManager that carries a LojaRunas component.
        lojaRunas = GameObject.FindGameObjectWithTag("RunaManager").GetComponent<LojaRunas>();
    }

    protected override void DesbloquearVisual()
    {
        if (desbloqueado) {
            meshRenderer.material = matOriginal;
            // The second mesh is optional and gets the same material as the first.
            if(meshRenderer2 != null) {
                meshRenderer2.material = matOriginal;
            }
            lojaRunas.DesbloquearRunasPersonagem(idPersonagem);
        } else {
            meshRenderer.material = matBloqueado;
            if (meshRenderer2 != null) {
                meshRenderer2.material = matBloqueado;
            }
        }
        
    }
}
