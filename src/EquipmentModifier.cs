/*
 * An empty type with only a parameterless constructor and no state.
 */
using UnityEngine;

public class EquipmentModifier
{
    public EquipmentModifier()
    {

    }
}
