/*
 * Edits a list of strings through one InputField: the field's text is written into the chosen
 * element, then the value is sent and the element is refreshed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ArrayStringParameter : ArrayParameter
{
    public InputField pars; 
    public void OnInputModified ()
    {
        Values[ChosenIndex] = pars.text;
        SendValue();
        UpdateElement();

    }
    public override void OnChoiceMade(int i)
    {
        Values[ChosenIndex] = pars.text;
        SendValue();
        UpdateElement();
    }
    public override void NewElement()
    {
        Values.Add("");
        SendValue();
        UpdateElement() ;
    }
    public override void Select(int i)
    {
        // Reads Values[ChosenIndex] and ignores i, so ChosenIndex must already point at the
        // element being selected.
        pars.text = Values[ChosenIndex].ToString();


    }
}
