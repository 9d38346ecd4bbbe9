/*
 * Builds a flat grid mesh at start and animates it like a swaying curtain. Each vertex is backed
 * by a child object whose local position DOTween moves back and forth. Every frame, Update copies
 * those positions into the mesh vertices. The vertex list, the child list and the child names all
 * use the same index, row by row.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class Curtains : MonoBehaviour
{
    private Mesh mesh;
    private List<Vector3> _vertices = new List<Vector3>();
    private List<int> _triangles = new List<int>();
    private List<Vector2> _uv = new List<Vector2>();

    private List<Transform> _trans = new List<Transform>();
    /// <summary>
    /// Mesh width and height in local units; Density is the number of cells per side, giving
    /// (Density + 1)² vertices.
    /// </summary>
    public float Horizontal = 3.3f;
    public float Vertical = 5.77f;
    public int Density = 10;

    private void Start()
    {
        GetComponent<MeshFilter>().mesh = mesh = new Mesh();
        mesh.name = "Curtains Mesh";
        var dh = Horizontal / Density;
        var dv = Vertical / Density;
        for (int j = 0; j < Density + 1; j++)
        {
            for (int i = 0; i < Density + 1; i++)
            {
                _vertices.Add(new Vector3(dh * i, dv * j, 0));
                // The child is named with its vertex index, which is also its place in _trans and
                // _vertices.
                var go = new GameObject();
                go.AddComponent<Rigidbody>().useGravity = false;
                go.name = (j * (Density + 1) + i).ToString();
                go.transform.parent = transform;
                go.transform.localPosition = new Vector3(dh * i, dv * j, 0);
                // Row 0 stays still; row j sways right by 0.6·j/(Density+1), so with Density 10
                // the top row moves about 0.55 units. Delays grow with row and column to stagger
                // the motion, and -1 Yoyo loops run back and forth forever.
                if (j > 0)
                {
                    go.transform.DOLocalMove(go.transform.localPosition + new Vector3(0.6f * j / (Density + 1), 0, 0), 1.5f)
                        .SetDelay(j / 10f + i / 7f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
                }
                _trans.Add(go.transform);
            }
        }

        for (int j = 0; j < Density + 1; j++)
        {
            for (int i = 0; i < Density + 1; i++)
            {
                _uv.Add(new Vector2(i * 1.0f / Density, j * 1.0f / Density));
            }
        }

        for (int j = 0; j < Density; j++)
        {
            for (int i = 0; i < Density; i++)
            {
                // Two triangles per cell from its bottom-left, top-left, top-right and
                // bottom-right corners; Density 10 gives 100 cells and 600 indices.
                _triangles.Add(j * (Density + 1) + i);
                _triangles.Add((j + 1) * (Density + 1) + i);
                _triangles.Add((j + 1) * (Density + 1) + i + 1);
                _triangles.Add(j * (Density + 1) + i);
                _triangles.Add((j + 1) * (Density + 1) + i + 1);
                _triangles.Add(j * (Density + 1) + i + 1);
            }
        }

        mesh.vertices = _vertices.ToArray();
        mesh.triangles = _triangles.ToArray();
        mesh.uv = _uv.ToArray();
    }
    /// <summary>
    /// Copies each child's current local position into its vertex by index, then reassigns the
    /// whole vertex array.
    /// </summary>
    private void Update()
    {
        for (int i = 0; i < _vertices.Count; i++)
        {
            _vertices[i] = _trans[i].localPosition;
        }
        mesh.vertices = _vertices.ToArray();
    }
}
