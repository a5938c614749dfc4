/*
 * Entity template whose ID and link are both fixed as SpaceBaseSpot; the inherited load does
 * nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class SpaceBaseSpotTemplate : EntityTemplate
{
    public SpaceBaseSpotTemplate() {
        ID = "SpaceBaseSpot";
    }

    public override string ToString()
    {
        return("SpaceBaseSpot");
    }

}
