using UnityEngine;

/// <summary>
/// Asks for a modifier's production and consumption of the named resource.
/// </summary>
public class ConsumptionRequest : DataRequest
{
    public string mname;

    public ConsumptionRequest(string mname)
    {
        this.mname = mname;
    }
}

public class ConsumptionReturn : DataReturn
{
    public int Production;
    public int Consumption;
}
