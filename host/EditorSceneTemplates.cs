/*
 * Builds the prefab of each template editor window that EditorManager opens, in the order of
 * EditorClasses, so a prefab's place in the returned list is the index that BuildEditorUi passes
 * to OpenEditor. EditorPrefabs makes the template-row prefab and one FieldPrefabs set once, and
 * EditorWindow reuses both for each of the 22 windows. Each window links its ObjectList and its
 * ParameterList through one ObjectHolder. The sequence, decision tree and adventure editors get
 * their own view in place of the shared field rows. Rows and widgets are tagged with EditorName,
 * whose Param kind builds names from the nearest ParameterField, so a copied row reads as
 * "Param<Field>" plus its suffix.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The template editors' prefabs (EditorManager.PrefabsEditor, opened with OpenEditor(i)): each a
/// window whose child holds the BaseEditor subclass (Close destroys the window) with its ObjectList
/// (a row per template), ObjectHolder and ParameterList (a row per public field, from the field
/// prefabs below), and the buttons NewTemplate, CopyTemplate, DeleteTemplate, CloseEditor.
/// Names: template rows "Template &lt;ID&gt;"; field rows "Param&lt;Field&gt;": type into string/int/float
/// rows, toggle bool rows, dropdown enum and template-link rows; emotional vectors
/// Param&lt;Field&gt;Happiness/Expectation/Curiosity/Admiration; arrays Param&lt;Field&gt;Add, ...Remove,
/// ...Choice (dropdown), ...Text (string and mode arrays), ...Probability/...Condition (spawns),
/// rows ...Element&lt;i&gt;; ship equipment ...Slot&lt;i&gt; (dropdown).
/// Sequence: SequenceID, SequenceScript. Decision tree: TreeID, NodeDescription, NodeHappiness,
/// NodeExpectation, NodeCuriosity, NodeAdmiration, AddOption, per option Option&lt;i&gt;Description,
/// ...Happiness, ..., ...SendsNextNode (toggle), ...Next, ...Delete. Adventure: AdventureID,
/// AdventureStart, AddLocation, DeleteLocation, AddState, DeleteState, AddTransition,
/// DeleteTransition, rows Location&lt;i&gt;, State&lt;i&gt;, Transition&lt;i&gt;, fields LocationID,
/// LocationDescription, LocationIllustration, StateDescription, TransitionDescription,
/// TransitionDestination, TransitionAction, TransitionCondition.
/// </summary>
public static partial class EditorScene
{
    /// <summary>The editors in EditorManager.PrefabsEditor's order (OpenEditor's index).</summary>
    public static readonly Type[] EditorClasses =
    {
        typeof(ItemEditor), typeof(HullTemplateEditor), typeof(ShipTemplateEditor), typeof(MannedShipEditor),
        typeof(PeopleEditor), typeof(DecorationTemplateEditor), typeof(BackgroundTemplateEditor),
        typeof(SpaceBaseModuleTemplateEditor), typeof(SpaceBaseTemplateEditor), typeof(MobBaseEditor),
        typeof(InteractOnlyEditor), typeof(GateTemplateEditor), typeof(InfoPieceEditor), typeof(LongTermGoalEditor),
        typeof(QuestTemplateEditor), typeof(EventTemplateEditor), typeof(ConstructionProjectEditor), typeof(TechEditor),
        typeof(SequenceEditor), typeof(DecisionTreeEditor), typeof(AdventureEditor), typeof(StringCollectionEditor),
    };

    /// <summary>
    /// Returns one prefab per entry of EditorClasses, in the same order; BuildEditorUi reads
    /// EditorClasses[i].Name for the button whose OpenEditor argument is i, so the two lists must
    /// keep the same length and order.
    /// </summary>
    static List<GameObject> EditorPrefabs()
    {
        // Built once and handed to every window, so all 22 ObjectLists share one row prefab, and
        // the 19 windows that use the generic ParameterList share the same 18 field prefabs.
        GameObject row = TemplateRowPrefab();
        FieldPrefabs fields = new FieldPrefabs();
        var list = new List<GameObject>();
        foreach (Type t in EditorClasses) list.Add(EditorWindow(t, row, fields));
        return list;
    }

    /// <summary>One editor prefab: window / editor (BaseEditor) / TemplateList, TemplateHolder, Parameters, buttons.</summary>
    static GameObject EditorWindow(Type editorType, GameObject row, FieldPrefabs fields)
    {
        // The class name names the window, its editor child and, in BuildEditorUi, the open
        // button: ItemEditor gives "ItemEditorWindow", the child "ItemEditor", and
        // "OpenItemEditor" labelled "Item".
        string cls = editorType.Name;
        Canvas window = Ui.Canvas(cls + "Window");
        RectTransform wr = Ui.Rt(window);
        wr.sizeDelta = new Vector2(1200, 800);
        wr.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        GameObject go = Ui.Area(cls, window.transform, new Vector2(1200, 800), Vector3.zero);
        // AddComponent by Type returns a Component; the cast throws InvalidCastException for any
        // entry of EditorClasses that does not derive from BaseEditor.
        BaseEditor editor = (BaseEditor)go.AddComponent(editorType);
        Transform e = go.transform;

        // The list sits at the upper left of the 1200 by 800 window, and its rows are copies of
        // the shared TemplateRow prefab.
        ObjectList objects = Ui.Area("TemplateList", e, new Vector2(220, 30), new Vector3(-480, 350, 0)).AddComponent<ObjectList>();
        objects.BoxPrefab = row;
        objects.offset = 30;
        objects.objectBoxes = new List<ObjectBoxEditor>();
        // The holder links the two lists: ObjectList reaches it here, and it reaches the
        // ParameterList once that list is chosen below.
        ObjectHolder holder = Ui.Add<ObjectHolder>("TemplateHolder", e);
        objects.Holder = holder;
        editor.objectList = objects;

        ParameterList parameters;
        // Only these three editor types get a view of their own; every other entry of
        // EditorClasses, 19 of the 22, gets a new "Parameters" list built from the shared field
        // prefabs.
        if (editorType == typeof(SequenceEditor)) parameters = SequenceView(e);
        else if (editorType == typeof(DecisionTreeEditor)) parameters = TreeView(e);
        else if (editorType == typeof(AdventureEditor)) parameters = AdventureView(e);
        else parameters = fields.List(e);
        // Set for whichever view was chosen, since the three special views are returned as
        // ParameterList too; Fields always starts as a new empty list.
        parameters.Editor = editor;
        parameters.Fields = new List<ParameterField>();
        holder.parameterList = parameters;

        // The four buttons call the editor's methods by name: New, Copy and Delete share one row
        // at y -360, 180 apart, and Close sits at the upper right. These names are not tagged, so
        // they stay as given in every copy of the window.
        Button("NewTemplate", e, editor, "NewObject", null, "New", new Vector3(-480, -360, 0));
        Button("CopyTemplate", e, editor, "CopyObject", null, "Copy", new Vector3(-300, -360, 0));
        Button("DeleteTemplate", e, editor, "DeleteObject", null, "Delete", new Vector3(-120, -360, 0));
        Button("CloseEditor", e, editor, "Close", null, "Close", new Vector3(500, 370, 0));
        // The prefab is the window Canvas, not the editor child, so opening an editor copies the
        // whole window with its editor inside.
        return Prefab(window.gameObject);
    }

    /// <summary>ObjectList's row: ObjectBoxEditor labelled from its template, clicked to select it.</summary>
    static GameObject TemplateRowPrefab()
    {
        GameObject go = Ui.UiObj("TemplateRow", null);
        Ui.Rt(go).sizeDelta = new Vector2(220, 28);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        ObjectBoxEditor box = go.AddComponent<ObjectBoxEditor>();
        b.onClick.AddPersistentListener(box, "SelectThis");
        Ui.Text("TemplateRowLabel", go.transform);
        // The Template kind names each copy "Template " plus the text of its first child Text, so
        // a row carries its template's name only once that label has been filled; EditorNamer
        // renames again in each LateUpdate.
        EditorName.Tag(go, EditorName.Kind.Template);
        return Prefab(go);
    }

    // ---------------------------------------------------------------- ParameterList and its field prefabs

    /// <summary>The field prefabs every ParameterList of the scene shares.</summary>
    class FieldPrefabs
    {
        /// <summary>
        /// Eighteen prefabs, one per kind of field that ParameterList can show; inside this class,
        /// String and Enum refer to these fields, not to the System types.
        /// </summary>
        readonly GameObject NonEdit, String, Int, Float, Enum, Bool, EnumArray, HullTemplate, ArrayItemTemplate,
            ShipHull, ArrayModule, ArrayInfoPiece, ShipTemplate, PersonTemplate, Mode, SpawnPars, EmVector, ArrayString;

        /// <summary>
        /// Each prefab is built once per FieldPrefabs, and EditorPrefabs makes only one instance,
        /// so every ParameterList gets the same objects.
        /// </summary>
        public FieldPrefabs()
        {
            // A row that holds only its label, 30 high; List also uses it for ItemTemplatePrefab.
            NonEdit = Prefab(FieldRow<ParameterField>("NonEditField", 30));
            String = Prefab(InputRow<StringParameter>("StringField"));
            Int = Prefab(InputRow<IntParameter>("IntField"));
            Float = Prefab(InputRow<FloatParameter>("FloatField"));
            Enum = Prefab(DropdownRow<EnumParameter>("EnumField"));
            Bool = Prefab(ToggleRow());
            EnumArray = Prefab(ArrayRow<ArrayEnumParameter>("EnumArrayField"));
            HullTemplate = Prefab(DropdownRow<HullTemplateParameter>("HullField"));
            ArrayItemTemplate = Prefab(ArrayRow<ArrayItemTemplateParameter>("ItemArrayField"));
            ShipHull = Prefab(EquipmentRow());
            ArrayModule = Prefab(ArrayRow<ArrayModuleTemplateParameter>("ModuleArrayField"));
            ArrayInfoPiece = Prefab(ArrayRow<ArrayInfoPieceParameter>("InfoArrayField"));
            ShipTemplate = Prefab(DropdownRow<ShipTemplateParameter>("ShipField"));
            PersonTemplate = Prefab(DropdownRow<PersonTemplateParameter>("PersonField"));
            Mode = Prefab(ArrayRow<ArrayModeParameter>("ModeArrayField"));
            SpawnPars = Prefab(ArrayRow<ArraySpawnPars>("SpawnArrayField"));
            EmVector = Prefab(EmotionRow());
            ArrayString = Prefab(ArrayRow<ArrayStringParameter>("StringArrayField"));
        }

        /// <summary>The ParameterList "Parameters" with every field prefab set.</summary>
        public ParameterList List(Transform parent)
        {
            // Each call makes a new ParameterList named "Parameters" under the given editor; only
            // the prefab references are shared between editors.
            ParameterList p = Ui.Area("Parameters", parent, new Vector2(600, 30), new Vector3(100, 350, 0)).AddComponent<ParameterList>();
            p.OffsetDown = 4;
            p.NonEditPrefab = NonEdit;
            p.StringPrefab = String;
            p.IntPrefab = Int;
            p.FloatPrefab = Float;
            p.EnumPrefab = Enum;
            p.BoolPrefab = Bool;
            p.EnumArrayPrefab = EnumArray;
            p.ItemTemplatePrefab = NonEdit; // no template field holds a single ItemTemplate
            p.HullTemplatePrefab = HullTemplate;
            p.ArrayItemTemplatePrefab = ArrayItemTemplate;
            p.ShipHullPrefab = ShipHull;
            p.ArrayModulePrefab = ArrayModule;
            p.ArrayInfoPiecePrefab = ArrayInfoPiece;
            p.ShipTemplatePrefab = ShipTemplate;
            p.PersonTemplatePrefab = PersonTemplate;
            p.ModeTemplate = Mode;
            p.SpawnParsTemplate = SpawnPars;
            p.EmVectorPrefab = EmVector;
            p.ArrayStringPrefab = ArrayString;
            return p;
        }
    }

    /// <summary>A field row: the ParameterField with its Label ("Param&lt;Field&gt;Label").</summary>
    static GameObject FieldRow<T>(string name, float height) where T : ParameterField
    {
        // The row is 560 wide by the given height: 30 for one-line rows, and 150 for array and
        // equipment rows, which hold a list of element rows.
        GameObject go = Ui.UiObj(name, null);
        Ui.Rt(go).sizeDelta = new Vector2(560, height);
        T field = go.AddComponent<T>();
        field.Label = Ui.Text("Label", go.transform);
        field.Label.transform.localPosition = new Vector3(-200, 0, 0);
        // GetComponentInParent searches the object itself before its parents, so both tags resolve
        // to the ParameterField added here: a field named ID gives the row "ParamID" and its label
        // "ParamIDLabel". When the field has no Name, FieldName uses the label's text instead.
        EditorName.Tag(field.Label.gameObject, EditorName.Kind.Param, "Label");
        EditorName.Tag(go, EditorName.Kind.Param);
        return go;
    }

    /// <summary>String, int and float rows: the InputField on the row itself; the end of an edit sends the value.</summary>
    static GameObject InputRow<T>(string name) where T : ParameterField
    {
        // The InputField sits on the row object, and its value text is tagged "Value": for a field
        // named Price, the row to type into is "ParamPrice" and its text is "ParamPriceValue".
        GameObject go = FieldRow<T>(name, 30);
        go.AddComponent<Image>();
        InputField f = go.AddComponent<InputField>();
        f.textComponent = Ui.Text("Value", go.transform);
        EditorName.Tag(f.textComponent.gameObject, EditorName.Kind.Param, "Value");
        // GetComponent finds the ParameterField that FieldRow added, and each end of edit calls
        // its SendValue.
        f.onEndEdit.AddPersistentListener(go.GetComponent<T>(), "SendValue");
        return go;
    }

    /// <summary>Enum and template-link rows: the Dropdown on the row itself; a change sends the value.</summary>
    static GameObject DropdownRow<T>(string name) where T : ParameterField
    {
        // Enum rows and the hull, ship and person template links all share this shape; only the
        // ParameterField type differs.
        GameObject go = FieldRow<T>(name, 30);
        go.AddComponent<Image>();
        Dropdown d = go.AddComponent<Dropdown>();
        d.onValueChanged.AddPersistentListener(go.GetComponent<T>(), "SendValue");
        return go;
    }

    static GameObject ToggleRow()
    {
        // The Toggle sits on the row itself, and each change of value calls
        // BoolParameter.SendValue.
        GameObject go = FieldRow<BoolParameter>("BoolField", 30);
        Toggle t = go.AddComponent<Toggle>();
        t.onValueChanged.AddPersistentListener(go.GetComponent<BoolParameter>(), "SendValue");
        return go;
    }

    /// <summary>A child InputField of a field row, named "Param&lt;Field&gt;" + suffix; its end of edit calls target.method.</summary>
    static InputField ChildInput(GameObject row, string suffix, Object target, string method, Vector3 localPos)
    {
        // The object is named only by the suffix; the Param tag below turns that into "Param" +
        // field + suffix once the row's copy is renamed. A null target adds no end-of-edit
        // listener.
        InputField f = Ui.Input(suffix, row.transform);
        Ui.Rt(f).sizeDelta = new Vector2(120, 28);
        f.transform.localPosition = localPos;
        if (target != null) f.onEndEdit.AddPersistentListener(target, method);
        EditorName.Tag(f.gameObject, EditorName.Kind.Param, suffix);
        return f;
    }

    static GameObject EmotionRow()
    {
        // Four inputs, 100 apart from x -60 to 240, each calling SendValue; for a field named Mood
        // they become ParamMoodHappiness, ParamMoodExpectation, ParamMoodCuriosity and
        // ParamMoodAdmiration.
        GameObject go = FieldRow<EmotionalVectorParameter>("EmotionField", 30);
        EmotionalVectorParameter p = go.GetComponent<EmotionalVectorParameter>();
        p.Hapinness = ChildInput(go, "Happiness", p, "SendValue", new Vector3(-60, 0, 0));
        p.Expectation = ChildInput(go, "Expectation", p, "SendValue", new Vector3(40, 0, 0));
        p.Curiousity = ChildInput(go, "Curiosity", p, "SendValue", new Vector3(140, 0, 0));
        p.Admiration = ChildInput(go, "Admiration", p, "SendValue", new Vector3(240, 0, 0));
        return go;
    }

    /// <summary>
    /// A list field: the element rows (ArrayElementList), the chooser dropdown that sets the chosen
    /// element (ArrayElementChooser), the + and - buttons (ArrayElementList.Add/Remove) and, for
    /// strings and modes, the text of the chosen element.
    /// </summary>
    static GameObject ArrayRow<T>(string name) where T : ArrayParameter
    {
        // Seven field kinds use this shape: the enum, item, module, info piece, mode, spawn and
        // string arrays.
        GameObject go = FieldRow<T>(name, 150);
        T p = go.GetComponent<T>();

        ArrayElementList elements = Ui.Area("Elements", go.transform, new Vector2(240, 26), new Vector3(-40, 60, 0)).AddComponent<ArrayElementList>();
        // Each call makes a new element prefab, so the array kinds do not share one.
        elements.Representation = ElementRowPrefab();
        elements.DownOffset = 2;
        // The list and the parameter point at each other, and so do the chooser and the parameter
        // below.
        elements.Main = p;
        elements.representations = new List<ArrayElementRepresentation>();
        p.ElementList = elements;

        GameObject choice = Ui.Area("Choice", go.transform, new Vector2(200, 28), new Vector3(200, 60, 0));
        Dropdown d = choice.AddComponent<Dropdown>();
        ArrayElementChooser chooser = choice.AddComponent<ArrayElementChooser>();
        chooser.Main = p;
        d.onValueChanged.AddPersistentListener(chooser, "Choose");
        EditorName.Tag(choice, EditorName.Kind.Param, "Choice");
        p.Chooser = chooser;

        // The buttons stack on the right: + at y 25, - at y -10, and any text inputs from y -45
        // down. The tags turn the names "Add" and "Remove" into "Param<Field>Add" and
        // "Param<Field>Remove".
        Button add = Button("Add", go.transform, elements, "Add", null, "+", new Vector3(200, 25, 0));
        EditorName.Tag(add.gameObject, EditorName.Kind.Param, "Add");
        Button remove = Button("Remove", go.transform, elements, "Remove", null, "-", new Vector3(200, -10, 0));
        EditorName.Tag(remove.gameObject, EditorName.Kind.Param, "Remove");

        // The runtime type of p picks the extra inputs: string and mode arrays get a "Text" input
        // that calls OnInputModified, and the other array kinds get none here except spawns.
        if (p is ArrayStringParameter s) s.pars = ChildInput(go, "Text", s, "OnInputModified", new Vector3(200, -45, 0));
        if (p is ArrayModeParameter m) m.pars = ChildInput(go, "Text", m, "OnInputModified", new Vector3(200, -45, 0));
        if (p is ArraySpawnPars sp)
        {
            // These two inputs get no listener here; they are only stored on ArraySpawnPars, at y
            // -45 and -75.
            sp.Probability = ChildInput(go, "Probability", null, null, new Vector3(200, -45, 0));
            sp.Condition = ChildInput(go, "Condition", null, null, new Vector3(200, -75, 0));
        }
        return go;
    }

    /// <summary>An array element row: clicked to choose it.</summary>
    static GameObject ElementRowPrefab()
    {
        GameObject go = Ui.UiObj("Element", null);
        Ui.Rt(go).sizeDelta = new Vector2(240, 24);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        ArrayElementRepresentation rep = go.AddComponent<ArrayElementRepresentation>();
        b.onClick.AddPersistentListener(rep, "ChooseThis");
        Ui.Text("ElementLabel", go.transform);
        // The Element kind names each copy "Param" + the enclosing field + "Element" +
        // AssociatedIndex, e.g. ParamTagsElement0, and gives no name while either component is
        // missing.
        EditorName.Tag(go, EditorName.Kind.Element);
        return Prefab(go);
    }

    /// <summary>A ship template's equipment: one row per hull slot with a dropdown of the equipment templates.</summary>
    static GameObject EquipmentRow()
    {
        // Built on FieldRow like the other rows, so the row takes its name from the
        // ParameterField; for ShipEquipmentParameter, FieldName falls back to the label's text
        // when Name is empty.
        GameObject go = FieldRow<ShipEquipmentParameter>("EquipmentField", 150);
        ShipEquipmentParameter p = go.GetComponent<ShipEquipmentParameter>();
        p.ReprParent = Ui.Area("Slots", go.transform, new Vector2(400, 26), new Vector3(60, 60, 0)).transform;
        p.representations = new List<EquipmentTemplateRepresentation>();
        p.DownOffset = 2;

        // The slot prefab is built once here, since EquipmentRow runs once per FieldPrefabs. A
        // change of each copy's dropdown calls SetSomething, and the Slot tag names the copy by
        // TargetIndex, e.g. ParamEquipedSlot0.
        GameObject slot = Ui.UiObj("Slot", null);
        Ui.Rt(slot).sizeDelta = new Vector2(400, 26);
        slot.AddComponent<Image>();
        Dropdown d = slot.AddComponent<Dropdown>();
        EquipmentTemplateRepresentation rep = slot.AddComponent<EquipmentTemplateRepresentation>();
        rep.Label = Ui.Text("SlotLabel", slot.transform);
        d.onValueChanged.AddPersistentListener(rep, "SetSomething");
        EditorName.Tag(slot, EditorName.Kind.Slot);
        p.EquipReprPrefab = Prefab(slot);
        return go;
    }

    // ---------------------------------------------------------------- the three editors with their own views

    static InputField Field(string name, Transform parent, Object target, string method, Vector3 localPos)
    {
        // Unlike ChildInput, these inputs are not tagged, so the names given here, such as
        // SequenceID or TreeID, are the names to type into.
        InputField f = Ui.Input(name, parent);
        Ui.Rt(f).sizeDelta = new Vector2(300, 30);
        f.transform.localPosition = localPos;
        if (target != null) f.onEndEdit.AddPersistentListener(target, method);
        return f;
    }

    /// <summary>SequenceViewList: the sequence's ID and its Lua script.</summary>
    static ParameterList SequenceView(Transform parent)
    {
        // Named "Parameters" like the generic list; SequenceViewList is returned as the
        // ParameterList that EditorWindow links to the editor.
        GameObject go = Ui.Area("Parameters", parent, new Vector2(600, 400), new Vector3(100, 150, 0));
        SequenceViewList v = go.AddComponent<SequenceViewList>();
        v.ID = Field("SequenceID", go.transform, v, "OnChangedID", new Vector3(0, 180, 0));
        v.Scr = Field("SequenceScript", go.transform, v, "OnChangedSeq", new Vector3(0, 0, 0));
        // Field sets the input to 300 by 30; the script box is then widened to 600 by 300.
        Ui.Rt(v.Scr).sizeDelta = new Vector2(600, 300);
        return v;
    }

    /// <summary>DecisionTreeNodeView: the tree's ID, the shown node's text and emotion, its options (OptionsList) and AddOption.</summary>
    static ParameterList TreeView(Transform parent)
    {
        GameObject go = Ui.Area("Parameters", parent, new Vector2(800, 700), new Vector3(150, 0, 0));
        DecisionTreeNodeView v = go.AddComponent<DecisionTreeNodeView>();
        Transform t = go.transform;
        // The description and all four emotion inputs call OnChangedNode; only the tree ID has a
        // handler of its own. The emotion inputs sit 200 apart at y 250.
        v.DecisionTreeName = Field("TreeID", t, v, "OnChangedDTName", new Vector3(-200, 330, 0));
        v.Description = Field("NodeDescription", t, v, "OnChangedNode", new Vector3(-200, 290, 0));
        v.Hap = Field("NodeHappiness", t, v, "OnChangedNode", new Vector3(-300, 250, 0));
        v.Exp = Field("NodeExpectation", t, v, "OnChangedNode", new Vector3(-100, 250, 0));
        v.Cur = Field("NodeCuriosity", t, v, "OnChangedNode", new Vector3(100, 250, 0));
        v.Adm = Field("NodeAdmiration", t, v, "OnChangedNode", new Vector3(300, 250, 0));
        OptionsList options = Ui.Area("Options", t, new Vector2(800, 420), new Vector3(0, 0, 0)).AddComponent<OptionsList>();
        options.Representation = OptionPrefab();
        options.DownOffset = 10;
        options.view = v;
        // representations and Representations are two separate lists. EditorName's Option kind
        // looks up an option's index in representations, so an option missing from that list gets
        // index -1 in its name.
        options.representations = new List<DecisionOptionRepresentation>();
        options.Representations = new List<DecisionOptionRepresentation>();
        v.options = options;
        Button("AddOption", t, v, "AddOption", null, "Add option", new Vector3(300, 330, 0));
        return v;
    }

    /// <summary>One decision option: its texts and emotion, whether it leads to a next node, Next (show that node) and Delete.</summary>
    static GameObject OptionPrefab()
    {
        GameObject go = Ui.UiObj("Option", null);
        Ui.Rt(go).sizeDelta = new Vector2(190, 420);
        go.AddComponent<Image>();
        DecisionOptionRepresentation o = go.AddComponent<DecisionOptionRepresentation>();
        EditorName.Tag(go, EditorName.Kind.Option);
        // y starts at 190 inside the 420-high row, and the local function F lowers it by 28 after
        // each input, so the order of the calls below is the top-to-bottom order.
        float y = 190;
        InputField F(string suffix)
        {
            InputField f = Ui.Input(suffix, go.transform);
            Ui.Rt(f).sizeDelta = new Vector2(180, 26);
            f.transform.localPosition = new Vector3(0, y, 0);
            y -= 28;
            f.onEndEdit.AddPersistentListener(o, "UpdateObject");
            EditorName.Tag(f.gameObject, EditorName.Kind.Option, suffix);
            return f;
        }
        // The twelve inputs run from y 190 down to -118, which leaves y at -146 for the toggle;
        // Next and Delete sit 30 lower, at x -45 and 45. Each input is named "Option" + index +
        // its suffix, e.g. Option0Description, and each end of edit calls UpdateObject.
        o.Description = F("Description");
        o.Hapinness = F("Happiness");
        o.Expectation = F("Expectation");
        o.Curiousity = F("Curiosity");
        o.Admiration = F("Admiration");
        o.Mode = F("Mode");
        o.Goal = F("Goal");
        o.InfoToShare = F("InfoToShare");
        o.Condition = F("Condition");
        o.Sequence = F("Sequence");
        o.SendToNext = F("SendToNext");
        o.ChangeCharacter = F("ChangeCharacter");
        Toggle next = Ui.Toggle("SendsNextNode", go.transform);
        next.transform.localPosition = new Vector3(0, y, 0);
        // The toggle reports to the same UpdateObject as the inputs.
        next.onValueChanged.AddPersistentListener(o, "UpdateObject");
        EditorName.Tag(next.gameObject, EditorName.Kind.Option, "SendsNextNode");
        o.SendsNextNode = next;
        Button b = Ui.Button("Next", go.transform, o, "OnGetToNextNode", null, "Next node");
        b.transform.localPosition = new Vector3(-45, y - 30, 0);
        EditorName.Tag(b.gameObject, EditorName.Kind.Option, "Next");
        b = Ui.Button("Delete", go.transform, o, "OnDelete", null, "Delete");
        b.transform.localPosition = new Vector3(45, y - 30, 0);
        EditorName.Tag(b.gameObject, EditorName.Kind.Option, "Delete");
        return Prefab(go);
    }

    /// <summary>AdventureNodeView: the adventure's ID and entry point, its locations, their states and transitions.</summary>
    static ParameterList AdventureView(Transform parent)
    {
        GameObject go = Ui.Area("Parameters", parent, new Vector2(900, 700), new Vector3(150, 0, 0));
        AdventureNodeView v = go.AddComponent<AdventureNodeView>();
        Transform t = go.transform;
        // This view uses TextMesh Pro inputs from TmpInput, while the sequence and tree views use
        // legacy InputFields from Field. The ID and the start location both call UpdateAdventure.
        v.IDtext = TmpInput("AdventureID", t, v, "UpdateAdventure", new Vector3(-250, 330, 0));
        v.StartingLocation = TmpInput("AdventureStart", t, v, "UpdateAdventure", new Vector3(150, 330, 0));
        // Three columns at x -380, -80 and 220, each with a row prefab of its own from ChoiceList;
        // their Add and Delete buttons form a row above, at y 290.
        v.locationList = ChoiceList("Locations", t, v, new Vector3(-380, 250, 0));
        v.stateList = ChoiceList("States", t, v, new Vector3(-80, 250, 0));
        v.transitionList = ChoiceList("Transitions", t, v, new Vector3(220, 250, 0));
        Button("AddLocation", t, v, "AddLocation", null, "Add location", new Vector3(-420, 290, 0));
        Button("DeleteLocation", t, v, "DeleteLocation", null, "Delete location", new Vector3(-250, 290, 0));
        Button("AddState", t, v, "AddState", null, "Add state", new Vector3(-80, 290, 0));
        Button("DeleteState", t, v, "DeleteState", null, "Delete state", new Vector3(90, 290, 0));
        Button("AddTransition", t, v, "AddTransition", null, "Add transition", new Vector3(260, 290, 0));
        Button("DeleteTransition", t, v, "DeleteTransition", null, "Delete transition", new Vector3(430, 290, 0));
        // The location and state fields fill the left column from y -60 down, and the transition
        // fields fill the right column at x 150.
        v.LocationID = TmpInput("LocationID", t, v, "UpdateLocation", new Vector3(-250, -60, 0));
        v.LocationDescription = TmpInput("LocationDescription", t, v, "UpdateLocation", new Vector3(-250, -100, 0));
        v.LocationIllustration = TmpInput("LocationIllustration", t, v, "UpdateLocation", new Vector3(-250, -140, 0));
        // The illustration input gets two listeners: UpdateLocation from TmpInput, and
        // UpdatePreview added here.
        v.LocationIllustration.onEndEdit.AddPersistentListener(v, "UpdatePreview");
        v.StateDescription = TmpInput("StateDescription", t, v, "UpdateState", new Vector3(-250, -180, 0));
        v.TransitionDescription = TmpInput("TransitionDescription", t, v, "UpdateTransition", new Vector3(150, -60, 0));
        v.TransitionDestination = TmpInput("TransitionDestination", t, v, "UpdateTransition", new Vector3(150, -100, 0));
        v.TransitionAction = TmpInput("TransitionAction", t, v, "UpdateTransition", new Vector3(150, -140, 0));
        v.TransitionCondition = TmpInput("TransitionCondition", t, v, "UpdateTransition", new Vector3(150, -180, 0));
        v.Preview = Ui.Image("AdventurePreview", t);
        v.Preview.transform.localPosition = new Vector3(150, -280, 0);
        return v;
    }

    /// <summary>A LocationList of ChoiceRepresentation rows (locations, states or transitions), clicked to select.</summary>
    static LocationList ChoiceList(string name, Transform parent, AdventureNodeView view, Vector3 localPos)
    {
        // Each call builds its own Choice prefab, so locations, states and transitions do not
        // share one.
        LocationList l = Ui.Area(name, parent, new Vector2(260, 300), localPos).AddComponent<LocationList>();
        l.View = view;
        l.DownOffset = 30;
        l.representations = new List<ChoiceRepresentation>();
        GameObject go = Ui.UiObj("Choice", null);
        Ui.Rt(go).sizeDelta = new Vector2(250, 28);
        Image img = go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        b.targetGraphic = img;
        ChoiceRepresentation rep = go.AddComponent<ChoiceRepresentation>();
        rep.label = Tmp("ChoiceLabel", go.transform);
        b.onClick.AddPersistentListener(rep, "onPressed");
        // The Choice kind names each copy from the component's func and ObjNum, e.g. Location0;
        // the label here is a TextMesh Pro text, which this kind does not read.
        EditorName.Tag(go, EditorName.Kind.Choice);
        l.Representation = Prefab(go);
        return l;
    }
}
