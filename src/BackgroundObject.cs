/*
 * Builds a decorative backdrop entity. FillFromTemplate and LoadFromFile both instantiate the
 * sprite prefab from the graphics database as a child on layer 12 and apply a uniform scale.
 * SaveToFile writes a snapshot class as JSON. An object made from a template gets a collider, a
 * random depth offset and a random spin. A loaded object gets the saved position and rotation
 * instead. Both save and load end by calling Entity for the returned path and the base loading.
 */
using UnityEngine;

public class BackgroundObject : Entity //Просто фоновый объект
{
    private class BGSerializedRepresentation : EntityStringRepresentation
    {
        public string ID;
        public string UniqueName;
        public Vector3 pos;
        public Quaternion Rot;
        public string Sprite;
        public float Scale = 1;

        public BGSerializedRepresentation(BackgroundObject dec)
        {
            this.ID = dec.ID;
            this.UniqueName = dec.UniqueName;
            this.pos = dec.transform.position;
            this.Rot = dec.transform.rotation;
            this.Sprite = dec.Sprite;
            this.Scale = dec.Scale;
            this.thisType = EntityType.Background;
        }
    }

    public string Sprite;
    public Collider2D Col;

    public void FillFromTemplate(BackgroundTemplate template)
    {
        ID = template.ID;
        Scale = template.Scale;
        GameObject g = Instantiate(DatabaseCollection.Main.graphics.GetGraphics(template.Graphics, SpriteType.BackgroundObject));
        Sprite = template.Graphics;
        g.transform.position = transform.position;
        g.transform.SetParent(transform);
        g.layer = 12;
        transform.localScale = Vector3.one * Scale;
        g.AddComponent<CircleCollider2D>();
        // Pushes the object a random 20 to 150 units along z; the saved position keeps this z, so
        // a reload restores the same depth.
        transform.position += Vector3.forward * Random.Range(20f, 150f);
        // Integer Random.Range excludes its upper bound, so the spin is a whole degree from 0 to
        // 359.
        transform.Rotate(0, 0, Random.Range(0, 360));
    }

    public override string SaveToFile(string ParentName, string DataPath = "def") //парент - обычно название локации; для доков название документа. Короче путь.
    {
        if (DataPath == "def") DataPath = Core.DataPath;
        // The file lands at DataPath/parent/ENT_<UniqueName>.entity_inst, the relative part coming
        // from GetFileName; the base call returns that relative part.
        System.IO.File.WriteAllText(DataPath + GetFileName(ParentName), JsonUtility.ToJson(new BGSerializedRepresentation(this)));
        return base.SaveToFile(ParentName, "def");
    }

    public override void LoadFromFile(string Filename, string DataPath = "def")
    {
        // The Filename argument is itself parsed as the JSON text, not read from disk.
        var ds = JsonUtility.FromJson<BGSerializedRepresentation>(Filename);
        ID = ds.ID;
        UniqueName = ds.UniqueName;
        Sprite = ds.Sprite;
        var G = Instantiate(DatabaseCollection.Main.graphics.GetGraphics(ds.Sprite, SpriteType.BackgroundObject));
        G.transform.position = transform.position;
        G.transform.SetParent(transform);
        G.layer = 12;
        // A stored scale of 0 is read as 1, so the object never collapses to zero size.
        if (ds.Scale == 0) ds.Scale = 1;
        Scale = ds.Scale;
        // Outside edit mode a loaded backdrop gets no collider, so physics overlap queries don't
        // hit its graphics.
        if (Core.Main.IsInEditMode) G.AddComponent<CircleCollider2D>();
        transform.localScale = Vector3.one * Scale;
        transform.position = ds.pos;
        transform.rotation = ds.Rot;
        base.LoadFromFile(Filename);
    }

    void Update()
    {
    }
}
