/*
 * Draws spheres of radius raio in corGizmos in the Scene view, either at this object or at every
 * transform in its hierarchy.
 */
using UnityEngine;

public class GizmosSpawn : MonoBehaviour
{
    public enum Tipo { This, Children }
    public float raio = 0.5f;
    public Color corGizmos = Color.red;
    public Tipo exibirEm = Tipo.Children;

    void OnDrawGizmos()
    {
        Gizmos.color = corGizmos;
        switch (exibirEm)
        {
            case Tipo.This:
                Gizmos.DrawSphere(transform.position, raio);
                break;
            case Tipo.Children:
                // GetComponentsInChildren includes this object's own Transform and all nested
                // descendants, so the parent also gets a sphere.
                Transform[] children = gameObject.GetComponentsInChildren<Transform>();
                foreach (Transform child in children)
                {
                    Gizmos.DrawSphere(child.position, raio);
                }
                break;
            default:
                break;
        }
    }
}
