using System;
using System.IO;
using Microsoft.Win32.SafeHandles;
using UnityEngine;
using UnityEngine.Serialization;


//Information could be about object, about fact, about experience(action)

//info pieces will exist in multiple copies, each copy will be less accurate
//from a certain point of view


[Serializable]
public class InfoPiece : Saveable
{
    //general fields
    public string ID;
    public float DegreeOfRelation; //if equal to 1, the info piece is about oneself
    public string Name;
    public string Type;
    public string Description;

    public float Importance;

    public float Happiness;
    public float Expectation;
    public float Curiousity;
    public float Admiration;

    //context fields
    public float Time;
    public string Place;
    public string Object;
    public string Subject;
    public string Action;
    public string Reaction;
    //Used if piece represents a dialog choice
    public string ChoiceInvoked;

    //information about the chosen part of the story
    public bool VisibleToPlayer;

    /// <summary>
    /// Shared counter bumped by every construction, including copies.
    /// </summary>
    public static int Counter = 0;

    /// <summary>
    /// Checks in order Object, Subject, Place, Action; a subject match gets the negated attitude,
    /// and no match gives zero.
    /// </summary>
    public EmotionalVector GetTagReaction(string s)
    {
        if (Object == s)
        {
            return Attitude;
        }

        if (Subject == s)
        {
            return -Attitude;
        }

        if (Place == s)
        {
            return Attitude;
        }

        if (Action == s)
        {
            return Attitude;
        }

        return EmotionalVector.Empty;
    }

    public string GetReplica()
    {
        return "";
    }

    /// <summary>
    /// The piece with the higher relation wins, ties going to p1; Importance is averaged, e.g. 0.4
    /// and 0.8 give 0.6.
    /// </summary>
    public static InfoPiece MergePieces(InfoPiece p1, InfoPiece p2)
    {
        InfoPiece res = p1.GetCopy();
        if (p1.DegreeOfRelation < p2.DegreeOfRelation)
        {
            res = p2.GetCopy();
        }

        res.DegreeOfRelation = Mathf.Max(p1.DegreeOfRelation, p2.DegreeOfRelation);
        res.Importance = (p1.Importance + p2.Importance) / 2;

        return res;
    }

    public InfoPiece(string ID)
    {
        // The counter suffix keeps generated IDs distinct, e.g. "x" with counter 3 gives "x3".
        this.ID = ID + Counter.ToString();
        Counter++;
    }

    public InfoPiece()
    {
        Counter++;
    }

    /// <summary>
    /// Make a copy of the info piece
    /// </summary>
    /// <returns></returns>
    public InfoPiece GetCopy()
    {
        // The initializer restores the ID without the suffix, though the counter still advances.
        return new InfoPiece(ID)
        {
            ID = this.ID, DegreeOfRelation = DegreeOfRelation,
            Name = Name, Type = Type, Description = Description,
            Happiness = Happiness, Expectation = Expectation, Curiousity = Curiousity,
            Admiration = Admiration, Time = Time, Place = Place,
            Object = Object, Subject = Subject, Action = Action, Importance = Importance,
            ChoiceInvoked = ChoiceInvoked, Reaction = Reaction, VisibleToPlayer = VisibleToPlayer
        };
    }

    /// <summary>
    /// Make a copy of the info piece, but a little less accurate
    /// </summary>
    /// <returns></returns>
    public InfoPiece DerivePiece()
    {
        InfoPiece derived = GetCopy();
        //customizing fields
        derived.DegreeOfRelation = DegreeOfRelation * 0.8f;
        return derived;
    }

    public EmotionalVector Attitude
    {
        get { return new EmotionalVector(Happiness, Expectation, Curiousity, Admiration); }
        set
        {
            Happiness = value.Hapinness;
            Expectation = value.Expectation;
            Curiousity = value.Curiousity;
            Admiration = value.Admiration;
        }
    }

    public string GetFileContent()
    {
        return JsonUtility.ToJson(this, true);
    }

    public void LoadFromFile(string path)
    {
        JsonUtility.FromJsonOverwrite(File.ReadAllText(path), this);
    }

    public override string ToString()
    {
        return "INF_" + ID;
    }

    public string SaveToFile()
    {
        // Written under InfoPieces with the name "INF_" plus the ID.
        string FilePath = Core.DataPath + "/InfoPieces/" + ToString() + ".info";
        File.WriteAllText(FilePath, GetFileContent());
        return FilePath;
    }
}
