/*
 * Edits a list-valued parameter through an untyped copy, Values. Initialize takes the element type
 * from the value's generic argument and copies the items in, and subclasses fill Options in
 * SetOptions. Choosing, adding or deleting changes Values and then calls SendValue and
 * UpdateElement. SetValue turns Values back into a typed List<T> with ConvertList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ArrayParameter : ParameterField
{
    public List<object> Values;
    public ArrayElementList ElementList;
    public List<object> Options;
    public ArrayElementChooser Chooser;
    /// <summary>
    /// Element type T of the edited List&lt;T&gt;, taken from the value's first generic argument.
    /// </summary>
    public Type type;
    public int ChosenIndex = 0;


    public virtual void SetOptions()
    {

    }

    public virtual void OnChoiceMade(int i)
    {
        Values[ChosenIndex] = Options[i];
        SendValue();
        UpdateElement();
    }

    /// <summary>
    /// Builds a List&lt;type&gt; from untyped items. Enumerable.Cast and ToList are called by
    /// reflection because type is known only at run time. With performConversion, items go through
    /// Convert.ChangeType first, so with type int the string "5" becomes 5. ItemTemplate and
    /// SpawnParams items are cast directly instead.
    /// </summary>
    public static object ConvertList(List<object> items, Type type, bool performConversion = false)
    {
        Type containedType = type;
        Type enumerableType = typeof(System.Linq.Enumerable);
        MethodInfo castMethod = enumerableType.GetMethod("Cast").MakeGenericMethod(containedType);
        MethodInfo toListMethod = enumerableType.GetMethod("ToList").MakeGenericMethod(containedType);

        IEnumerable<object> srcitems;

        if (performConversion)
        {
            if (containedType != typeof(ItemTemplate) && containedType != typeof(SpawnParams))
            {

                 srcitems = items.Select(item => Convert.ChangeType(item, containedType));
            }
            else
            {
                if (containedType == typeof(ItemTemplate))
                {
                    
                    srcitems = items.Select(item => (ItemTemplate)item);
                }
                else
                {
                    srcitems = items.Select(item => (SpawnParams)item);
                }

            }
        }
        else
        {
            srcitems = items;
        }
        // Cast is static, so the target is null. Its lazy result is materialised by ToList.
        var castedItems = castMethod.Invoke(null, new[] { srcitems });


        return toListMethod.Invoke(null, new[] { castedItems });
    }

    protected override object SetValue()
    {
        return ConvertList(Values, type, true);
    }

    public override void Initialize(string name, object value)
    {
        type = value.GetType().GetGenericArguments()[0];

        base.Initialize(name, value);

        // The items are copied, so edits to Values reach the outside only through the new list
        // SetValue builds.
        System.Collections.IList valueList = value as System.Collections.IList;
        Values = new List<object>();
        Values.AddRange(valueList.Cast<object>());

        SetOptions();

        ElementList.SendList(Values);
    }

    public override void UpdateElement()
    {
        base.UpdateElement();
       
        // Values goes through ConvertList and AdaptList, so the element list shows the typed
        // items. AdaptList also calls SetOptions again.
        ElementList.SendList(AdaptList(ConvertList(Values, type, true)));
    }

    public virtual List<object> AdaptList(object value)
    {
        System.Collections.IList valueList = value as System.Collections.IList;
        List<object> obs = new List<object>();
        obs.AddRange(valueList.Cast<object>());
        SetOptions();
        return obs;
    }

    public virtual void NewElement()
    {
        // Options must hold at least one entry, because the first option is the default new
        // element.
        Values.Add(Options[0]);
        UpdateElement();
        SendValue();
    }

    public virtual void DeleteSelected()
    {

        // A ChosenIndex past the end makes this do nothing.
        if(Values.Count > ChosenIndex)
        {
            Values.RemoveAt(ChosenIndex);
            UpdateElement();
            SendValue();
        }
    }

    /// <summary>
    /// Sets the child Dropdown to the first option whose text matches element i. The scan stops at
    /// a null option, and if nothing matches, n ends at Options.Count.
    /// </summary>
    public virtual void Select(int i)
    {
        int n = 0;
        foreach (object o in Options) 
        {
            if(o == null)
            {
                break;
            }
            if (o.ToString() == ElementList.Objects[i].ToString())
            {
                break;

            }
            n++;
        }

        GetComponentInChildren<Dropdown>().value = n;
    }


}
