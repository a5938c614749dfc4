/*
 * Edits an EmotionalVector through four input fields, one per component.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmotionalVectorParameter : ParameterField
{
    public EmotionalVector Value;
    public InputField Hapinness, Expectation, Curiousity, Admiration;
    public override void Initialize(string name, object value)
    {
        base.Initialize(name, value);
        // A value of another type leaves Value as it was, and the fields show that old vector.
        if (value is EmotionalVector)
        {
            Value = (EmotionalVector)value;
        }
        Hapinness.text = Value.Hapinness.ToString();
        Expectation.text = Value.Expectation.ToString();
        Curiousity.text = Value.Curiousity.ToString();
        Admiration.text = Value.Admiration.ToString();
    }
    protected override object SetValue()
    {
        // float.Parse throws on text that is not a number. There is no fallback to 0 here, unlike
        // FloatParameter.
        Value = new EmotionalVector() { Hapinness = float.Parse(Hapinness.text), Expectation = float.Parse(Expectation.text),
        Curiousity = float.Parse(Curiousity.text), Admiration = float.Parse(Admiration.text)};
        return Value;
    }
}
