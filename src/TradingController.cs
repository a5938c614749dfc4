/*
 * Holds no state or behaviour; its constructor does nothing.
 */
using UnityEngine;

public class TradingController 
{
    public TradingController()
    {

    }
}
