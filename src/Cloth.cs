/*
 * Animates a mesh as a wave. The first Update caches the mesh's vertices as a rest pose. Every
 * frame after that rebuilds the vertex heights from this pose plus time-based sine offsets, then
 * recalculates the normals.
 */
using UnityEngine;

public class Cloth : MonoBehaviour
{
    private Vector3[] baseHeight;
    public bool useOriginal = false;
    public float scale = 0.3f;
    public float speed = 2f;

    void Start()
    {

    }
    void Update()
    {
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        // Caching the vertices only once stops the offsets from piling up. Each frame starts again
        // from the rest positions rather than from last frame's output.
        if (baseHeight == null) baseHeight = mesh.vertices;
        Vector3[] vertices = new Vector3[baseHeight.Length];
        for (int i = 0; i < vertices.Length; i++)
        {
            Vector3 vertex = baseHeight[i];
            // With useOriginal set, there is one sine wave at full scale. Otherwise two sine waves
            // at half scale are added together, so the peak height still comes to scale.
            if (useOriginal) vertex.y += Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z) * scale;
            else vertex.y += Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y) * (scale * 0.5f) + Mathf.Sin(Time.time * speed + baseHeight[i].z + baseHeight[i].y) * (scale * 0.5f);
            vertices[i] = vertex;
        }
        mesh.vertices = vertices;
        mesh.RecalculateNormals();

        Destroy(GetComponent<MeshCollider>());

    }
}
