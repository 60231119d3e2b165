using UnityEngine;

[RequireComponent (typeof(MeshFilter))]
[RequireComponent (typeof(MeshRenderer))]

public class MeshCombiner : MonoBehaviour
{
    public Material material;
    /// <summary>
    /// Run from the component's context menu.
    /// </summary>
    [ContextMenu("Combine")]
    void Combine ()
    {
        // Moves the root to the origin while combining; restored after. The root's world-to-local
        // matrix bakes the vertices relative to it, so its rotation and scale are not applied twice.
        Vector3 oldPos = transform.position;
        transform.position = Vector3.zero;
        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter> ();
        CombineInstance[] combine = new CombineInstance[meshFilters.Length];
        for (int i = 0; i < meshFilters.Length; i++)
        {
            combine[i].mesh = meshFilters[i].sharedMesh;
            combine[i].transform = transform.worldToLocalMatrix * meshFilters[i].transform.localToWorldMatrix;
            // This also catches this object's own MeshFilter, which is why the root is re-enabled
            // at the end.
            meshFilters[i].gameObject.active = false;
        }
        // A fresh mesh replaces whatever a previous combine left.
        transform.GetComponent<MeshFilter>().mesh = new Mesh();
        transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
        transform.GetComponent<MeshRenderer>().material = material;
        transform.position = oldPos;
        transform.gameObject.active = true;
    }
}
