/*
 * Decoration entity template carrying a graphics name; it loads by overwriting its own fields from
 * a JSON file and links as DE_ plus ID.
 */
using System;
using UnityEngine;
using System.IO;

[Serializable]
public class DecorationTemplate : EntityTemplate
{
    public string Graphics;

    /// <summary>
    /// Copies only ID and Graphics, so Tags and Scale keep their defaults.
    /// </summary>
    public DecorationTemplate(DecorationTemplate origin){
        ID = origin.ID;
        Graphics = origin.Graphics;
    }

    public DecorationTemplate() {}

    public override void LoadFromFile(string path)
    {
        JsonUtility.FromJsonOverwrite(File.ReadAllText(path), this);
    }

    public override string ToString()
    {
        return("DE_"+ID);
    }

}
