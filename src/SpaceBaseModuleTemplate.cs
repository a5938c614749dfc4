/*
 * Template data for one space base module, saved as indented JSON under the SpaceBaseModules
 * folder and read back by overwriting its fields. Its name and link are SBM_ plus ID, the form
 * SpaceBaseTemplate stores and resolves, and SpaceBaseModule.GenerateFrom copies matching fields
 * from it into a live module.
 */
using System;
using UnityEngine;
using System.IO;


[Serializable]
public class SpaceBaseModuleTemplate : Saveable
{
    public string ID;
    public string Name;
    public string Graphics;
    public SpaceBaseModuleType Type;
    public Race race;
    public SpaceBaseModulePurpose Purpose;
    public float Effectivity;
    public string DialogBackground;
    public string Params;

    

    public string SaveToFile(){
        string path = Core.DataPath + "/SpaceBaseModules/" + this.ToString() + ".spacebase_module_template";
        File.WriteAllText(path, GetFileContent());
        return(path);
    }
    
    public void LoadFromFile(string path){
        JsonUtility.FromJsonOverwrite(File.ReadAllText(path), this);
    }
    
    public virtual string GetFileContent(){
        return(JsonUtility.ToJson(this, true));
    }

    public string GetLink(){
        return(this.ToString());
    }

    public override string ToString()
    {
        return("SBM_" + ID);
    }

}
