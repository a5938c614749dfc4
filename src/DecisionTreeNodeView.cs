/*
 * Edits a DecisionTree one node at a time. SendObject takes a tree, makes sure it has at least one
 * node and shows the first. ShowNode fills the description and the four emotion fields and passes
 * the node's options to the OptionsList. Edits come back through OnChangedDTName and
 * OnChangedNode. DeleteOption removes an option and its next node, then redraws.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
public class DecisionTreeNodeView : ParameterList
{
    public InputField DecisionTreeName;
    public InputField Description;
    public InputField Hap;
    public InputField Exp;
    public InputField Cur;
    public InputField Adm;
    public  DecisionNode currentNode;
    public DecisionTree currentTree;
    public OptionsList options;
    public void OnChangedDTName()
    {
        currentTree.ID = DecisionTreeName.text;
        // The editor's list is refreshed so the new name appears there.
        Editor.UpdateList();
    }
    public void OnChangedNode()
    {
        currentNode.Description= Description.text;
        // If any of the four fields fails to parse, all four emotion values are reset to zero, not
        // only the bad one.
        try
        {
            currentNode.emotion = new EmotionalVector(float.Parse(Hap.text), float.Parse(Exp.text), float.Parse(Cur.text), float.Parse(Adm.text));
        }
        catch(System.Exception)
        {
            currentNode.emotion= new EmotionalVector(0,0,0,0);
        }
    }
    public void UpdateView()
    {

    }
    public override void SendObject(object obj)
    {
        // Any object that is not a DecisionTree leaves the view unchanged.
        if(obj.GetType().IsEquivalentTo(typeof(DecisionTree)))
        {
            currentTree=(DecisionTree)obj;

            if(currentTree.ID!="")
            {
                DecisionTreeName.text = currentTree.ID;
            }
            else
            {
                // An empty ID is shown as a placeholder text instead of a blank field.
                DecisionTreeName.text = "___!NO!ID!___";
            }
            if(currentTree.Nodes.Count==0)
            {
                // A tree with no nodes gets an empty root, so Nodes[0] below always exists.
                currentTree.Nodes.Add( new DecisionNode());
            }

            currentNode = currentTree.Nodes[0];
            ShowNode(currentNode);
        }
    }
    public void ShowNode(DecisionNode node)
    {
        currentNode = node;

        options.SendList(currentNode.options);
        Description.text = currentNode.Description;
        Hap.text= node.emotion.Hapinness.ToString();
        Exp.text = node.emotion.Expectation.ToString();
        Cur.text = node.emotion.Curiousity.ToString();
        Adm.text = node.emotion.Admiration.ToString();
    }
    public void AddOption()
    {
        options.Add();
    }
    public void DeleteOption(DecisionOptionRepresentation option)
    {
        currentNode.DeleteOption(option.Target);
        if (option.Target.NextNode != null)
        {
            currentTree.DeleteNode(option.Target.NextNode);
        }
        // Redrawing the same node rebuilds the option rows without the deleted one.
        ShowNode(currentNode);
    }
}
