using UnityEngine;

/// <summary>
/// Shows its canvas whenever the player's ship is more than Limit units from the world origin.
/// </summary>
public class TestVersionLimiter : MonoBehaviour
{
    public float Limit = 500f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerController.Main.CheckIfShipped())
        {
            if (PlayerController.Main.person.Container.HostEntity.transform.position.magnitude > Limit)
            {
                GetComponent<Canvas>().enabled = true;
            }
            else
            {
                GetComponent<Canvas>().enabled = false;
            }
        }
        else
        {
            GetComponent<Canvas>().enabled = false;
        }
    }
}
