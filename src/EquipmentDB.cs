using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Inspector-filled equipment list with no behaviour of its own.
/// </summary>
[ExecuteInEditMode]
public class EquipmentDB : MonoBehaviour
{
    public List<EquipmentTemplate> Equipment = new List<EquipmentTemplate>();

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
