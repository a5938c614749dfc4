/*
 * Lets a station's person answer a decision node by itself: each available option is scored
 * against the person's emotional state, and the best-scoring option is chosen.
 */
using System.Collections.Generic;
using UnityEngine;

public class StationController : Controller
{
    public override void React(DecisionNode node)
    {
        base.React(node);

        person.controller = this;
        EmotionalVector evec = person.GenerateFromContext(node.context);

        List<DecisionOption> options = node.GetAvailableOptions(person);

        List<float> totalPreferences = new List<float>();
        foreach (DecisionOption option in options)
        {
            totalPreferences.Add(person.GetPreferenceFromVector(node.emotion, option.Emotion, evec));
        }

        float mx = 0;
        int ind = 0;
        // A score must strictly beat the running maximum, so ties keep the earlier option, and the
        // first option is taken when no score is above zero.
        for (int i = 0; i < totalPreferences.Count; i++)
        {
            if (totalPreferences[i] > mx)
            {
                mx = totalPreferences[i];
                ind = i;
            }
        }


        options[ind].Choose(person, node.asker, node.context);
    }
}
