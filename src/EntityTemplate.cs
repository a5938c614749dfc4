/*
 * Base for entity templates saved as single-line JSON under the Entities folder, named by
 * ToString. Subclasses override GetImage to change what gets serialized and LoadFromFile to read
 * that shape back; the base load does nothing.
 */
using System;
using UnityEngine;
using System.IO;

[Serializable]
public class EntityTemplate : Saveable
{
    public string ID;
    public string Tags;
    public float Scale = 1.0f;

    

    public virtual object GetImage(){
        return(this);
    }

    public string GetFileContent(){
        return(JsonUtility.ToJson(GetImage()));
    }

    public virtual void LoadFromFile(string path){
        
    }

    public string SaveToFile(){
        string path = Core.DataPath + "/Entities/" + this.ToString() + ".entity";
        File.WriteAllText(path, GetFileContent());
        return(path);
    }
}
