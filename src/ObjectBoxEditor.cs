/*
 * A list entry that labels one arbitrary object and can pass it on for selection. Initialize
 * reflects over the object's public fields and writes to the first child Text in three passes, so
 * later passes override earlier ones: first the last non-null string field, then a Name field,
 * then an ID field. SelectThis forwards the object to the nearest parent ObjectList.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class ObjectBoxEditor : MonoBehaviour
{
    public object TargetObject;

    public void Initialize()
    {
        // A null target leaves the label untouched.
        if(TargetObject == null)
        {
            return;
        }
        FieldInfo[] info = TargetObject.GetType().GetFields();
        foreach (FieldInfo field in info)
        {
            if (field.FieldType.Equals(typeof(string)))
            {
                if (GetComponentInChildren<Text>() != null)
                {
                    if (field.GetValue(TargetObject) != null)
                    {
                        GetComponentInChildren<Text>().text = field.GetValue(TargetObject).ToString();
                    }
                }
            }
        }
        foreach (FieldInfo field in info)
        {
            // A Name field of any type overrides the string pass, and a null Name shows "None".
            if (field.Name == "Name")
            {
                if (field.GetValue(TargetObject) != null)
                {
                    GetComponentInChildren<Text>().text = field.GetValue(TargetObject).ToString();
                }
                else
                {
                    GetComponentInChildren<Text>().text = "None";
                }
            }
        }
        foreach (FieldInfo field in info)
        {
            // ID has the final say: an object with Name "Hull" and ID "h1" shows "h1".
            if (field.Name == "ID")
            {
                if (field.GetValue(TargetObject) != null)
                {
                    GetComponentInChildren<Text>().text = field.GetValue(TargetObject).ToString();
                }
                else
                {
                    GetComponentInChildren<Text>().text = "__!NO ID!__";
                }
            }
        }
    }
    public void SelectThis()
    {
        GetComponentInParent<ObjectList>().SelectObject(TargetObject);
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
