using System.Collections.Generic;
using UnityEngine;

/// <summary>Scene parts that several scenes hold alike.</summary>
public static class Common
{
    /// <summary>The DatabaseCollection with its 22 template databases and the GraphicsDatabase.</summary>
    public static DatabaseCollection Databases(bool loadOnStart = true)
    {
        GameObject go = Ui.Obj("DatabaseCollection");
        DatabaseCollection db = go.AddComponent<DatabaseCollection>();
        db.LoadOnStart = loadOnStart;
        db.itemTemplates = go.AddComponent<ItemTemplateBase>();
        db.shipTemplates = go.AddComponent<ShipTemplateBase>();
        db.hullTemplates = go.AddComponent<HullTemplateBase>();
        db.decorTemplates = go.AddComponent<DecorationTemplateBase>();
        db.SBmoduleTemplates = go.AddComponent<SpaceBaseModuleTemplateBase>();
        db.baseTemplates = go.AddComponent<SpaceBaseBase>();
        db.infoTemplates = go.AddComponent<InfoPieceBase>();
        db.peopleTemplates = go.AddComponent<PeopleTemplateBase>();
        db.mshipTemplates = go.AddComponent<MannedShipBase>();
        db.treeBase = go.AddComponent<PremadeDecisionTreeBase>();
        db.goalBase = go.AddComponent<LongGoalBase>();
        db.seqBase = go.AddComponent<SequenceDatabase>();
        db.bgBase = go.AddComponent<BackgroundTemplateBase>();
        db.qtBase = go.AddComponent<QuestTemplateBase>();
        db.cpBase = go.AddComponent<ConstructionProjectBase>();
        db.mbBase = go.AddComponent<MobBaseBase>();
        db.ioeBase = go.AddComponent<IOETemplateBase>();
        db.gateBase = go.AddComponent<GateTemplateBase>();
        db.eventBase = go.AddComponent<EventTemplateBase>();
        db.techBase = go.AddComponent<TechBase>();
        db.advBase = go.AddComponent<AdventureBase>();
        db.stBase = go.AddComponent<StringCollectionBase>();
        db.graphics = Graphics();
        return db;
    }

    /// <summary>The GraphicsDatabase: a blank placeholder sprite as graphicObjects[0] and the sprite prefab it copies per image.</summary>
    public static GraphicsDatabase Graphics()
    {
        GraphicsDatabase g = Ui.Add<GraphicsDatabase>("GraphicsDatabase");
        GameObject blank = Runtime.MakePrefab(new GameObject("Blank"));
        blank.AddComponent<SpriteRenderer>().sprite = Ui.Blank;
        GameObject connector = Runtime.MakePrefab(new GameObject("Connector"));
        connector.AddComponent<SpriteRenderer>().sprite = Ui.Blank;
        g.graphicObjects = new List<GameObject> { blank, connector };
        GameObject gr = Runtime.MakePrefab(new GameObject("GRPrefab"));
        gr.AddComponent<MeshFilter>();
        gr.AddComponent<MeshRenderer>();
        gr.AddComponent<CSSprite>();
        g.GRPrefab = gr;
        return g;
    }
}
