/*
 * One toggle per editor layer. Initialize labels it with the layer's name and checks it when that
 * layer's bit is set in the view's mask. OnChanged sends the toggle state back to the view.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayerRepresentationEditor: MonoBehaviour
{
    public string LayerName;
    public int Lnumber;
    public EditorLayers View;

    public void Initialize(int Num, EditorLayers el)
    {
        Lnumber = Num;
        LayerName = LayerMask.LayerToName(Num);
        GetComponentInChildren<Text>().text = LayerName;
        View = el;
        // mask | bit equals mask only when the bit is already set; for example, layer 3 tests the
        // value 8.
        GetComponent<Toggle>().isOn = View.CurrentMask == (View.CurrentMask | (1 << Lnumber));
    }

    public void OnChanged()
    {
        View.Modify(Lnumber, GetComponent<Toggle>().isOn);
    }
}
