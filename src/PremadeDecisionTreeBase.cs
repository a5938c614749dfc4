/*
 * Keeps decision trees, saves them as paths relative to Core.DataPath and reloads them from such
 * paths after clearing the list. GetNodeFromID compares each tree's ID and returns the first match
 * or null. GetObjectList copies the trees into a list of object, the same way the other stores'
 * GetAll methods do.
 */
using System.Collections.Generic;
using UnityEngine;

public class PremadeDecisionTreeBase : MonoBehaviour
{
    public List<DecisionTree> Trees = new List<DecisionTree>();
    public List<object> GetObjectList() { List<object> temp = new List<object>(); temp.AddRange(Trees); return temp; }
    public List<string> SaveDB()
    {

        List<string> temp = new List<string>();
        foreach (DecisionTree item in Trees)
        {
            string s = item.SaveToFile().Replace(Core.DataPath, "");
            temp.Add(s);
        }
        return temp;
    }
    public DecisionTree GetNodeFromID(string ID)
    {
        foreach (DecisionTree item in Trees)
        {
            if (item.ID == ID)
                return item;
        }
        return null;
    }
    public void LoadDB(List<string> filenames)
    {
        Trees.Clear();
        foreach (string item in filenames)
        {
            string filename = Core.DataPath + item;
            DecisionTree temp = new DecisionTree();
            temp.LoadFromFile(filename);
            Trees.Add(temp);
        }
    }

}
