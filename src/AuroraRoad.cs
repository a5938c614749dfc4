/*
 * A road entity made of points linked into a doubly linked chain through Previous and Next. When
 * saved, each neighbour is stored as its UniqueName. When loaded, that name is looked up through
 * LuaFunctions.FindEntityByExactID. If a neighbour does not exist yet, its name is kept as a
 * candidate, and Update tries the lookup again every frame until the link resolves, setting the
 * back link on the other road as well. Only the head of a chain, the road with no Previous, draws
 * the LineRenderer through the whole chain. A freshly placed head with no Next tries to attach
 * itself to a nearby chain end.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class AuroraRoad : Entity
{
    public AuroraRoad Previous;
    public AuroraRoad Next;
    public LineRenderer renderer;
    public bool Linking = true;
    public string NextCand;
    public string PrevCand;

    [System.Serializable]
    public class AuroraRoadSerializableRepresentation : EntityStringRepresentation
    {
        public string Name;
        public string UniqueName;
        public string ID;
        public Vector2 pos;
        public Quaternion Rot;

        public System.String Next;
        public System.String Previous;
        /// <summary>
        /// Neighbours are stored by UniqueName only when they are set; a missing neighbour leaves
        /// that field at its default.
        /// </summary>
        public AuroraRoadSerializableRepresentation(AuroraRoad template, string parent)
        {

            thisType = EntityType.AuroraRoad;
            UniqueName = template.UniqueName;
            pos = template.transform.position;
            Rot = template.transform.rotation;
            ID = template.ID;
            Debug.Log("Writing rep for AuroraRoad" + UniqueName);
            if (template.Next != null)
            {
                Debug.Log("Writing next for AuroraRoad" + UniqueName);
                Next = template.Next.UniqueName;
            }
            if (template.Previous != null)
            {
                Debug.Log("Writing prev for AuroraRoad" + UniqueName);
                Previous = template.Previous.UniqueName;
            }
        }
    }

    public override string SaveToFile(string ParentName, string DataPath = "def")
    {
        
        if (DataPath == "def")
        {
            DataPath = Core.DataPath;
        }
        // A DataPath of "def" stands for Core.DataPath. The parent directory is created before the
        // JSON is written so the write has a folder to go into.
        Directory.CreateDirectory(DataPath +  GenParentName(ParentName));
        File.WriteAllText(DataPath + GetFileName(ParentName), JsonUtility.ToJson(new AuroraRoadSerializableRepresentation(this, GenParentName(ParentName) + "/")));
        return base.SaveToFile(ParentName, "def");
    }
    public override void LoadFromFile(string Filename, string DataPath = "def")
    {
        
        // The Filename argument goes straight to JsonUtility.FromJson, so it must hold the JSON
        // text itself, not a path.
        FillFromRepresentation(JsonUtility.FromJson<AuroraRoadSerializableRepresentation>(Filename));
        base.LoadFromFile(Filename, "def");
    }
    public void FillFromRepresentation(AuroraRoadSerializableRepresentation template)
    {
        this.ID = template.ID;
        UniqueName = template.UniqueName;
        transform.position = template.pos;
        transform.rotation = template.Rot;
        // Loaded roads take their links from the saved data, so automatic proximity linking is
        // switched off for them.
        Linking = false;
        Next = LuaFunctions.FindEntityByExactID(template.Next) as AuroraRoad;
        if (Next != null)
        {
            Next.Previous = this;
        }
        else
        {
            // The neighbour is not registered yet, so its name is kept and Update retries the
            // lookup.
            NextCand = template.Next;
        }
        
        Previous = LuaFunctions.FindEntityByExactID(template.Previous) as AuroraRoad;
        if (Previous != null)
        {
            Previous.Next = this;
        }
        else
        {
            PrevCand = template.Previous;
        }
        Initialized = true;
        Core.Main.AddEntityToBase(this);

    }
    /// <summary>
    /// Counts this road and every road after it by recursing along Next. For a chain A to B to C,
    /// A.GetLength() returns 3 and B.GetLength() returns 2.
    /// </summary>
    public int GetLength(int count = 0)
    {
        count++;
        if (Next != null)
        {
            count = Next.GetLength(count);
        }
        return count;
    }
    /// <summary>
    /// Pass null to start a new list. The result runs from this road to the tail, in chain order.
    /// </summary>
    public List<AuroraRoad> GetAllNext(List<AuroraRoad> auroraRoads)
    {
        if (auroraRoads == null)
        {
            auroraRoads = new List<AuroraRoad>();
        }
        auroraRoads.Add(this);
        if (Next != null)
        {
            Next.GetAllNext(auroraRoads);
        }
        return auroraRoads; 
    }
    /// <summary>
    /// Attaches this road after the first road found that has no Next and lies within 200 units.
    /// The search order is whatever FindObjectsOfType returns, not the nearest candidate.
    /// </summary>
    public void Link()
    {
        if (Previous == null)
        {
            var candidates = GameObject.FindObjectsOfType<AuroraRoad>();
            foreach (AuroraRoad candidate in candidates)
            {
                if (candidate != this && candidate.Next == null && Vector3.Distance(candidate.transform.position, transform.position) < 200f)
                {
                    candidate.Next = this;
                    Previous = candidate; 
                    break;
                }
            }
        }
    }
    private void Update()
    {
        // Resolves a pending Next link every frame until the named entity appears, then sets the
        // back link on it.
        if (Next == null && NextCand != "")
        {
            Next = LuaFunctions.FindEntityByExactID(NextCand) as AuroraRoad;
            if (Next != null)
            {
                Next.Previous = this;
            }
        }
        if (Previous == null)
        {
            if (PrevCand != "")
            {
                Previous = LuaFunctions.FindEntityByExactID(PrevCand) as AuroraRoad;
                if (Previous != null)
                {
                    Previous.Next = this;
                }
            }
            // Only a head with a successor draws the line. For the chain A to B to C, head A sets
            // positionCount to 3 and uses the three positions in order.
            if (Next != null)
            {
                renderer.enabled = true;
                List<AuroraRoad> points = GetAllNext(null);
                Vector3[] positions = new Vector3[points.Count];
                for (int i = 0; i < positions.Length; i++)
                {
                    positions[i] = points[i].transform.position;
                }
                renderer.positionCount = positions.Length;
                renderer.SetPositions(positions);
                    
            }
            else
            {
                if (Linking)
                {
                    Link();
                }
            }
        }
        else
        {
            // Roads that have a Previous hide their own renderer, so each chain is drawn once, by
            // its head.
            renderer.enabled = false; 
        }
    }
}
