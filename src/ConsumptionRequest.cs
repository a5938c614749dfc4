/*
 * A request and reply pair for asking a modifier how much of one named resource it produces and
 * consumes.
 */
using UnityEngine;

public class ConsumptionRequest : DataRequest
{
    public string ResourceName;

    public ConsumptionRequest(string resourceName)
    {
        ResourceName = resourceName;
    }
}

public class ConsumptionReturn : DataReturn
{
    public int Production;
    public int Consumption;
}
