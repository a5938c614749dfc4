/*
 * Template for generating a space base: its module templates, race, generation type, tuning
 * values, connection sprite and base name database. Saving goes through SpaceBaseRepresentation,
 * which stores each module template as its SBM_ link. Loading reads that shape, and Fill resolves
 * each link through the space base module database, so that database must be loaded first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

[Serializable]
public class SpaceBaseTemplate : EntityTemplate
{
    public List<SpaceBaseModuleTemplate> ModuleTemplates = new List<SpaceBaseModuleTemplate>();
    public Race RacialIdentity;
    public SpaceBaseGenerationType GenerationType;
    public float CharDistance = 5.0f;
    public float Randomness = 1.0f;
    public string ConnectionImage;
    public string BaseNameDB;
    public float GenPar1, GenPar2, GenPar3;

    /// <summary>
    /// Leaves CharDistance, Randomness, GenPar1 to GenPar3, BaseNameDB and Scale at their defaults;
    /// the module list is new but its templates are shared.
    /// </summary>
    public SpaceBaseTemplate(SpaceBaseTemplate origin){
        ID = origin.ID;
        ModuleTemplates = new List<SpaceBaseModuleTemplate>(origin.ModuleTemplates);
        RacialIdentity = origin.RacialIdentity;
        GenerationType = origin.GenerationType;
        Tags = origin.Tags;
        ConnectionImage = origin.ConnectionImage;
    }

    public SpaceBaseTemplate() {}


        public class SpaceBaseRepresentation{
        public string ID;
        public List<string> ModuleLinks = new List<string>();
        public Race RacialIdentity;
        public SpaceBaseGenerationType GenerationType;
        public float CharDistance = 5.0f;
        public float Randomness = 1.0f;
        public string ConnectionImage;
        public float GenPar1, GenPar2, GenPar3;
        public string Tags;
        public string BaseNameDB;

        public SpaceBaseRepresentation(SpaceBaseTemplate sh){
            // Scale is not part of the representation, so a loaded base keeps Scale at 1.
            ID = sh.ID;
            RacialIdentity = sh.RacialIdentity;
            GenerationType = sh.GenerationType;
            ConnectionImage = sh.ConnectionImage;
            Tags = sh.Tags;
            CharDistance = sh.CharDistance;
            Randomness = sh.Randomness;
            GenPar1 = sh.GenPar1;
            GenPar2 = sh.GenPar2;
            GenPar3 = sh.GenPar3;
            // Every module template must be non-null, since each one is turned into its link.
            foreach(SpaceBaseModuleTemplate tmp in sh.ModuleTemplates){
                ModuleLinks.Add(tmp.ToString());
            }
            BaseNameDB = sh.BaseNameDB;
            
        }
    }


   public void Fill(SpaceBaseRepresentation rep){
        ID = rep.ID;
        RacialIdentity = rep.RacialIdentity;
        GenerationType = rep.GenerationType;
        ConnectionImage = rep.ConnectionImage;
        CharDistance = rep.CharDistance;
        Randomness = rep.Randomness;
        GenPar1 = rep.GenPar1;
        GenPar2 = rep.GenPar2;
        GenPar3 = rep.GenPar3;
        Tags = rep.Tags;
        // Links are resolved and appended in saved order, so on a template that already has
        // modules the loaded ones go after them.
        foreach(string link in rep.ModuleLinks){
            ModuleTemplates.Add(DatabaseCollection.Main.SBmoduleTemplates.GetSpaceBaseModuleFromLink(link));
        }
        BaseNameDB = rep.BaseNameDB;
    }

    public override object GetImage(){
        return(new SpaceBaseRepresentation(this));
    }

    public override void LoadFromFile(string path)
    {
        SpaceBaseRepresentation rep = JsonUtility.FromJson<SpaceBaseRepresentation>(File.ReadAllText(path));
        Fill(rep);
    }

    public override string ToString()
    {
        return("SB_"+ID);
    }

}
