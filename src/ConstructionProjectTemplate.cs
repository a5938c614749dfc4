/*
 * Holds the data for one construction project and stores it as indented JSON under the
 * ConstructionProjects folder of the data path. The file name comes from ToString, which puts CP_
 * before the ID, and GetLink returns the same text, so a saved file's name and its link match.
 * CheckConditions passes the Conditions list to the global condition check and returns its answer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

[Serializable]
public class ConstructionProjectTemplate : Saveable
{
    public string ID;
    public string Name;
    public float MoneyNeeded;
    public float TimeNeeded;
    public float TechLevel;
    public string Tags;
    public List<string> Conditions = new List<string>();
    public string ObjectToBuild;
    public ConstructionProject.ConstructionType Type;
    public string pars;

    public string SaveToFile(){
        string path = Core.DataPath + "/ConstructionProjects/" + this.ToString() + ".construction_template";
        File.WriteAllText(path, GetFileContent());
        return(path);
    }
    
    public void LoadFromFile(string path){
        // Only fields present in the JSON are overwritten; any field missing from the file keeps
        // its current value.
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
        return("CP_" + ID);
    }

    public bool CheckConditions(){
        bool cond = true;
        cond = cond && Core.Main.CheckGlobalConditions(Conditions);
        return(cond);
    }

}
