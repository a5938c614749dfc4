using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Sends dropdown changes and selections to the owning ArrayParameter.
/// </summary>
public class ArrayElementChooser : MonoBehaviour
{
    public ArrayParameter Main;
    public void Choose()
    {
        Main.OnChoiceMade(GetComponent<Dropdown>().value);
    }
    // Start is called before the first frame update
    void Start()
    {
        if(Main==null)
        {
            // Falls back to the nearest ArrayParameter above this object.
            Main=GetComponentInParent<ArrayParameter>();
        }
    }
    public void Select(int i)
    {
        Main.Select(i);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
