/*
 * Stores branching dialogues as trees of nodes and options in JSON files named by their position
 * in the tree, and walks them at runtime through Choose. A tree writes DTREE_<ID>.tree and then
 * its root node into a directory of the same name. Each node writes its options as
 * <name>o<i>.option, and each option writes its follow-up node as <name>n.node, so names grow like
 * dt_n, dt_no0, dt_no0n, dt_no0no1. Runtime nodes are copies from CopyWithContext that share a
 * Context holding the asker.
 */
using MoonSharp.Interpreter;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DecisionReaction
{
    public bool AIOnly;

    public virtual void Act(Person chooser, Context context)
    {
    }
}

public class OptionCondition
{
    public virtual bool GetSatisfied(Context context, string info)
    {
        return true;
    }
}

[MoonSharp.Interpreter.MoonSharpUserData]
public class DecisionTree : Saveable
{
    public List<DecisionNode> Nodes = new List<DecisionNode>();
    public string ID = "";
    /// <summary>
    /// Filled by FillContext, but GetFirst gives its node copy a new Context, so these entries
    /// don't reach that copy.
    /// </summary>
    public Context context = new Context();

    public void FillContext(string ID, System.Object obj)
    {
        context.SetObject(ID, obj);
    }

    public string GetFileContent()
    {
        return JsonUtility.ToJson(this, true);
    }

    public DecisionNode GetFirst(Person asker)
    {
        if (Nodes.Count > 0)
        {
            // A copy, so setting asker and context never touches the stored root; its options list
            // is still the same instance.
            var node = Nodes[0].CopyWithContext(new Context());
            node.asker = asker;
            node.context.SetObject("asker", asker);
            return node;
        }

        return null;
    }

    public void DeleteNode(DecisionNode node)
    {
        Nodes.Remove(node);
    }

    public void LoadFromFile(string path)
    {
        JsonUtility.FromJsonOverwrite(File.ReadAllText(path), this);
        // Only the root node is stored at tree level; deeper nodes hang off options' NextNode. The
        // root is appended to whatever Nodes holds after the overwrite.
        if (File.Exists(Core.DataPath + "/DecisionTrees/" + ToString() + "/dt_n.node"))
        {
            Nodes.Add(new DecisionNode());
            Nodes[0].Load(Core.DataPath + "/DecisionTrees/" + ToString() + "/dt_n");
        }
    }

    public override string ToString()
    {
        return "DTREE_" + ID;
    }

    public string SaveToFile()
    {
        string location = Core.DataPath + "/DecisionTrees/" + ToString() + ".tree";
        File.WriteAllText(location, GetFileContent());
        // The directory must exist before the root node and its option files are written into it.
        System.IO.Directory.CreateDirectory(Core.DataPath + "/DecisionTrees/" + ToString());
        if (Nodes.Count > 0) Nodes[0].Save(Core.DataPath + "/DecisionTrees/" + ToString() + "/dt_n");
        return location;
    }
}

public class DecisionNode
{
    public List<DecisionOption> options = new List<DecisionOption>();
    public Context context = new Context();
    public string ID;
    public EmotionalVector emotion;
    public Person asker;
    public bool AIonly;
    public string Description;

    public string GetFileContent()
    {
        return JsonUtility.ToJson(this, true);
    }

    public void Save(string GivenName)
    {
        // Clears option files o0 to o19 first, so options removed since the last save don't load
        // again.
        for (int i = 0; i < 20; i++)
        {
            if (File.Exists(GivenName + "o" + i + ".option")) File.Delete(GivenName + "o" + i + ".option");
        }

        for (int i = 0; i < options.Count; i++)
        {
            options[i].Save(GivenName + "o" + i);
        }

        File.WriteAllText(GivenName + ".node", GetFileContent());
    }

    public void Load(string GivenName)
    {
        string fn = GivenName + ".node";
        if (File.Exists(fn))
        {
            JsonUtility.FromJsonOverwrite(File.ReadAllText(fn), this);
            // Loads options in index order and stops at the first missing file or after 20,
            // matching the range Save clears.
            for (int i = 0; i < 20; i++)
            {
                if (!File.Exists(GivenName + "o" + i + ".option")) break;
                DecisionOption opt = new DecisionOption();
                opt.Load(GivenName + "o" + i);
                options.Add(opt);
            }
        }
    }

    public void DeleteOption(DecisionOption option)
    {
        options.Remove(option);
    }

    public List<DecisionOption> GetAvailableOptions(Person chooser)
    {
        List<DecisionOption> returnList = new List<DecisionOption>();
        foreach (DecisionOption option in options)
        {
            if (option.CheckOption(chooser, context))
            {
                returnList.Add(option);
            }
        }

        return returnList;
    }

