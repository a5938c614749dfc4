/*
 * Lets the player pick which ship's pilot they control. UpdateList fills the Dropdown and people
 * in the same order, so the dropdown value indexes people, and Select reads that value into
 * PlayerPilot. StartGame gives every other listed pilot's ship an ArtificialController and gives
 * the player's ship a map marker; StopGame takes them away again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PersonToPlayChooser : MonoBehaviour
{

    private static PersonToPlayChooser _Main;
    public static PersonToPlayChooser Main
    {
        get
        {
            if (_Main == null)
            {
                // The instance is looked up in the scene on first use and then cached.
                _Main = FindObjectOfType<PersonToPlayChooser>();
            }
            return _Main;
        }
    }

    public List<Person> people = new List<Person>();

    public Person PlayerPilot = null;

    public void StartGame()
    {
        foreach (Person person in people)
        {
            if (person != null)
            {
                if (person != PlayerPilot)
                {
                    person.Container.HostEntity.gameObject.AddComponent<ArtificialController>();
                    person.Container.HostEntity.gameObject.GetComponent<ArtificialController>().Activate();
                }
                else
                {
                    UIMap.Main.AddMarker(person.Container.HostEntity.transform, UIMarker.UIMarkerType.Player);
                }
            }
        }
    }

    public void StopGame()
    {
        foreach (Person person in people)
        {
            if (person != PlayerPilot)
            {
                Destroy(person.Container.HostEntity.gameObject.GetComponent<ArtificialController>());
            }
            else
            {
                UIMap.Main.RemoveMarker(person.Container.HostEntity.transform);
            }
        }
    }

    public void Select()
    {
        PlayerPilot = people[GetComponent<Dropdown>().value];
        
    }

    public void UpdateList()
    {
        people.Clear();
        Dropdown dropdown=GetComponent<Dropdown>();
        List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();
        Ship[] ships=GameObject.FindObjectsOfType<Ship>();
        foreach (Ship ship in ships)
        {
            // Only ships with at least one passenger are listed, each represented by its first
            // passenger.
            if(ship.Passengers.Passengers.Count > 0)
            {
                Person pilot= ship.Passengers.Passengers[0];
                options.Add(new Dropdown.OptionData(pilot.Name));
                people.Add(pilot);
            }
        }
        dropdown.options = options;
        // The first listed pilot becomes the default player choice.
        if (options.Count > 0)
        {
            PlayerPilot = people[0];
        }
        
    }
}
