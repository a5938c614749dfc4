/*
 * A placeable space gate that registers itself in a static list of gates and saves and loads its
 * destination data as JSON. When interacted with while Active, it saves the game, starts the
 * shared Gate pull animation, and after two seconds asks Core to switch maps. Gate scans the
 * static Gates list each frame to position its visual.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

[System.Serializable]
public class GateEntity : Entity, Interactable
{
    public string Label;
    public string Destination = "Test";
    public string LabelDestination = "Oleanna";
    public GateState State;
    public string GateDestination;

    /// <summary>
    /// Filled in Awake and emptied in OnDestroy, so it holds only gates that currently exist.
    /// </summary>
    public static List<GateEntity> Gates = new List<GateEntity>();

    public void FillFromTemplate(GateTemplate temp){
        ID = temp.ID;
        Label = temp.MapLabel;
        Destination = temp.MapToGo;
        LabelDestination = temp.MapLabel;
        // Destination names the map to load, and GateDestination is passed along with it to
        // TransitionToMap.
        GateDestination = temp.Destination;
        State = temp.State;
    }

    [System.Serializable]
    class GateSerializedRepresentation : EntityStringRepresentation{

        public string ID;
        public string UniqueName;
        public Vector2 pos;
        public Quaternion Rot;
        public string Sprite;
        public string Tags;
        public float Scale;
        public string Label;
        public string Destination;
        public string LabelDestination;
        public GateState State;
        public string GateDestination;


        public GateSerializedRepresentation(GateEntity dec){
            ID = dec.ID;
            UniqueName = dec.UniqueName;
            pos = dec.transform.position;
            Rot = dec.transform.rotation;
            Scale = dec.Scale;
            Tags = dec.Tags;
            // Marks the record as a space gate so the entity type is stored with the saved data.
            thisType = EntityType.SpaceGate;
            Label = dec.Label;
            Destination = dec.Destination;
            LabelDestination = dec.LabelDestination;
            State=dec.State;
            GateDestination=dec.GateDestination;
        }
    }
    public enum GateState{
        Active,
        Disabled,
        Damaged,
        Destroyed
    }
    public override string SaveToFile(string ParentName, string DataPath = "def")
    {
        // "def" stands for the default data folder and is replaced here by Core.DataPath.
        if (DataPath == "def"){
            DataPath = Core.DataPath;
        }
        System.IO.File.WriteAllText(DataPath + GetFileName(ParentName), JsonUtility.ToJson(new GateSerializedRepresentation(this)));
        return base.SaveToFile(ParentName);
    }

    public override void LoadFromFile(string Filename, string DataPath = "def"){
        // The argument is parsed directly as JSON text, not opened as a file.
        GateSerializedRepresentation data = JsonUtility.FromJson<GateSerializedRepresentation>(Filename);

        ID = data.ID;
        UniqueName = data.UniqueName;
        transform.position = data.pos;
        transform.rotation = data.Rot;
        Scale = data.Scale;
        Tags = data.Tags;
        Label = data.Label;
        Destination = data.Destination;
        LabelDestination = data.LabelDestination;
        State = data.State;
        GateDestination = data.GateDestination;

        base.LoadFromFile(Filename, "def");
        // Registration with Core and the Initialized flag come only after every field and the base
        // data have been restored.
        Core.Main.AddEntityToBase(this);
        Initialized = true;
    }

    public void Awake(){
        if (!Gates.Contains(this)){
            Gates.Add(this);
            Debug.Log("Gate Added. Overall gates: " + Gates.Count);
        }
    }

    public void OnDestroy(){
        if (Gates.Contains(this)){
            Gates.Remove(this);
            Debug.Log("Gate Removed. Overall gates: " + Gates.Count);
        }
        if (Core.Main != null){
            Core.Main.DeregisterEntity(this);
        }
    }

    public string GetAction(){
        if (State == GateState.Active){
            return "Go to " + LabelDestination;
        }
        return "Unavailable";
    }

    public IEnumerator Transition(){
        yield return new WaitForSeconds(2);

        Core.Main.TransitionToMap(Destination, GateDestination);

        yield return null;
    }

    public void Interact()
    {
        if (State == GateState.Active){
            // The game is saved before the transition begins. The map switch then waits two
            // seconds in Transition while Gate's pull coroutine runs.
            PlayerHandler.Main.SaveGame();
            Gate.Main.InitiateTransition();
            MapTravelLabel.Main.Show(LabelDestination);
            StartCoroutine(Transition());
        }
    }

    public float GetDistance()
    {
        // Every gate returns the same fixed value, 18.
        return 18;
    }
}
