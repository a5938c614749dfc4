using UnityEngine;

using TMPro;
using UnityEngine.UI;



/// <summary>
/// Shows the danger text for the ship the player is in, refreshed every frame.
/// </summary>
public class EquipmentStatusShower : MonoBehaviour
{
    public TextMeshProUGUI label;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerController.Main.person != null)
        {
            // Assumes the player's host entity is a Ship; otherwise the cast gives null.
            label.text = ((PlayerController.Main.person.Container.HostEntity) as Ship).GetEquipmentDangerDescription();
        }
    }
}
