/*
 * Modifier that changes the production or consumption of named resources while it lasts. Its
 * setup, after the type and a '#', is a '|' separated list of "resource:cons|prod:amount" rules.
 * ConsumptionRequest queries get one reply per matching rule, and GetDescription turns the rules
 * into colored text with an expiry date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class ResourceModifier : Modifier
{
    public List<string> rules = new List<string>();

    public ResourceModifier(string setup) : base(setup)
    {
        // For "resource#fuel:cons:5|ore:prod:2_30" the base leaves Setup as
        // "resource#fuel:cons:5|ore:prod:2", giving rules "fuel:cons:5" and "ore:prod:2".
        rules = Setup.Split('#')[1].Split('|').ToList();
    }


    //interface
    public override void RequestAttention(UpdateReason reason)
    {
    }

    public override List<DataReturn> Request(DataRequest dataRequest)
    {
        List<DataReturn> Returns = new List<DataReturn>();
        if (dataRequest is ConsumptionRequest)
        {
            foreach (var rule in rules)
            {
                // Matches by substring of the whole rule, so a resource name that appears anywhere
                // in a rule counts as a match.
                if (rule.Contains((dataRequest as ConsumptionRequest).ResourceName))
                {
                    string[] parts = rule.Split(':');
                    // Each matching rule gets its own reply, so the caller must sum several
                    // replies for one resource.
                    ConsumptionReturn ret = new ConsumptionReturn();
                    if (parts[1] == "cons")
                    {
                        // A kind other than "cons" or "prod" still adds a reply with both amounts
                        // at zero.
                        ret.Consumption += int.Parse(parts[2]);
                    }

                    if (parts[1] == "prod")
                    {
                        ret.Production += int.Parse(parts[2]);
                    }

                    Returns.Add(ret);
                }
            }
        }

        return Returns;
    }

    public override string GetDescription()
    {
        string res = "";
        foreach (string rule in rules)
        {
            string[] parts = rule.Split(':');
            if (parts[1] == "cons")
            {
                // The end date is the current global time plus the time left, formatted by
                // GlobalTime.
                res = res + "Consumption of <color=yellow>" + parts[0] + "</color> increased by <color=yellow>" +
                      parts[2] + "</color> until <color=yellow>" +
                      GlobalTime.Main.GetDate(GlobalTime.Main.GTime + TimeUntilExpires) + "</color> \n";
            }

            if (parts[1] == "prod")
            {
                res = res + "Production of <color=yellow>" + parts[0] + "</color> increased by <color=yellow>" +
                      parts[2] + "</color> until <color=yellow>" +
                      GlobalTime.Main.GetDate(GlobalTime.Main.GTime + TimeUntilExpires) + "</color> \n";
            }
        }

        return res;
    }
}
