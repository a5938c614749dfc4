/*
 * Builds a static scene decoration on layer 8 with a circle collider, either from a template with
 * a random spin or from saved JSON. It saves a snapshot that includes its tags. Unlike a backdrop
 * it always gets its collider, and its saved position is two-dimensional.
 */
using UnityEngine;

public class Decoration : Entity //Просто декорация
{
    private class DecorSerializedRepresentation : EntityStringRepresentation
    {
        public string ID;
        public string UniqueName;
        /// <summary>
        /// Stored as Vector2, so the z coordinate is dropped on save and comes back as 0 on load.
        /// </summary>
        public Vector2 pos;
        public Quaternion Rot;
        public string Sprite;
        public string Tags;
        public float Scale;

        public DecorSerializedRepresentation(Decoration dec)
        {
            this.ID = dec.ID;
            this.UniqueName = dec.UniqueName;
            this.pos = dec.transform.position;
            this.Rot = dec.transform.rotation;
            this.Scale = dec.Scale;
            this.Tags = dec.Tags;
            this.Sprite = dec.Sprite;
            this.thisType = EntityType.Decoration;
        }
    }

    public string Sprite;
    public Collider2D Col;

    public void FillFromTemplate(DecorationTemplate template)
    {
        ID = template.ID;
        GameObject g = Instantiate(DatabaseCollection.Main.graphics.GetGraphics(template.Graphics, SpriteType.Decoration));
        Sprite = template.Graphics;
        g.transform.position = transform.position;
        g.transform.SetParent(transform);
        g.layer = 8; //для камшотов
        g.AddComponent<CircleCollider2D>(); //просто для нее летать нельзя. так что коллайдер статичный
        // Integer Random.Range gives a whole-degree spin from 0 to 359.
        transform.Rotate(0, 0, Random.Range(0, 360));
        Scale = template.Scale;
        transform.localScale = Vector3.one * Scale;
    }


    public override string SaveToFile(string ParentName, string DataPath = "def") //парент - обычно название локации; для доков название документа. Короче путь.
    {
        if (DataPath == "def") DataPath = Core.DataPath;
        // Writes to DataPath/parent/ENT_<UniqueName>.entity_inst, and the base call returns that
        // path without DataPath.
        System.IO.File.WriteAllText(DataPath + GetFileName(ParentName), JsonUtility.ToJson(new DecorSerializedRepresentation(this)));
        return base.SaveToFile(ParentName, "def");
    }

    public override void LoadFromFile(string Filename, string DataPath = "def")
    {
        if (DataPath == "def") DataPath = Core.DataPath;
        // The Filename argument holds the JSON text itself.
        var ds = JsonUtility.FromJson<DecorSerializedRepresentation>(Filename);
        ID = ds.ID;
        UniqueName = ds.UniqueName;
        Sprite = ds.Sprite;
        var G = Instantiate(DatabaseCollection.Main.graphics.GetGraphics(Sprite, SpriteType.Decoration));
        G.transform.position = transform.position;
        G.transform.SetParent(transform);
        G.layer = 8; //для камшотов
        G.AddComponent<CircleCollider2D>(); //просто для нее летать нельзя. так что коллайдер статичный
        transform.position = ds.pos;
        transform.rotation = ds.Rot;
        transform.localScale = Vector3.one * ds.Scale;
        this.Scale = ds.Scale;
        // Restores the pipe-separated tag list that Entity.CheckTag reads.
        Tags = ds.Tags;
        base.LoadFromFile(Filename, "def");
    }

    void Update()
    {
    }
}
