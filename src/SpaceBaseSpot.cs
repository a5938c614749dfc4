/*
 * A space base spot entity that can be marked as taken, saved as JSON under a folder named from
 * its parent. SaveToFile creates that folder, writes the spot's representation to its file, and
 * then continues with the Entity save. LoadFromFile fills the spot from a representation and then
 * runs the Entity load.
 */
using System;
using UnityEngine;


public class SpaceBaseSpot : Entity
{
    public bool Taken;

    
    public override void Start()
    {
        base.Start();
    }

    public bool IsBlocked(){
        return false;
    }


    [Serializable]
    public class SpaceBaseSpotSerializableRepresentation : EntityStringRepresentation
    {
        public string Name;
        public string UniqueName;
        public string ID;
        public Vector2 pos;
        public Quaternion Rot;
        public float Scale;
        public float MaxHealth;
        public float CurrentHealth;
        public bool CanInteract;
        public float Distance;
        public string SequenceToLaunch;
        public string Graphics;

        /// <summary>
        /// Only ID, position, rotation, scale, name and health are copied; CurrentHealth is written as
        /// MaxHealth, so damage is not saved.
        /// </summary>
        public SpaceBaseSpotSerializableRepresentation(SpaceBaseSpot template, string parent)
        {
            thisType = EntityType.SpaceBaseSpot;
            UniqueName = template.UniqueName;
            ID = template.ID;
            pos = template.transform.position;
            Rot = template.transform.rotation;
            MaxHealth = template.MaxHealth;
            CurrentHealth = MaxHealth;

            Scale = template.Scale;

        }
    }

    /// <summary>
    /// Name, interaction fields, graphics and MaxHealth in the representation are not applied here;
    /// only ID, unique name, position, rotation, current health and scale are.
    /// </summary>
    public void FillFromRepresentation(SpaceBaseSpotSerializableRepresentation template){
        ID = template.ID;
        UniqueName = template.UniqueName;
        transform.position = template.pos;
        transform.rotation = template.Rot;
        CurrentHealth = template.CurrentHealth;
        Scale = template.Scale;

        // The collider radius follows Scale, so the object must carry a CircleCollider2D.
        GetComponent<CircleCollider2D>().radius = Scale;
    }

    public override string SaveToFile(string ParentName, string DataPath = "def")
    {
        if (DataPath == "def") { DataPath = Core.DataPath; }
        // The parent's folder is created first; CreateDirectory does nothing when it already
        // exists.
        System.IO.Directory.CreateDirectory(DataPath + GenParentName(ParentName));

        System.IO.File.WriteAllText(DataPath + GetFileName(ParentName), JsonUtility.ToJson(new SpaceBaseSpotSerializableRepresentation(this, GenParentName(ParentName) + "/")));

        return(base.SaveToFile(ParentName));
    }

    public override void LoadFromFile(string Filename, string DataPath = "def")
    {
        FillFromRepresentation(JsonUtility.FromJson<SpaceBaseSpotSerializableRepresentation>(Filename));
        base.LoadFromFile(Filename);
    }


}
