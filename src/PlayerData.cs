using UnityEngine;
using System.Linq;

/// <summary>
/// One saved game: a directory holding Player.ship and gData.info.
/// </summary>
[System.Serializable]
public class PlayerData //Is a save.
{
    
    public string PlayerShipData; //A text file containing json of the saved player ship data.
    public string SavePath; //Path to the directory where all of this is.
    public Ship PlayerShip; //The ship the player starts with. This should save repeatedly, after every map exit at least
    public string Name;
    public string MapName;

    public MannedShipTemplate Template;
    public bool HasStarted;

    /// <summary>
    /// Reads only the current map name. A missing gData.info leaves MapName null.
    /// </summary>
    public PlayerData(string savePath){
        SavePath = savePath;
        if (System.IO.File.Exists(SavePath + "/gData.info")){
            GlobalData data = JsonUtility.FromJson<GlobalData>(System.IO.File.ReadAllText(SavePath + "/gData.info"));
            MapName = data.CurrentMap;
        }
    }

    /// <summary>
    /// Passenger 0 is taken as the player's character and renamed. The template must have at least
    /// one passenger.
    /// </summary>
    public void Create(){ //If it's a new game, create first ship from template and SavePath.
        PlayerShip = EntityFactory.Main.CreateMannedShipFromTemplate(Template, Vector2.zero, 0, "none", false).GetComponent<Ship>();
        PlayerShip.Passengers.Passengers[0].Name = Name;
    }

    public void Save(){ //Saves to the corresponding savepath.
        //Save the current state of the game.
        string output = (PlayerController.Main.person.Container.HostEntity as Ship).SaveToFile(SavePath + "/", "");
        System.IO.File.WriteAllText(SavePath + "/Player.ship", output);

        //Save global variables
        GlobalData data = new GlobalData();
        data.CurrentMap = Core.Main.MapName;
        System.IO.File.WriteAllText(SavePath + "/gData.info", JsonUtility.ToJson(data));
    }

    public void PlacePlayerObject(Vector2 pos, float rot = 0){
        PlayerShip.transform.position = pos;
        PlayerShip.Rotate(rot);
    }

    /// <summary>
    /// Loads Player.ship when it exists. Otherwise this is treated as a new game and the ship is
    /// created from the template.
    /// </summary>
    public void LoadPlayer(){
        if (System.IO.File.Exists(SavePath + "/Player.ship")){
            string serialization = System.IO.File.ReadAllText(SavePath + "/Player.ship");
            Entity ent = EntityFactory.Main.LoadFromFile(serialization, "");
            PlayerShip = ent as Ship;
        }
        else{
            Create();
        }
        LoadQuests();
    }

    public void LoadQuests()
    {
        
    }

    [System.Serializable]
    public class GlobalData{
        public string CurrentMap = ""; //Current Map
    }
}
