/*
 * Each frame, shows the base description only while the player is in a ship whose OnBase is set,
 * and points it at that base. In every other case it hides the description.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpaceBaseUI : MonoBehaviour
{
    public SpaceBaseDescription Descr;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    { 
        if (PlayerController.Main.CheckIfShipped())
        {
            Ship ship = PlayerController.Main.person.Container.HostEntity as Ship;
                if (ship.OnBase != null)
                {
                    Descr.gameObject.SetActive(true);
                    Descr.Target = ship.OnBase;
                }
                else
                {
                    Descr.gameObject.SetActive(false);
                }
            
        }
        else
        {
            Descr.gameObject.SetActive(false);
        }
    }
}