    /// <summary>
    /// Shallow copy: the options List instance is shared with the original, asker is left unset,
    /// and the context is replaced by cont.
    /// </summary>
    public DecisionNode CopyWithContext(Context cont)
    {
        return new DecisionNode()
        {
            context = cont,
            ID = ID,
            emotion = emotion,
            AIonly = AIonly,
            Description = Description,
            options = options
        };
    }
}

public class DecisionOption
{
    public EmotionalVector Emotion;
    public string Condition;
    public string Description;
    public string NextMode;
    public string NextGoal = "";
    public string Sequence = "";
    public string SendToNext = "";
    public DecisionNode NextNode;
    public string ChangeCharacter = "";

    public string GetFileContent()
    {
        return JsonUtility.ToJson(this, true);
    }

    public void Save(string GivenName)
    {
        // With no follow-up, deletes any old <name>n.node so Load doesn't attach a stale next
        // node; File.Delete doesn't throw for a missing file.
        if (NextNode != null) NextNode.Save(GivenName + "n");
        else File.Delete(GivenName + "n.node");
        File.WriteAllText(GivenName + ".option", GetFileContent());
    }

    public void Load(string GivenName)
    {
        string fn = GivenName + ".option";
        if (File.Exists(fn))
        {
            JsonUtility.FromJsonOverwrite(File.ReadAllText(fn), this);
            if (File.Exists(GivenName + "n.node"))
            {
                NextNode = new DecisionNode();
                NextNode.Load(GivenName + "n");
            }
        }
    }

    public bool CheckOption(Person chooser, Context context)
    {
        return context.CheckCondition(Condition, chooser);
    }

    /// <summary>
    /// Order matters: ordinary sequences launch first, then the chooser's AI controller is
    /// redirected, then the dialogue moves on or closes, and Post_ sequences launch last, after the
    /// next node has been handed over.
    /// </summary>
    public virtual void Choose(Person chooser, Person asker, Context cont)
    {
        if (Sequence.StartsWith("dyn:"))
        {
            // Substring(4) drops the four-character dyn: prefix and builds a sequence from the
            // rest.
            var seq = SequenceFactory.DynamicSequence(Sequence.Substring(4), cont, chooser);
            seq.Launch();
        }
        else if (Sequence != null && Sequence != "" && !Sequence.StartsWith("Post_"))
        {
            var seq = SequenceFactory.GetSequenceByID(Sequence, cont, chooser);
            if (seq != null)
            {
                try
                {
                    seq.Launch();
                }
                catch (System.Exception e)
                {
                    // A failing sequence is only logged, so the option's remaining steps still
                    // run.
                    Debug.Log("Sequence failed with: " + e.Message);
                }
            }
        }

        if (chooser.controller != null)
        {
            if (chooser.controller is ArtificialController)
            {
                if (NextMode != null && NextMode != "")
                {
                    var mode = ControllerMode.ConstructFromString(NextMode, cont);
                    if (mode != null)
                    {
                        mode.MainController = (chooser.controller as ArtificialController);
                        (chooser.controller as ArtificialController).InterruptWithMode(mode);
                    }
                    else
                    {
                        // A NextMode that builds no mode only has an effect when it is None, which
                        // stops all AI activity.
                        if (NextMode == "None") (chooser.controller as ArtificialController).StopEverything();
                    }
                }

                if (NextGoal != null && NextGoal != "")
                {
                    (chooser.controller as ArtificialController).StopEverything();
                    var goal = new LongTermGoal(NextGoal, cont);
                    (chooser.controller as ArtificialController).TakeLongTermGoal(goal, false);
                }
            }
        }

        if (NextNode != null)
        {
            // The next node shares cont, so values set by earlier steps stay visible further down
            // the dialogue.
            DecisionNode node = NextNode.CopyWithContext(cont);
            if (ChangeCharacter == null || ChangeCharacter == "")
            {
                // The chooser becomes the next node's asker and the previous asker receives the
                // node through React, so the two parties swap roles each step. ChangeCharacter
                // instead puts a person built from that template link in the asking role.
                node.asker = chooser;
                cont.SetObject("asker", chooser);
            }
            else
            {
                var person = new Person(DatabaseCollection.Main.peopleTemplates.GetPersonFromLink(ChangeCharacter));
                node.asker = person;
                cont.SetObject("asker", person);
            }

            asker.React(node);
        }
        else
        {
            // End of the branch: the dialogue window closes only when the player is one of the two
            // parties.
            if (PlayerController.Main.CheckIfShipped())
            {
                if (chooser == PlayerController.Main.person || asker == PlayerController.Main.person)
                {
                    InterfaceCore.Main.nodeView.Close();
                }
            }
        }

        if (Sequence != null && Sequence != "" && Sequence.StartsWith("Post_"))
        {
            var seq = SequenceFactory.GetSequenceByID(Sequence, cont, chooser);
            if (seq != null)
            {
                seq.Launch();
            }
        }
    }
}
