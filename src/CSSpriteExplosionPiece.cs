/*
 * One flying fragment. Initialize builds a mesh from a shape whose first point is the centre, sets
 * the outward direction and starts a coroutine. The coroutine first moves the piece outward in
 * small steps, then shrinks it to nothing while pushing it farther, and finally destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CSSpriteExplosionPiece : MonoBehaviour
{
    public Vector2 Direction;
    public void Initialize(List<Vector2> shape,float Scale)
    {
        // The sum of the two outer points points from the centre through the middle of the slice,
        // so the piece moves away from the centre.
        Direction = (shape[1] + shape[2]).normalized;
        GenerateMesh(shape,Scale);
        StartCoroutine("Evolute");
    }
    
    IEnumerator Evolute()
    {
        Vector3 scale = transform.localScale;
        Vector3 randomdir = Random.insideUnitSphere;
        // First phase: about 10 steps of 0.03 units each.
        for (float i = 0; i < 1; i += 0.1f)
        {
            transform.position += (Vector3)Direction * 0.03f;
            yield return new WaitForSeconds(0.01f);
        }
        yield return new WaitForSeconds(0.1f);
        for (float i = 0; i < 1; i += 0.02f)
        {
            transform.localScale = scale * (1f - i);
            // The step falls off as exp(1 - 10i): 0.2 * e is about 0.54 at i = 0, and about 0.004
            // by i = 0.5. A random 0 to 1 factor makes the speed jitter.
            transform.position += (Vector3)Direction * 0.2f * Mathf.Exp(-i * 10 + 1) * Random.Range(0f, 1f);
            yield return new WaitForSeconds(0.01f);
        }

        Destroy(gameObject);
    }
    public void GenerateMesh(List<Vector2> shape,float scale)
    {
        List<Vector3> vertices = new List<Vector3>();
        List<Vector2> UV = new List<Vector2>();
        List<int> indexes = new List<int>();
        vertices = new List<Vector3>();
        for (int i = 2; i < shape.Count; i++)
        {
            vertices.Add((Vector3)shape[0]*scale);
            Vector2 b = shape[i - 1]*scale;
            Vector2 c = shape[i]*scale;
            vertices.Add((Vector3)b);
            vertices.Add((Vector3)c);
            Vector2 center = new Vector2(0.5f,0.5f);
            UV.Add(shape[0]-center);
            UV.Add(shape[i-1]-center);
            UV.Add(shape[i]-center);
            indexes.Add( 0);
            // Indexes are added as 0, i, i-1, which reverses the shape's point order; this sets
            // the triangle's winding and so which face is drawn.
            indexes.Add( i);
            indexes.Add( i - 1);
        }
        Mesh mesh = new Mesh();
        // The new mesh is assigned before it is filled, and because the filter refers to that same
        // mesh object, the later writes still show.
        GetComponent<MeshFilter>().sharedMesh = mesh;
        mesh.Clear();

        mesh.vertices=vertices.ToArray();
        mesh.triangles=indexes.ToArray();
        mesh.uv=UV.ToArray();
        mesh.RecalculateNormals();
    }
    
}
