/*
 * Builds a DecisionNode with one option per text in options, filling each option's NextMode and
 * NextNode from the entries at the same index in actions and nextnodes.
 */
using System.Collections.Generic;
using UnityEngine;

public static class NodeFactory
{
    public static DecisionNode CreateNode(string descr, string[] options, List<DecisionNode> nextnodes, string[] actions = null)
    {
        DecisionNode n = new DecisionNode();
        n.Description = descr;
        for (int i = 0; i < options.Length; i++)
        {
            var opt = new DecisionOption();
            opt.Description = options[i];
            if (actions != null) { 
                // Only actions starting with "mode:" take effect; the rest after the prefix
                // becomes NextMode, so "mode:trade" gives "trade".
                if (actions[i].StartsWith("mode:", System.StringComparison.InvariantCulture))
                {
                    opt.NextMode = actions[i].Substring(5);
                }}
            // An empty or null list leaves NextNode unset; a non-empty list shorter than options
            // throws ArgumentOutOfRangeException.
            if (nextnodes != null && nextnodes.Count > 0)
                opt.NextNode = nextnodes[i];
            n.options.Add(opt);
        }
        return n;
    }
}
