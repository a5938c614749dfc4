using System.Collections.Generic;
using UnityEngine;

public class FogOfWarMesh : MonoBehaviour
{
    Mesh mesh;
    MeshFilter meshFilter;
    Vector3[] newVertices;
    
    int[] newTriangles;

    List<Vector3> GetSquareVert(Vector3 pos)
    {
        return new List<Vector3>() { pos + new Vector3(0, 0, 0), pos + new Vector3(1, 0, 0), pos + new Vector3(0, 1, 0), pos + new Vector3(1, 1, 0) };
    }

    List<int> GetSquareTriangle(int shift)
    {
        return new List<int>() { shift, shift + 2, shift + 1, shift + 2, shift + 3, shift + 1 };
    }

    /// <summary>
    /// Builds a grid of quads that covers every cell not yet visited; visited cells get no
    /// triangles, so the fog has a hole there.
    /// </summary>
    public void RedrawFog()
    {
        FogOfWar fog = GetComponent<FogOfWar>();
        
        List<Vector3> vertices = new List<Vector3>();

        int ind = 0;

        // Vertex grid is (StartWidth+1) by (StartHeight+1) points, laid out column by column with
        // j varying fastest.
        for (int i = -fog.StartWidth / 2; i < fog.StartWidth / 2 + 1; i++)
            for (int j = -fog.StartHeight / 2; j < fog.StartHeight / 2 + 1; j++)
            {                
                // Corners sit half a cell off the integer centre and are scaled by 100, so with
                // StartWidth 4 the x values run from -250 to 150.
                vertices.Add(new Vector3(i - 0.5f,j - 0.5f) * 100);
                ind++;
            }

        int triangleCount = fog.StartHeight * fog.StartWidth * 6;
        
        int[] triangles = new int[triangleCount];

        int triangleIndex = 0;
        int vertexIndex = 0;

        for (int i = 0; i < fog.StartWidth; i++)
        {
            for (int j = 0; j < fog.StartHeight; j++)
            {
                // Asks for the cell under the quad's centre, half a cell from its lower-left corner.
                if (fog.GetFogState(vertices[vertexIndex] + new Vector3(50, 50)) == FogOfWar.FogState.Visited)
                {
                    // Leaves these six indices at zero, which makes a degenerate triangle that
                    // draws nothing.
                    triangleIndex += 6;
                    vertexIndex++;
                    continue;
                }

                // Each column holds StartHeight+1 vertices, so vertexIndex+StartHeight+1 is the
                // same corner one column to the right.
                triangles[triangleIndex] = vertexIndex;
                triangles[triangleIndex + 3] = triangles[triangleIndex + 2] = vertexIndex + 1;
                triangles[triangleIndex + 4] = triangles[triangleIndex + 1] = vertexIndex + fog.StartHeight + 1;
                triangles[triangleIndex + 5] = vertexIndex + fog.StartHeight + 2;

                triangleIndex += 6;
                vertexIndex++;
            }
            // Skips the top vertex of the column, which starts no cell, so vertexIndex lands on the
            // first vertex of the next column.
            vertexIndex++;
        }

        // One mesh is kept and refilled on each redraw; 32-bit indices hold the whole grid (about
        // 150,000 vertices at 500 by 300 cells).
        if (mesh == null) mesh = new Mesh();
        mesh.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;

        meshFilter = gameObject.GetComponent<MeshFilter>();
        meshFilter.mesh = mesh;

        mesh.vertices = vertices.ToArray();
        mesh.triangles = triangles;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
