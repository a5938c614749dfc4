/*
 * Writes the hull name into Name and a stats block (health, shield, mass, speed and description)
 * into this object's Text, which Fill rebuilds from empty each time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class InventoryInfo : MonoBehaviour
{
    public Text Name;
    public void Fill(Ship ship)
    {
        Text t = GetComponent<Text>();
        t.text = "";
        Name.text=ship.HullBase.Name;
        GetHullHealthData hull = ship.Request(new GetHullHealthRequest())[0] as GetHullHealthData;
        t.text += "Health: " + ((int)hull.CurrentHealth).ToString() + "/" + (hull.MaxHealth).ToString() + "\n\n";

        t.text += "Shield: " + ((int)hull.CurrentShield).ToString()+ "/" + (hull.MaxShield).ToString() + "\n\n";

        t.text += "Weight: " + (ship.ComputedMass).ToString() + " tonnes \n\n";

        ThrustRequest thrustRequest = new ThrustRequest();
        thrustRequest.Direction = Vector2.up;
        List<DataReturn> thrustReplies=ship.Request(thrustRequest);
        float forwardThrust = 0f;
        foreach (DataReturn reply in thrustReplies)
        {
            forwardThrust +=(reply as ThrustData).Thrust[1];
        }
        
        // Speed is the summed forward thrust times 12000, divided by the mass truncated to int.
        // For example, 50 thrust on a 300-tonne ship shows 2000 km/h.
        t.text += "Speed: " + ((int)(forwardThrust * 12000 / (int)ship.ComputedMass)).ToString() + " km/h \n\n";
        
        t.text += ship.HullBase.Description;

    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
