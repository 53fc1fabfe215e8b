using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class HexTile : MonoBehaviour {

    private Mesh mesh;

    // Use this for initialization
    void Start ()
    {
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        // Reading .mesh gives this object its own copy of a shared mesh, so later edits do not
        // reach other objects using it.
        mesh = meshFilter.mesh;

        if (mesh == null)
        {
            mesh = new Mesh();
            mesh.name = "Curve Line Mesh";
            meshFilter.mesh = mesh;
        }

        // .materials likewise returns per-renderer copies.
        Material[] mats = GetComponent<MeshRenderer>().materials;
        for (int i = 0; i < mats.Length; i++)
        {
            // Materials without a main texture are skipped without a warning.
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

    }
}
