/*
 * Entity template whose ID and string link are both fixed as AuroraRoad; the inherited load does
 * nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class AuroraRoadTemplate : EntityTemplate
{
    public AuroraRoadTemplate(){
        ID = "AuroraRoad";
        
    }

    public override string ToString()
    {
        return("AuroraRoad");
    }
}
