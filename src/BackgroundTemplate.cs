/*
 * Holds a backdrop's template data, filled by overwriting its fields from a JSON file; ToString
 * gives the BO_ key.
 */
using System;
using MoonSharp.Interpreter;
using UnityEngine;

[Serializable]
public class BackgroundTemplate:EntityTemplate
{
    public string Graphics;

    /// <summary>
    /// Copies only ID and Graphics.
    /// </summary>
    public BackgroundTemplate(BackgroundTemplate origin)
    {
        this.ID = origin.ID;
        this.Graphics = origin.Graphics;
    }

    public BackgroundTemplate()
    {
    }

	public override void LoadFromFile(string path)
	{
        JsonUtility.FromJsonOverwrite(System.IO.File.ReadAllText(path), this);
    }

    public override string ToString()
	{
        return "BO_" + ID;
	}
}
