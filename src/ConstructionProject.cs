/*
 * Tracks one build job started by a SpaceBase, which is a module on that base, a new base at a
 * free spot, or a gate, together with the money and time it needs. OnStart picks a position and
 * spawns the Convener's site prefab there. OnCompletion removes the site and builds the object
 * named by ObjectToBuild unless the project failed. SaveModule writes a JSON snapshot through the
 * nested serializable class.
 */
using System;
using UnityEngine;


public class ConstructionProject
{
    public float MoneyNeeded;
    public float TimeNeeded;

    public SpaceBase Convener;

    public string Name;
    public float CurrentTime;
    public float CurrentMoney;

    public string ObjectToBuild;
    public bool Failed;
    public string pars = "";

    public enum ConstructionType
    {
        Module,
        Base,
        Gate
    }

    public ConstructionType Type;

    /// <summary>
    /// A JsonUtility-friendly snapshot that carries no Convener, Site, pos or Failed, so these are
    /// not part of a save.
    /// </summary>
    [Serializable]
    public class ConstructionProjectSerializedRepresention
    {
        public float MoneyNeeded;
        public float TimeNeeded;

        public float CurrentTime;
        public float CurrentMoney;

        public string Name;

        public string pars;
        public string ObjectToBuild;
        public ConstructionType Type;

        public ConstructionProjectSerializedRepresention(ConstructionProject proj)
        {
            Name = proj.Name;
            MoneyNeeded = proj.MoneyNeeded;
            TimeNeeded = proj.TimeNeeded;
            CurrentTime = proj.CurrentTime;
            CurrentMoney = proj.CurrentMoney;
            ObjectToBuild = proj.ObjectToBuild;
            Type = proj.Type;
            pars = proj.pars;
        }

    }

    public ConstructionProject(ConstructionProjectTemplate proj)
    {
        MoneyNeeded = proj.MoneyNeeded;
        TimeNeeded = proj.TimeNeeded;
        ObjectToBuild = proj.ObjectToBuild;
        Name = proj.Name;
        Type = proj.Type;
        pars = proj.pars;
    }

    /// <summary>
    /// Writes to the first unused name Parent + i + "project.sb_module" for i from 0 to 99, so an
    /// existing file is not overwritten, and returns that relative name. If all 100 names exist, it
    /// writes nothing and returns the unnumbered name.
    /// </summary>
    public virtual string SaveModule(string Parent)
    {
        for (int i = 0; i < 100; i++)
        {
            if (!System.IO.File.Exists(Core.DataPath + Parent + i + "project.sb_module"))
            {
                System.IO.File.WriteAllText(Core.DataPath + Parent + i + "project.sb_module", JsonUtility.ToJson(new ConstructionProjectSerializedRepresention(this)));
                return Parent + i + "project.sb_module";

            }
        }

        return Parent + "project.sb_module";
    }

    public GameObject Site;

    public Vector3 pos;

    public virtual bool CheckConditions()
    {
        return true;
    }

    /// <summary>
    /// Convener must be set before this runs. A Base project that finds no free spot sets
    /// CurrentTime equal to TimeNeeded and sets Failed, and spawns no site. A spot that is found is
    /// marked Taken. For Gate, pos is left as it was.
    /// </summary>
    public virtual void OnStart()
    {
        if (Type == ConstructionType.Module)
        {
            pos = Convener.FindPositionForNewModule();
        }

        if(Type == ConstructionType.Base)
        {
            var spot = Core.Main.FindClosestBaseSpot(Convener.transform.position);
            if(spot == null)
            {
                CurrentTime = TimeNeeded;
                Failed = true;
                return;
            }
            pos = spot.transform.position;
            spot.Taken = true;
        }

        Site = GameObject.Instantiate(Convener.CPSitePrefab, pos, Convener.CPSitePrefab.transform.rotation);
    }

    public virtual void OnExecution()
    {
        
    }

    public virtual void OnCompletion()
    {
        // Failed projects skip this step, which matters because a failed OnStart never creates
        // Site.
        if (!Failed)
        {
            GameObject.Destroy(Site.gameObject);
            if (Type == ConstructionType.Module)
            {
                
                Convener.BuildNewModule(pos, DatabaseCollection.Main.SBmoduleTemplates.GetSpaceBaseModuleFromID(ObjectToBuild));
            }

            if (Type == ConstructionType.Base)
            {
                

                SpaceBaseTemplate template = DatabaseCollection.Main.baseTemplates.GetSpaceBaseFromID(ObjectToBuild);

                EntityFactory.Main.CreateBaseFromTemplate(template, pos, 0);
            }
        }
    }


}
