using UnityEngine;
using UnityEngine.UI;

public class MoneyShower : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerController.Main != null)
        {
            if (PlayerController.Main.CheckIfShipped())
            {
                // Updates every frame, and only while the player is aboard a ship.
                GetComponent<Text>().text=PlayerController.Main.person.Money.ToString()+" cr";
            }
        }
    }
}
