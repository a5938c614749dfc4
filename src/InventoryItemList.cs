using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a list only and has no behaviour.
/// </summary>
public class InventoryItemList : MonoBehaviour
{
    public List<Item> itemsToShow;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
