/*
 * Merges the meshes of this object's children into a single mesh on this object's MeshFilter, then
 * hides the original child objects and reactivates this one. Each child's local position, rotation
 * and scale become its transform in the merged mesh.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class CombinaMeshes : MonoBehaviour
{
    void Start()
    {
        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        CombineInstance[] combine;
        int k = 0;
        // GetComponentsInChildren lists this object's own filter first; k skips it when it holds
        // no mesh.
        if (meshFilters[0].mesh == null)
        {
            combine = new CombineInstance[meshFilters.Length - 1];
            k = 1;
        }
        else
        {
            combine = new CombineInstance[meshFilters.Length];
        }

        for (int i = 0; i < combine.Length; i++)
        {
            combine[i].mesh = meshFilters[i + k].sharedMesh;
            combine[i].transform = Matrix4x4.TRS(
                meshFilters[i + k].transform.localPosition,
                meshFilters[i + k].transform.localRotation,
                meshFilters[i + k].transform.localScale);
            // Deactivating index 0 also hides this object, which is why it is reactivated at the
            // end.
            meshFilters[i + k].gameObject.SetActive(false);
        }

        // A fresh Mesh is assigned so the combined result does not write into an existing mesh.
        meshFilters[0].mesh = new Mesh();
        meshFilters[0].mesh.CombineMeshes(combine);
        transform.gameObject.SetActive(true);
    }
}
