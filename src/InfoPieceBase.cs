/*
 * Holds info piece templates, looks them up by ToString link or by ID, and converts the list to
 * and from the relative file paths kept in DatabaseCollection's info index file.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InfoPieceBase : MonoBehaviour
{
    public List<InfoPiece> Templates = new List<InfoPiece>();


    public List<object> GetAll()
    {
        List<object> List = new List<object>();
        List.AddRange(Templates);
        return List;
    }

    public List<string> SaveDB()
    {
        List<string> Lines = new List<string>();
        foreach (InfoPiece template in Templates)
        {
            // Save all items
            string MyPath = template.SaveToFile().Replace(Core.DataPath, "");
            Lines.Add(MyPath);
        }
        return Lines;
    }

    /// <summary>
    /// Clears the list first, so afterwards it holds exactly the templates named in filenames, in
    /// that order; an empty list leaves it empty.
    /// </summary>
    public void LoadDB(List<string> filenames)
    {
        Templates.Clear();
        foreach (var filename in filenames)
        {
            var path = Core.DataPath + filename;
            InfoPiece template = new InfoPiece();
            template.LoadFromFile(path);
            Templates.Add(template);
        }
    }

    /// <summary>
    /// Compares ToString; returns the first match, or null when none matches.
    /// </summary>
    public InfoPiece GetInfoPieceFromLink(string link)
    {
        foreach (var template in Templates)
        {
            if (template.ToString() == link)
                return template;
        }
        return null;
    }

    /// <summary>
    /// Compares ID, not ToString.
    /// </summary>
    public InfoPiece GetInfoPieceFromID(string id)
    {
        foreach (var template in Templates)
        {
            if (template.ID == id)
                return template;
        }
        return null;
    }
}
