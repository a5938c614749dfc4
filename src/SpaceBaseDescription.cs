/*
 * Each frame while Target is set, rebuilds the info text for a space base. The text holds the
 * base's name, facility tags, production tags, population, any current project's progress and,
 * when the player is in a ship, the repair cost label. Two passes over Target.Modules set flags
 * for the module kinds found. Each flag then adds its tag string followed by two spaces, so
 * several modules of one kind still add that tag only once. SpaceBaseUI assigns Target.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpaceBaseDescription : MonoBehaviour
{
    public SpaceBase Target;
    public TMPro.TMP_Text descr;
    public Text Name;
    public Text RepairButton;

    /// <summary>
    /// The text shown for each facility kind that the base has.
    /// </summary>
    public string WorkshopTag, MarketTag, HarbourTag;

    /// <summary>
    /// The text shown for each production kind, chosen by the plant module types found.
    /// </summary>
    public string ConstructionTag, FoodTag, FuelTag, MetalTag, WaterTag, ElectroTag, LuxuryTag, MedsTag;

    // Update is called once per frame
    void Update()
    {
        if (Target!=null)
        {
            Name.text = Target.Name;
            // These flags only mark that a kind is present; the first module of a kind is enough.
            bool Workshop = false, Market = false,Harbour=false;
            foreach(SpaceBaseModule sbm in Target.Modules)
            {
                if (sbm.Type == SpaceBaseModuleType.EquipmentShop)
                {
                    Workshop = true;
                }
                if (sbm.Type == SpaceBaseModuleType.Harbour)
                {
                    Harbour = true;
                }
                if (sbm.Type == SpaceBaseModuleType.Market)
                {
                    Market = true;
                }

            }
            bool Construction = false, Food = false, Fuel = false, Metal = false, Water = false,Electro = false,Luxury = false, Meds = false;
            foreach (SpaceBaseModule sbm in Target.Modules)
            {
                if (sbm.Type == SpaceBaseModuleType.CoPlant)
                {
                    Construction = true;
                }
                if (sbm.Type == SpaceBaseModuleType.FoPlant)
                {
                    Food = true;
                }
                if (sbm.Type == SpaceBaseModuleType.FuPlant)
                {
                    Fuel = true;
                }
                if (sbm.Type == SpaceBaseModuleType.MePlant)
                {
                    Metal = true;
                }
                if (sbm.Type == SpaceBaseModuleType.WaPlant)
                {
                    Water = true;
                }
                if (sbm.Type == SpaceBaseModuleType.ElPlant)
                {
                    Electro = true;
                }
                if (sbm.Type == SpaceBaseModuleType.LuPlant)
                {
                    Luxury = true;
                }
                // A Science module sets the Meds production tag.
                if (sbm.Type == SpaceBaseModuleType.Science)
                {
                    Meds = true;
                }

            }
            string type = "";
            if (Workshop)
            {
                type = type + WorkshopTag + "  ";
            }
            if (Harbour)
            {
                type = type + HarbourTag + "  ";
            }
            if (Market)
            {
                type = type + MarketTag + "  ";
            }

            // Production tags are written in this block's order (Construction, Food, Fuel,
            // Electro, Metal, Luxury, Meds, Water), not in the order they were detected.
            string spec = "";
            if (Construction)
            {
                spec = spec + ConstructionTag + "  ";
            }
            if (Food)
            {
                spec = spec + FoodTag + "  ";
            }
            if (Fuel)
            {
                spec = spec + FuelTag + "  ";
            }
            if (Electro)
            {
                spec = spec + ElectroTag + "  ";
            }
            if (Metal)
            {
                spec = spec + MetalTag + "  ";
            }
            if (Luxury)
            {
                spec = spec + LuxuryTag + "  ";
            }
            if (Meds)
            {
                spec = spec + MedsTag + "  ";
            }
            if (Water)
            {
                spec = spec + WaterTag + "  ";
            }
            string desc = "";
            desc = desc + "\n";
            desc = desc + "\n";
            // Population is the module count × 1000, so a base with 7 modules shows "7000
            // citizens".
            desc = desc + "Population: " +
               (Target.Modules.Count * 1000).ToString() + " citizens\n";
            desc = desc + "\n";
            desc = desc + "\n";
            // The color tags are rich text that the TMP_Text field renders.
            desc = desc + "<color=#f5d016>Facilities  </color>: \n";
            desc = desc + type + "\n";
            desc = desc + "\n";
            desc = desc + "\n";
            desc = desc + "<color=#f5d016>Production </color>:\n";
            desc = desc + spec;
            desc = desc + "\n";
            desc = desc + "===================";
            desc = desc + "\n";
            // The project block is left out entirely when the base has no current project.
            if (Target.CurrentProject != null)
            {
                desc = desc + "<color=#f5d016>Current Project: </color>" + Target.CurrentProject.Name + "\n";
                desc = desc + "\n";
                desc = desc + "Money raised:" + Target.CurrentProject.CurrentMoney.ToString() + "/" + Target.CurrentProject.MoneyNeeded.ToString() + "\n";
                desc = desc + "\n";
                desc = desc + "Progress: " + Target.CurrentProject.CurrentTime.ToString() + "/" + Target.CurrentProject.TimeNeeded.ToString() + "\n";

            }
            descr.text = desc;
            // The repair label changes only while the player is in a ship, whose host entity is
            // cast to Ship for GetRepairCost. Otherwise it keeps its previous text.
            if (PlayerController.Main.CheckIfShipped())
            {
                RepairButton.text = "(R) Repair " + Target.GetRepairCost(

                   PlayerController.Main.person.Container.HostEntity as Ship

                    ).ToString() + " cr";
            }
            
        }
    }
}
