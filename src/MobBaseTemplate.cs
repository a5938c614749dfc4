/*
 * Holds settings for a mob base: name, hostility list, boss phases, health and regeneration, spawn
 * parameters and limits, movement, graphics, interaction and equipped items. Saving uses the
 * inherited GetImage, so the object's own fields are written directly. Loading goes through
 * FillFromJson, which overwrites the fields and then swaps each equipped item for the database
 * entry with the same ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

[Serializable]
public class MobBaseTemplate : EntityTemplate, Damageable
{
    public string Name;
    public List<string> AgressiveTowards = new List<string>();
    public bool Boss;
    public List<string> Phases = new List<string>();
    public float Health;
    public List<SpawnParams> Params = new List<SpawnParams>();
    public float RegenRate;
    public float RegenDelay;
    public List<ItemTemplate>  Equiped = new List<ItemTemplate>();
    public int MaxMobs;
    public int SpawnAttempts;
    public float SpawnDelay;
    public bool BlocksBaseBuilding;
    public float Speed;
    public float RotSpeed;
    public string Graphics;
    public float DistanceToInteract;
    public string SpecialUpdate;
    public bool Interactable;
    public string Interaction;


    public MobBaseTemplate(){

    }
    public class MobBaseTemplateRepresentation
    {
        public string ID;
        public float Scale;
        public string Name;
        public List<string> AgressiveTowards = new List<string>();
        public bool Boss;
        public List<string> Phases = new List<string>();
        public float Health;
        public List<SpawnParams> Params = new List<SpawnParams>();
        public float RegenRate;
        public float RegenDelay;
        public List<string> EquipedLinks = new List<string>();
        public int MaxMobs;
        public int SpawnAttempts;
        public float SpawnDelay;
        public bool BlocksBaseBuilding;
        public float Speed;
        public float RotSpeed;
        public string Graphics;
        public float DistanceToInteract;
        public string SpecialUpdate;
        public bool Interactable;
        public string Interaction;
    }

    public void Damage(float f){

    }

    public void Repair(float f){

    }

    public override object GetImage(){
        return(this);
    }

    public override void LoadFromFile(string path)
    {
        string data = File.ReadAllText(path);
        FillFromJson(data);
    }

    public void FillFromJson(string data){
        // After the overwrite, Equiped holds items rebuilt from the JSON that serve only as ID
        // keys. Each is replaced in place by the item database entry, so the count and order stay
        // the same and the item database must be loaded before mob bases.
        JsonUtility.FromJsonOverwrite(data, this);
        for(int i = 0; i < Equiped.Count; i++){
            Equiped[i] = (DatabaseCollection.Main.itemTemplates.GetItemFromID(Equiped[i].ID));
        }
    }

    public override string ToString()
    {
        return("MB_" + ID);
    }

}
