using UnityEngine;

public class DataRequestArray : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

public class DataRequestMove : DataRequest
{
    /// <summary>
    /// The ship asking for its movement stats.
    /// </summary>
    public Ship Sender;
}
/// <summary>
/// Raw thrust values returned for a DataRequestMove, without durability scaling.
/// </summary>
public class DataReturnMove : DataReturn
{
    public float ForwardThrust;
    public float BackwardThrust;
    public float SidewaysThrust;
}
