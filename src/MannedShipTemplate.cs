/*
 * Pairs a ship template with a person template and saves them by link instead of inline. GetImage
 * swaps in MannedShipRepresentation, which stores the ship and the person as their ToString links.
 * LoadFromFile reads that shape back, and Fill resolves the links through the ship and people
 * databases, so those databases must be loaded before this template.
 */
using System;
using UnityEngine;
using System.IO;

[Serializable]
public class MannedShipTemplate : EntityTemplate
{
    public ShipTemplate ship;
    public PersonTemplate person;
    public float TechnologicalLevel;
    public string Description;

    public string SequenceToLaunch;
    public string MapToStart;
    

    public MannedShipTemplate(){
        
    }
    public class MannedShipRepresentation{
        public string ID;
        public string ShipLink;
        public string PersonLink;
        public string Tags;
        public float TechnologicalLevel;
        public string Description;
        public string SequenceToLaunch;
        public string MapToStart;

        public MannedShipRepresentation(MannedShipTemplate sh){
            ID = sh.ID;
            // Both ship and person must be set before saving, since ToString is called on each
            // with no fallback.
            ShipLink = sh.ship.ToString();
            PersonLink = sh.person.ToString();
            Tags = sh.Tags;
            TechnologicalLevel = sh.TechnologicalLevel;
            Description = sh.Description;
            SequenceToLaunch = sh.SequenceToLaunch;
            MapToStart = sh.MapToStart;
        }
    }

    public void Fill(MannedShipRepresentation rep){
        // Scale is not part of the representation, so a loaded template keeps Scale at 1.
        ID = rep.ID;
        Tags = rep.Tags;
        ship = DatabaseCollection.Main.shipTemplates.GetShipFromLink(rep.ShipLink);
        person = DatabaseCollection.Main.peopleTemplates.GetPersonFromLink(rep.PersonLink);
        TechnologicalLevel = rep.TechnologicalLevel;
        Description = rep.Description;
        SequenceToLaunch = rep.SequenceToLaunch;
        MapToStart = rep.MapToStart;
    }

    public override object GetImage(){
        return(new MannedShipRepresentation(this));
    }

    public override void LoadFromFile(string path)
    {
        MannedShipRepresentation rep = JsonUtility.FromJson<MannedShipRepresentation>(File.ReadAllText(path));
        Fill(rep);
    }

    public override string ToString()
    {
        return("MSH_"+ID);
    }

}
