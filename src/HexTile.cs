/*
 * Builds a flat unit hexagon on its MeshFilter when it starts. Start takes the filter's mesh and
 * creates and assigns a new one if none comes back. It then warns about any material whose main
 * texture does not use Repeat wrapping, and fills the mesh through RebuildMesh.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class HexTile : MonoBehaviour {

    private Mesh mesh;

    // Use this for initialization
    void Start ()
    {
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        mesh = meshFilter.mesh;

        if (mesh == null)
        {
            mesh = new Mesh();
            mesh.name = "Curve Line Mesh";
            meshFilter.mesh = mesh;
        }

        Material[] mats = GetComponent<MeshRenderer>().materials;
        for (int i = 0; i < mats.Length; i++)
        {
            if (mats[i].mainTexture != null && mats[i].mainTexture.wrapMode != TextureWrapMode.Repeat)
            {
                Debug.LogWarning("Main texture of " + mats[i].name + " should have 'Repeat' wrap mode");
            }
        }
        // 重绘mesh
        RebuildMesh();
    }

    /// <summary>
    /// 重绘网格
    /// </summary>
    private void RebuildMesh()
    {
        // A flat hexagon of radius 1: the centre, then the six corners, and a triangle to each side.
        Vector3[] vertices = new Vector3[7];
        int[] triangles = new int[18];
        for (int i = 0; i < 6; i++)
        {
            float angle = i * Mathf.PI / 3f;
            vertices[i + 1] = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0);
            // triangles[i*3] stays 0, the centre, so side i is (0, next corner, corner i+1). For i
            // = 0 this gives (0, 2, 1), and i = 5 wraps to (0, 1, 6). That order is clockwise seen
            // from -z, which Unity renders as the front face.
            triangles[i * 3 + 1] = (i + 1) % 6 + 1;
            triangles[i * 3 + 2] = i + 1;
        }
        // Vertices go in first because assigning triangles checks their indices against the
        // current vertex count.
        mesh.vertices = vertices;
        mesh.triangles = triangles;
    }
}
