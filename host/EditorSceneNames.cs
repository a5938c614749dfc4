using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Host only, no game logic: keeps a readable, unique name on a row or widget that the editor's
/// own code makes by Instantiate (which names every copy "Prefab(Clone)"), so a typed command can
/// reach it. The name follows what the row shows:
/// Param: "Param" + field name + Suffix (ParameterList rows and their widgets: ParamID, ParamTagsAdd);
/// Template: "Template " + label (ObjectList rows: "Template IT_Food");
/// Place: "Place " + label (SelectionPanel's template buttons: "Place SH_Rookie");
/// Element: "Param" + field + "Element" + index (array rows: ParamTagsElement0);
/// Slot: "Param" + field + "Slot" + index (ship equipment slots: ParamEquipedSlot0);
/// Option: "Option" + index + Suffix (decision tree options: Option0Description, Option0Next);
/// Choice: list kind + index (adventure rows: Location0, State0, Transition0);
/// Layer: "Layer" + number (EditorLayers toggles: Layer11).
/// </summary>
public class EditorName : MonoBehaviour
{
    public enum Kind { Param, Template, Place, Element, Slot, Option, Choice, Layer }

    public Kind kind;
    public string Suffix = "";

    void Start() { Rename(); }

    public void Rename()
    {
        string n = Compute();
        if (n != null && n != name) name = n;
    }

    string Compute()
    {
        switch (kind)
        {
            case Kind.Param:
                ParameterField pf = GetComponentInParent<ParameterField>();
                return pf == null ? null : "Param" + FieldName(pf) + Suffix;
            case Kind.Template:
            case Kind.Place:
                Text label = GetComponentInChildren<Text>();
                return label == null ? null : (kind == Kind.Template ? "Template " : "Place ") + label.text;
            case Kind.Element:
                ArrayElementRepresentation e = GetComponent<ArrayElementRepresentation>();
                ParameterField array = GetComponentInParent<ParameterField>();
                return e == null || array == null ? null : "Param" + FieldName(array) + "Element" + e.AssociatedIndex;
            case Kind.Slot:
                EquipmentTemplateRepresentation s = GetComponent<EquipmentTemplateRepresentation>();
                ParameterField ship = GetComponentInParent<ParameterField>();
                return s == null || ship == null ? null : "Param" + FieldName(ship) + "Slot" + s.TargetIndex;
            case Kind.Option:
                DecisionOptionRepresentation o = GetComponentInParent<DecisionOptionRepresentation>();
                OptionsList list = GetComponentInParent<OptionsList>();
                return o == null || list == null ? null : "Option" + list.representations.IndexOf(o) + Suffix;
            case Kind.Choice:
                ChoiceRepresentation c = GetComponent<ChoiceRepresentation>();
                return c == null ? null : c.func + c.ObjNum;
            case Kind.Layer:
                LayerRepresentationEditor l = GetComponent<LayerRepresentationEditor>();
                return l == null ? null : "Layer" + l.Lnumber;
        }
        return null;
    }

    /// <summary>The field's name (ShipEquipmentParameter shows it on its label only).</summary>
    static string FieldName(ParameterField pf)
    {
        return string.IsNullOrEmpty(pf.Name) && pf.Label != null ? pf.Label.text : pf.Name;
    }

    /// <summary>Adds the name keeper to a prefab object.</summary>
    public static EditorName Tag(GameObject go, Kind kind, string suffix = "")
    {
        EditorName n = go.AddComponent<EditorName>();
        n.kind = kind;
        n.Suffix = suffix;
        return n;
    }
}

/// <summary>
/// Host only: renames every EditorName row at the end of each frame, so rows that the editor's
/// code made during this frame's Start or Update carry their names before the next command.
/// </summary>
public class EditorNamer : MonoBehaviour
{
    void LateUpdate()
    {
        foreach (EditorName n in FindObjectsOfType<EditorName>()) n.Rename();
    }
}
