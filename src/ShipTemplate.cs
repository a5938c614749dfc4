/*
 * Ship template made of a hull, an equipment list ordered by hull slot, and an inventory. Saving
 * goes through ShipRepresentation, which replaces each part with its link text and writes None for
 * empty parts. Loading reads that shape, and Fill resolves each link through the hull and item
 * databases. Check then fits the equipment list to the hull: it pads or trims the list to the slot
 * count and clears any item whose type differs from its slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

[Serializable]
public class ShipTemplate : EntityTemplate
{
    public HullTemplate Hull; 
    
    protected HullTemplate _Hull;
    public List<EquipmentTemplate> Equiped = new List<EquipmentTemplate>();
    public List<ItemTemplate> Inventory = new List<ItemTemplate>();


    /// <summary>
    /// The lists are new, but the item objects and the hull are shared with the origin; Tags and
    /// Scale are not copied.
    /// </summary>
    public ShipTemplate(ShipTemplate origin){
        ID = origin.ID;
        Inventory = new List<ItemTemplate>(origin.Inventory);
        Equiped = new List<EquipmentTemplate>(origin.Equiped);
        Hull = origin.Hull;
    }

    public ShipTemplate() {}


        public class ShipRepresentation{
        public string ID;
        public string HullLink;
        public List<string> EquipedLinks = new List<string>();
        public List<string> InventoryLinks = new List<string>();

        public ShipRepresentation(ShipTemplate sh){
            ID = sh.ID;
            // A ship with no hull saves "None", which loads back as no hull.
            HullLink = sh.Hull != null ? sh.Hull.ToString() : "None";
            foreach(EquipmentTemplate tmp in sh.Equiped){
                if (tmp != null){
                    EquipedLinks.Add(tmp.ToString());
                }else{
                    EquipedLinks.Add("None");
                }
            }
            foreach(ItemTemplate tmp in sh.Inventory){
                if (tmp != null){
                    InventoryLinks.Add(tmp.ToString());
                }else{
                    InventoryLinks.Add("None");
                }
            }
            
        }
    }


   public void Fill(ShipRepresentation rep){
        ID = rep.ID;
        Hull = DatabaseCollection.Main.hullTemplates.GetHullFromLink(rep.HullLink);
        foreach(string link in rep.EquipedLinks){
            // Fill appends, so on a template that already has entries the loaded ones go after
            // them. A link that does not resolve to an equipment template becomes null through the
            // as cast, which keeps the slot position.
            Equiped.Add(DatabaseCollection.Main.itemTemplates.GetItemFromLink(link) as EquipmentTemplate);
        }
        foreach(string link in rep.InventoryLinks){
            Inventory.Add(DatabaseCollection.Main.itemTemplates.GetItemFromLink(link));
        }
    }

    public override object GetImage(){
        return(new ShipRepresentation(this));
    }

    public override void LoadFromFile(string path)
    {
        ShipRepresentation rep = JsonUtility.FromJson<ShipRepresentation>(File.ReadAllText(path));
        Fill(rep);
    }

    public void Check(){
        if(Hull != null){
            // Example: a hull with 3 slots keeps the first 3 of 5 equipped items, and a single
            // item becomes item, null, null.
            if(Equiped.Count != Hull.CountSlots()){
                List<EquipmentTemplate> eq = new List<EquipmentTemplate>();
                for(int i = 0; i < Hull.CountSlots(); i++){
                    if(i < Equiped.Count){
                        eq.Add(Equiped[i]);
                    }else{
                        eq.Add(null);
                    }
                }
                Equiped = eq;
            }
            for(int i = 0; i < Equiped.Count; i++){
                if(Equiped[i] != null)
                    if(Equiped[i].Type != Hull.GetSpecificSlot(i)){
                        Equiped[i] = null;
                    }
            }
        }
    }

    public override string ToString()
    {
        return("SH_"+ID);
    }

}
