/*
 * Tracks map exploration on a grid in which each cell covers 100 by 100 world units, keeping one
 * fog state per cell in a dictionary keyed by cell coordinates. Start fills a StartWidth by
 * StartHeight block of Unknown cells centred on the origin, reveals a few cells there, and tells
 * the assigned mesh to redraw. Each frame, while a player person exists, the cells around its host
 * entity are marked Visited. The mesh is redrawn only when an existing cell changes from Unknown
 * to Visited.
 */
using System.Collections.Generic;
using UnityEngine;

public class FogOfWar : MonoBehaviour
{
    protected static FogOfWar _Main;
    public static FogOfWar Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindObjectOfType<FogOfWar>();
            }
            return _Main;
        }
    }
    [SerializeField]
    public Dictionary<Vector2Int, FogState>Map = new Dictionary<Vector2Int, FogState>();

    public FogOfWarMesh MeshToRedraw;

    public enum FogState
    {
        Unknown,
        Visited,
        InView
    }

    public int StartWidth = 500;
    public int StartHeight = 300;

    public FogState GetFogState(Vector2 pos)
    {
        // The casts truncate toward zero, so every coordinate from -99 to 99 falls in cell 0. For
        // example, (250, -150) maps to cell (2, -1).
        var cellPos = new Vector2Int((int)(pos.x / 100), (int)(pos.y / 100));
        if ( Map.ContainsKey(cellPos))
        {
            return Map[cellPos];
        }
        return FogState.Unknown;
    }

    public void MarkAsVisited(Vector2 pos, float radius)
    {
        var cellPos = new Vector2Int((int)(pos.x / 100), (int)(pos.y / 100));
        // Only the whole-cell part of the radius counts. A radius of 200 gives 2, 150 gives 1, and
        // anything under 100 gives 0, which marks nothing because of the strict test below.
        var cellRadius = (int)(radius / 100);
        bool needToUpdate = false;
        for (int x = -cellRadius; x < cellRadius + 1; x++)
        {
            for (int y = -cellRadius; y < cellRadius + 1; y++)
            {
                // The comparison is strict. With cellRadius 2 this marks the 3x3 block around the
                // centre, and (2,0) is excluded. With cellRadius 1 only the centre cell is marked.
                if (x * x + y * y < cellRadius * cellRadius)
                {
                    var cell = cellPos + new Vector2Int(x, y);
                    if (Map.ContainsKey(cell))
                    {
                        if (Map[cell] == FogState.Unknown) needToUpdate = true;
                        Map[cell] = FogState.Visited;
     
                    }
                    else
                    {
                        // A cell created here starts as Visited and does not set needToUpdate, so
                        // it alone never triggers a redraw.
                        CreateTile(cell, FogState.Visited);
                    }
                }
            }
        }
        if (needToUpdate) UpdateVisibility();
    }

   
    public void UpdateVisibility()
    {
        MeshToRedraw.RedrawFog();
    }

    public void CreateTile(Vector2Int pos, FogState mode = FogState.Unknown)
    {
        // An existing cell is never overwritten, so calling this on a known position keeps its
        // current state.
        if (Map.ContainsKey(pos)) return;
        Map.Add(pos, mode);
        
    }

    // Start is called before the first frame update
    void Start()
    {
        _Main = this;
        // The range is inclusive at both ends: StartWidth 500 yields x from -250 to 250, which is
        // 501 columns.
        for (int x = -StartWidth/2; x < StartWidth/2+1; x++)
        {
            for (int y = -StartHeight/2; y < StartHeight/2+1; y++)
            {
                CreateTile(new Vector2Int(x,y));
            }
        }

       
        // A radius of 100 gives cellRadius 1, so this call marks only cell (0,0). Cells (0,1) and
        // (0,2) are set directly, and the redraw happens unconditionally.
        MarkAsVisited(new Vector2(0, 0), 100f);
        Map[new Vector2Int(0,0)] = FogState.Visited;
        Map[new Vector2Int(0, 1)] = FogState.Visited;
        Map[new Vector2Int(0, 2)] = FogState.Visited;
        UpdateVisibility();
    }

    // Update is called once per frame
    void Update()
    {
        
        // No cells are revealed until both the player controller and its person exist.
        if (PlayerController.Main != null && PlayerController.Main.person!=null)
        {
            MarkAsVisited(PlayerController.Main.person.Container.HostEntity.transform.position, 200f);
        }
    }
}
