/*
 * Edits a float parameter as text in a child InputField.
 */
using UnityEngine;
using UnityEngine.UI;
public class FloatParameter : ParameterField
{
    public float Value;
    public override void Initialize(string name, object value)
    {
        base.Initialize(name, value);
        if(value is float)
        {
            Value = System.Convert.ToSingle(value);
        }
        // The field shows the value's own text even when it is not a float. In that case Value is
        // left unchanged.
        GetComponentInChildren<InputField>().text = value.ToString();
    }
    protected override object SetValue()
    {
        // Any parse failure, including empty text, gives 0 instead of an exception.
        try
        {
            Value = float.Parse(GetComponentInChildren<InputField>().text);

        }
        catch (System.Exception)
        {
            Value = 0f;
        }

        return Value;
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
