/*
 * Builds an editable property sheet for any object. SendObject clears the old rows, reflects over
 * the object's public fields in name order, and creates one prefab per field, chosen by field
 * type. It stacks the rows downward and grows the panel as it goes. Each row's ParameterField
 * receives this list and the field's name and current value. When a row sends a value back,
 * InflectChange writes it into the matching field by reflection and notifies Editor, if set.
 * RenderObject holds the edited object between these calls, so SendObject must run before any
 * InflectChange.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class ParameterList : MonoBehaviour
{
    public float OffsetDown = 30;

    public GameObject NonEditPrefab;


    public GameObject StringPrefab;
    public GameObject IntPrefab;
    public GameObject FloatPrefab;
    public GameObject EnumPrefab;
    public GameObject BoolPrefab;
    public GameObject EnumArrayPrefab;
    public GameObject ItemTemplatePrefab;
    public GameObject HullTemplatePrefab;
    public GameObject ArrayItemTemplatePrefab;
    public GameObject ShipHullPrefab;
    public GameObject ArrayModulePrefab;
    public GameObject ArrayInfoPiecePrefab;


    public GameObject ShipTemplatePrefab;
    public GameObject PersonTemplatePrefab;

    public GameObject ModeTemplate;
    public GameObject SpawnParsTemplate;

    public GameObject EmVectorPrefab;

    public GameObject ArrayStringPrefab;

    public Vector3 ConstantOffset;

    public List<ParameterField> Fields;

    public object RenderObject;

    public virtual void SendObject(object obj)
    {
        var fieldCount = Fields.Count;
        // The count is fixed first because RemoveAt(0) shrinks the list.
        for (int i = 0; i < fieldCount; i++)
        {
            Destroy(Fields[0].gameObject);
            Fields.RemoveAt(0);
        }
        RenderObject = obj;
        // Sorting by name fixes the top-to-bottom order. GetFields returns public fields only,
        // static ones included.
        FieldInfo[] info = obj.GetType().GetFields().OrderBy(field => field.Name).ToArray();
        var currentSizeOffset = 0f;
        // The height starts at (fields + 1) * OffsetDown and the width is kept; 4 fields with
        // OffsetDown 30 give 150. Each row's own height is added later.
        GetComponent<RectTransform>().sizeDelta = Vector2.up * ((info.Length +1) * OffsetDown) + Vector2.right * GetComponent<RectTransform>().sizeDelta.x;
        foreach (FieldInfo field in info)
        {
            GameObject newTarget;
            // The first match wins, so exact types are tested before the IsEnum and List<> checks.
            // Any other type falls back to NonEditPrefab.
            if (field.FieldType.Equals(typeof(string)))
            {
                newTarget = Instantiate(StringPrefab);
            }
            else if (field.FieldType.Equals(typeof(float)))
            {
                newTarget = Instantiate(FloatPrefab);
            }
            else if (field.FieldType.Equals(typeof(int)))
            {
                newTarget = Instantiate(IntPrefab);
            }
            else if (field.FieldType.Equals(typeof(EmotionalVector)))
            {
                newTarget = Instantiate(EmVectorPrefab);
            }
            else if (field.FieldType.Equals(typeof(bool)))
            {
                newTarget = Instantiate(BoolPrefab);
            }
            else if (field.FieldType.Equals(typeof(ItemTemplate)))
            {
                newTarget = Instantiate(ItemTemplatePrefab);
            }
            else if (field.FieldType.Equals(typeof(HullTemplate)))
            {
                newTarget = Instantiate(HullTemplatePrefab);
            }
            else if (field.FieldType.Equals(typeof(ShipTemplate)))
            {
                newTarget = Instantiate(ShipTemplatePrefab);
            }
            else if (field.FieldType.Equals(typeof(PersonTemplate)))
            {
                newTarget = Instantiate(PersonTemplatePrefab);
            }
            else if (field.FieldType.IsEnum)
            {
                newTarget = Instantiate(EnumPrefab);
            }
            else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>)) 
            {
                if(field.FieldType.GetGenericArguments()[0].IsEnum)
                {
                    newTarget = Instantiate(EnumArrayPrefab);
                }
                else if(field.FieldType.GetGenericArguments()[0] == typeof(ItemTemplate))
                {
                    newTarget = Instantiate(ArrayItemTemplatePrefab);
                }
                else if(field.FieldType.GetGenericArguments()[0] == typeof(string))
                {
                    newTarget = Instantiate(ArrayStringPrefab);
                }
                else if(field.FieldType.GetGenericArguments()[0] == typeof(EquipmentTemplate) && obj is ShipTemplate)
                {
                    newTarget = Instantiate(ShipHullPrefab);
                }
                else if(field.FieldType.GetGenericArguments()[0] == typeof(SpaceBaseModuleTemplate))
                {
                    newTarget = Instantiate(ArrayModulePrefab);
                }
                else if(field.FieldType.GetGenericArguments()[0] == typeof(InfoPiece))
                {
                    newTarget = Instantiate(ArrayInfoPiecePrefab);
                }
                else if(field.FieldType.GetGenericArguments()[0] == typeof(ModeTemplate))
                {
                    newTarget = Instantiate(ModeTemplate);
                }
                else if(field.FieldType.GetGenericArguments()[0] == typeof(SpawnParams))
                {
                    newTarget = Instantiate(SpawnParsTemplate);
                }
                else
                {
                    newTarget = Instantiate(NonEditPrefab);
                }
            }
            else
            {
                newTarget = Instantiate(NonEditPrefab);
            }
            // The position is set before SetParent, which keeps the world position by default, so
            // the row starts at this panel's position plus ConstantOffset.
            newTarget.transform.position = transform.position + ConstantOffset;
            newTarget.transform.SetParent(transform);
            // Each row is centred by adding half its height before placing it and half after, plus
            // OffsetDown. Rows 40 and 20 tall with OffsetDown 30 land 20 and 80 below the start.
            currentSizeOffset += newTarget.GetComponent<RectTransform>().rect.size.y / 2;
            newTarget.transform.position += Vector3.down * currentSizeOffset;
            currentSizeOffset += newTarget.GetComponent<RectTransform>().rect.size.y / 2;
            currentSizeOffset += OffsetDown;
            // The list is set here so that SendValue can reach InflectChange.
            newTarget.GetComponent<ParameterField>().list = this;
            newTarget.GetComponent<ParameterField>().Initialize(field.Name, field.GetValue(obj));
            Fields.Add(newTarget.GetComponent<ParameterField>());

            // The panel grows by each row's sizeDelta height on top of the initial estimate.
            GetComponent<RectTransform>().sizeDelta += Vector2.up * newTarget.GetComponent<RectTransform>().sizeDelta.y;
        }
    }
    /// <summary>
    /// Fields are matched by exact name. Value must be assignable to the field's type, or
    /// FieldInfo.SetValue throws.
    /// </summary>
    public void InflectChange(string Name, object Value, object Sender = null)
    {
        foreach(var field in RenderObject.GetType().GetFields())
        {
            if(field.Name == Name)
            {
                field.SetValue(RenderObject, Value);
            }
            // This check sits inside the loop, so NotifyOfChange runs once for each public field
            // of the object, whether or not that field matched.
            if (Editor != null)
            {
                Editor.NotifyOfChange(RenderObject, Sender);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Receives change notifications; when it is null, the notifications are skipped.
    /// </summary>
    public BaseEditor Editor;
}
