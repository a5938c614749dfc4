/*
 * One module of a space base: it holds the module data, draws its graphics, gets a shop or command
 * component by type, and links to other modules with drawn connection sprites. Saving writes a
 * JSON representation whose connections are indices into the base's module list. Loading takes two
 * passes: LoadModule restores fields and position for every module, then Reconnect, once all
 * modules exist, resolves the indices and calls Initialize to build graphics and functionality.
 * GenerateFrom instead fills a new module from a template by matching field names and types.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;


public class SpaceBaseModule : MonoBehaviour
{
    public string ID;
    public string Name;
    public GameObject Graphics;
    public string Sprite;
    public SpaceBaseModuleType Type;
    public Race race;
    public SpaceBaseModulePurpose Purpose;
    public float Effectivity;
    public string DialogBackground;
    public string Params;
    public List<SpaceBaseModule> ConnectedModules = new List<SpaceBaseModule>();
    public float RotSpeed;

    /// <summary>
    /// Graphics here holds the module's Sprite name, and ConnectedModules holds the indices of base
    /// modules whose lists contain this module.
    /// </summary>
    class SBModuleSerializedRepresentation{
        public string ID;
        public string Name;
        public Vector2 pos;
        public Quaternion rot;
        public string Graphics;
        public SpaceBaseModuleType Type;
        public Race race;
        public SpaceBaseModulePurpose Purpose;
        public float Effectivity;
        public string DialogBackground;
        public string Functionality;
        public string Params;
        public List<int> ConnectedModules = new List<int>();

        public SBModuleSerializedRepresentation(SpaceBaseModule module, SpaceBase bas){
            ID = module.ID;
            Name = module.Name;
            pos = module.transform.position;
            rot = module.transform.rotation;
            Graphics = module.Sprite;
            Type = module.Type;
            race = module.race;
            Purpose = module.Purpose;
            Effectivity = module.Effectivity;
            DialogBackground = module.DialogBackground;
            Params = module.Params;
            // Indices follow the order of bas.Modules at save time, so modules must be reloaded in
            // the same order. Example: if modules 0 and 2 list this one, the saved list is 0, 2.
            for (int i = 0; i < bas.Modules.Count; i++){
                if (bas.Modules[i].ConnectedModules.Contains(module)){
                    ConnectedModules.Add(i);
                }
            }
            if(module.GetComponent<SpaceBaseModuleFunctionality>() == null){
                Functionality = "None";
            }
        }



    }

    /// <summary>
    /// Writes to the first free name Parent+ID+i for i from 0, so repeated IDs get distinct files
    /// (e.g. "BaseA" + "dock" + "0", then "1").
    /// </summary>
    public virtual string SaveModule(string Parent, SpaceBase sb, string DataPath = "def"){
        // The value def marks the default and is replaced by the global data path.
        if(DataPath == "def"){
            DataPath = Core.DataPath;
        }
        for(int i=0; ; i++){
            if(!File.Exists(DataPath + Parent + ID + i.ToString() + ".sb_module")){
                File.WriteAllText(DataPath + Parent + ID + i.ToString() + ".sb_module", JsonUtility.ToJson(new SBModuleSerializedRepresentation(this, sb)));
                return(Parent + ID + i.ToString() + ".sb_module");
            }
        }
        return Parent + ID + ".sb_module";
        
    }

    public virtual void LoadModule(string Filename, SpaceBase bas, string DataPath = "def"){
        if(DataPath == "def"){
            DataPath = Core.DataPath;
        }
        // Restores fields and the 2D position only; connections, graphics and functionality wait
        // for Reconnect.
        SBModuleSerializedRepresentation module = JsonUtility.FromJson<SBModuleSerializedRepresentation>(System.IO.File.ReadAllText(DataPath+Filename));
        FillFromRepresentation(module, bas);
    }

    private void FillFromRepresentation(SBModuleSerializedRepresentation module, SpaceBase bas){
        ID = module.ID;
        Name = module.Name;
        this.transform.position = module.pos;
        this.transform.rotation = module.rot;
        Sprite = module.Graphics;
        Type = module.Type;
        race = module.race;
        Purpose = module.Purpose;
        Effectivity = module.Effectivity;
        DialogBackground = module.DialogBackground;
        Params = module.Params;
    }

    public void Reconnect(string Filename, SpaceBase bas, string DataPath = "def"){
        if(DataPath == "def"){
            DataPath = Core.DataPath;
        }
        SBModuleSerializedRepresentation module = JsonUtility.FromJson<SBModuleSerializedRepresentation>(System.IO.File.ReadAllText(DataPath+Filename));
        // Every saved index must be valid in bas.Modules, so all modules must be loaded before any
        // module reconnects.
        foreach(int k in module.ConnectedModules){
            ConnectTo(bas.Modules[k]);
        }
        Initialize();
    }

    public void Initialize(){
        // The graphics are looked up by sprite name, cloned, parented to the module and given a
        // circle collider on layer 9.
        Graphics = DatabaseCollection.Main.graphics.GetGraphics(Sprite, 1);

        GameObject GFX = Instantiate(Graphics);
        GFX.transform.position = transform.position;
        GFX.transform.parent = transform;
        GFX.AddComponent<CircleCollider2D>();
        GFX.layer = 9;

        if(Type == SpaceBaseModuleType.EquipmentShop){
            this.gameObject.AddComponent<EquipmentShopFunctionality>();
            this.GetComponent<EquipmentShopFunctionality>().Initialize();
        }
        if(Type == SpaceBaseModuleType.Market){
            this.gameObject.AddComponent<ResourceShopFunctionality>();
            this.GetComponent<ResourceShopFunctionality>().Initialize();
        }
        if(Type == SpaceBaseModuleType.Harbour){
            this.gameObject.AddComponent<HullShopFunctionality>();
            this.GetComponent<HullShopFunctionality>().Initialize();
        }
        if(Type == SpaceBaseModuleType.Command){
            this.gameObject.AddComponent<CommandModuleFunctionality>();
            this.GetComponent<CommandModuleFunctionality>().Initialize();
        }
        // The marker is added only when a SpaceBaseModuleFunctionality component is found on the
        // module after the steps above.
        if(this.GetComponent<SpaceBaseModuleFunctionality>() != null){
            SpaceBaseModuleManager.Main.AddMarker(this);
        }
    }


    public virtual void GenerateFrom(SpaceBaseModuleTemplate template){
        // Public fields of this module and of the template are paired by equal name and type, and
        // the template's value is copied. Example: Effectivity, a float on both, is copied, but
        // the template's Graphics string does not match the module's GameObject Graphics, so
        // Sprite is set from it below.
        System.Reflection.FieldInfo[] fields = this.GetType().GetFields();
        System.Reflection.FieldInfo[] templateFields = template.GetType().GetFields();

        foreach(System.Reflection.FieldInfo f in fields){ 
            foreach(System.Reflection.FieldInfo templateField in templateFields){
                if(templateField.Name == f.Name && templateField.FieldType.Equals(f.FieldType)){
                    f.SetValue(this, templateField.GetValue(template));
                }
            }
        }

        Sprite = template.Graphics;
        name = Type.ToString();
    }

    public void ConnectTo(SpaceBaseModule module){
        if(!this.ConnectedModules.Contains(module)){
            // The parent object must hold a SpaceBase, whose ConnectionImage is cloned as the
            // connection sprite.
            GameObject go = GameObject.Instantiate(this.transform.parent.GetComponent<SpaceBase>().ConnectionImage);
            // The sprite sits at the midpoint, is twice the distance wide, and is turned so its x
            // axis lies between the two modules. Example: modules at (0,0) and (4,0) give a sprite
            // at (2,0) sized 8 by 2.
            go.transform.position = (this.transform.position - module.transform.position) / 2 + module.transform.position;
            go.transform.SetParent(this.transform.parent);
            go.GetComponent<SpriteRenderer>().size = new Vector2((this.transform.position - module.transform.position).magnitude * 2, 2);
            go.transform.rotation = Quaternion.FromToRotation(Vector3.right, (this.transform.position - module.transform.position).normalized);

            // Both sides record the link, so when the other module later connects back, the check
            // above stops a second sprite from being drawn.
            module.ConnectedModules.Add(this);
            ConnectedModules.Add(module);
        }
    }

    void Start()
    {
    }

    void Update()
    {
        // Spins the module around z at RotSpeed degrees per second.
        transform.Rotate(Vector3.forward, RotSpeed * Time.deltaTime);
    }
}
