using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of one editable row; subclasses read their value through SetValue.
/// </summary>
public class ParameterField : MonoBehaviour
{
    public string Name;

    public ParameterList list;

    public Text Label;

    public virtual void Initialize(string name, object value)
    {
        Name = name;
        Label.text = name;
    }

    protected virtual object SetValue()
    {
        return null;
    }

    public virtual void UpdateElement()
    {

    }
    /// <summary>
    /// Pushes the row's current value into the shown object by field name.
    /// </summary>
    public void SendValue()
    {
        list.InflectChange(Name, SetValue(), this);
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
