/*
 * Runs a harbour module that sells hulls and keeps a fleet of ships around its base. Hull stock is
 * rebuilt by HullShopFiller on each refresh. Buy charges the buyer's first passenger and swaps the
 * ship's hull. Repopulate picks manned ship templates near the current tech level whose tags match
 * the module's Params, then spawns ships from them on a ring around the module and tracks them in
 * Children.
 */
using System.Collections.Generic;
using UnityEngine;

public class HullShopFunctionality : SpaceBaseModuleFunctionality, Interactable
{
    public List<HullToSell> Hulls = new List<HullToSell>();
    public List<MannedShipTemplate> Templates = new List<MannedShipTemplate>();

    public List<Ship> Children = new List<Ship>();

    public string Tags;

    public string GetAction()
    {
        return "(E) Harbour";
    }

    public float GetDistance()
    {
        return 5;
    }

    /// <summary>
    /// Splits the module's Params and s on '|' and returns true when any piece is shared. For
    /// example, Params "a|b" with s "b" gives true. A null or empty s gives false. Params is read
    /// from a SpaceBaseModule on this object or a parent, and is stored in Tags.
    /// </summary>
    public bool FindTagsIn(string s)
    {
        SpaceBaseModule mod = GetComponentInParent<SpaceBaseModule>();
        Tags = mod.Params;

        if (s == null || s == "")
        {
            return false;
        }

        List<string> tags = new List<string>(Tags.Split('|'));
        foreach (var x in s.Split('|'))
        {
            if (tags.Contains(x))
            {
                return true;
            }
        }
        return false;
    }

    public override void Initialize()
    {
        UpdateShop();

        UIMap.Main.AddMarker(transform, UIMarker.UIMarkerType.Harbour, 0);
    }

    public override void OnRefresh()
    {
        base.OnRefresh();
        UpdateShop();
        Repopulate();
    }

    public void Interact()
    {
        InterfaceCore.Main.OpenHullShop(this);
    }

    public void Repopulate()
    {
        // Aims for half the base's module count, rounded down, so 10 modules gives 5 ships.
        int targetCount = GetComponentInParent<SpaceBase>().Modules.Count / 2;

        FillTemplates();

        // Destroyed ships compare equal to null in Unity, so they are pruned before counting. The
        // loop walks a copy so that removal is allowed.
        foreach (var x in Children.ToArray())
        {
            if (x == null)
                Children.Remove(x);
        }

        if (Templates.Count > 0)
        {
            if (targetCount > Children.Count)
            {
                // Each call spawns only a sixth of the shortfall plus one. With a target of 5 and
                // no ships, that is 5/6 + 1 = 1 ship, so the fleet fills up over several
                // refreshes.
                for (int i = 0; i < ((targetCount - Children.Count) / 6) + 1; i++)
                {
                    float ang = Random.Range(0f, Mathf.PI * 2f);
                    // Each ship is placed 14 units from the module at a random angle, and the same
                    // angle is passed as its rotation.
                    Vector2 pos = (Vector2)transform.position + new Vector2(Mathf.Cos(ang), Mathf.Sin(ang)) * 14f;
                    GameObject ship = EntityFactory.Main.CreateMannedShipFromTemplate(Templates[Random.Range(0, Templates.Count)], pos, ang, GetComponentInParent<SpaceBase>().UniqueName, false);

                    Children.Add(ship.GetComponent<Ship>());
                }
            }
        }
    }

    public void FillTemplates()
    {
        List<MannedShipTemplate> list = new List<MannedShipTemplate>();

        foreach (var x in DatabaseCollection.Main.mshipTemplates.Templates)
        {
            // Keeps templates whose level lies strictly within one of the current progress. With
            // progress 3, levels above 2 and below 4 pass.
            if (x.TechnologicalLevel > TechProgress.Main.Progress - 1 && x.TechnologicalLevel < TechProgress.Main.Progress + 1 && x.Tags != null)
            {
                foreach (var t in GetComponent<SpaceBaseModule>().Params.Split('|'))
                {
                    if (x.Tags.Contains(t))
                    {
                        list.Add(x);
                    }
                }
            }
        }

        Templates = list;
    }

    public void Buy(HullToSell hull, Ship buyer)
    {
        // The price is checked against and taken from the first passenger only. If the money is
        // short, nothing changes.
        if(buyer.Passengers.Passengers[0].Money >= hull.Price)
        {
            buyer.Passengers.Passengers[0].Money -= hull.Price;

            buyer.ReplaceHull(hull);

            Hulls.Remove(hull);
        }
    }

    public void UpdateShop()
    {
        Hulls = new List<HullToSell>();

        Hulls = HullShopFiller.Main.FillShop(this, true);
    }

    public void OnDestroy()
    {
        if(UIMap.Main != null)
        {
            UIMap.Main.RemoveMarker(transform);
        }
    }
}
