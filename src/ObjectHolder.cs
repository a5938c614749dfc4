using UnityEngine;

public class ObjectHolder : MonoBehaviour
{
    public object SelectedObject;

    public ParameterList parameterList;
    /// <summary>
    /// Records the choice and rebuilds the parameter panel for it.
    /// </summary>
    public void SelectObject(object obj)
    {
        SelectedObject = obj;
        parameterList.SendObject(obj);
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
