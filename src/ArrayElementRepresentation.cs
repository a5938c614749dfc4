using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// One row of an array list; it knows its own index so a click can report it.
/// </summary>
public class ArrayElementRepresentation : MonoBehaviour
{
    public string Name;
    public object ElementChosen;
    public int AssociatedIndex;
    public void Initialize(object elem)
    {
        ElementChosen=elem;
        if(elem!=null)
        {
            Name = elem.ToString();
        }
        else
        {
            // A null element shows as "None".
            Name = "None";
        }
        GetComponentInChildren<Text>().text = Name;
    }
    // Start is called before the first frame update
    void Start()
    {

    }
    /// <summary>
    /// Hands the click to the nearest list above this row.
    /// </summary>
    public void ChooseThis()
    {
        GetComponentInParent<ArrayElementList>().Choose(AssociatedIndex);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
