/*
 * Builds a 1000-column strip mesh at start, whose top edge follows a sum of sines, then adds a
 * material, flat normals and a matching MeshCollider. Data is gathered in growable arrays and
 * converted to typed arrays for the mesh. adjustAnchor then positions the object from the screen
 * size.
 */
using System;
using UnityScript.Lang;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class TestMeshCollider : MonoBehaviour
{
    public Vector3[] vertices;
    public Vector2[] uvs;
    public int[] triangles;
    public Material mat;
    public Vector3[] normals;

    public virtual void Start()
    {
        float dis = 11f;
        Array vs = new Array();
        Array ts = new Array();
        Array us = new Array();
        float high = 200f;
        for (int i = 0; i < 1000; i++)
        {
            // Columns are 11 units apart, so x runs from 0 to 10989.
            float x = UnityBuiltins.parseFloat(i) * dis;
            float y = 0;
            float[] k = {8, 1500, 5000, 7500, 10000 };
            // Sine amplitudes total 8 × (1 + 10/π) ≈ 33.5, so tops stay within about 166.5 to
            // 233.5.
            float y2 = high + k[0] * (Mathf.Sin(x) + Mathf.Sin(x * k[1]) / 3.1415926F + Mathf.Sin(x * k[2]) * 2 / 3.1415926F + Mathf.Sin(x * k[3]) * 3 / 3.1415926F + Mathf.Sin(x * k[4]) * 4 / 3.1415926F);
            Vector3 bottom = new Vector3(x, y, 0);
            Vector3 top = new Vector3(x, y2, 0);
            if (i > 0)
            {
                // vl is the previous column's bottom, vl+1 its top, vl+2 and vl+3 the current
                // pair; i = 1 gives 0,1,3 and 0,3,2.
                int vl = i * 2 - 2;
                Array t = new Array(new[] { vl, vl + 1, vl + 3, vl, vl + 3, vl + 2 });
                ts = ts.Concat(t,new object[]{});
            }
            vs.Push(bottom);
            vs.Push(top);
            us.Push(new Vector2(UnityBuiltins.parseFloat(i) / 1000, 0));
            us.Push(new Vector2(UnityBuiltins.parseFloat(i) / 1000, 1));
        }
        // Logs the index count: 999 quads × 6 = 5994.
        Debug.Log(ts.length);
        Mesh mesh = new Mesh();
        ((MeshFilter)(GetComponent(typeof(MeshFilter)))).mesh = mesh;
        mesh.Clear();
        vertices = (Vector3[])(vs.ToBuiltin(typeof(Vector3)));
        uvs = (Vector2[])(us.ToBuiltin(typeof(Vector2)));
        triangles = (int[])(ts.ToBuiltin(typeof(int)));
        // Vertices must be set before triangles, whose indices are checked against the vertex
        // count.
        mesh.vertices = vertices;
        mesh.uv = uvs;
        mesh.triangles = triangles;
        gameObject.renderer.material = mat;
        normals = new Vector3 [vs.length];
        for (int i = 0; i < vs.length; i++)
        {
            normals[i] = Vector3.forward;
        }
        mesh.normals = normals;
        mesh.RecalculateBounds();
        mesh.Optimize();
        transform.gameObject.AddComponent(typeof(MeshCollider));
        ((MeshCollider)(transform.GetComponent(typeof(MeshCollider)))).sharedMesh = mesh;
        adjustAnchor();
    }

    public virtual void adjustAnchor()
    {
        float w = 100f;
        float h = 0;
        float d = 10f;
        Vector3 meshbound = new Vector3(w, h, d);
        // Horizontal centre, 60% up, 100 units deep, using integer division: 1024×768 gives (512,
        // 460).
        Vector3 position = new Vector3((Screen.width / 2), (Screen.height / 2 + Screen.height / 10), 100);
        position = Camera.mainCamera.ScreenToWorldPoint(position);
        transform.position = new Vector3(position.x - meshbound.x, position.y - meshbound.y, d);
    }

    public virtual void Update()
    {
    }
}
