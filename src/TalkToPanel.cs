/*
 * Lists nearby people the player can talk to, skipping those tagged "noncomm", and closes at once
 * if nobody is left. Choosing a person points the camera at their host entity. The east button
 * confirms and makes them react to the first node of the "Chat" tree, while the south button
 * cancels. The panel is hidden by moving it 10000 units up, and Start saves the original position
 * that OnOpen restores.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TalkToPanel : JoystickControlledMenu
{
    public Vector3 origPos;
    public PersonAroundList list;

    Person Chosen;

    public void OnPersonChosen(Person p)
    {
        GameCamera.Main.SetTarget(p.Container.HostEntity.gameObject);
        Chosen = p;
    }
    public override void OnOpen()
    {
        base.OnOpen();
        GetComponent<RectTransform>().localPosition = origPos;
        Chosen = null;
        Initialize();
    }
    public void Initialize()
    {
        if (PlayerController.Main.CheckIfShipped())
        {
            List<Person> persons = PlayerController.Main.GetPeopleAround(50f);
            // Iterates over a copy from ToArray, because removing from persons while looping over
            // that same list would throw.
            foreach(Person p in persons.ToArray())
            {
                if (p.CheckTag("noncomm"))
                {
                    persons.Remove(p);
                }
            }
            if (persons.Count > 0)
            {
                list.ShowList(persons);
            }
            else
            {
                Close();
            }
        }
    }

    public void OnChoiceMade()
    {
        // The panel closes first, then the chosen person, if any, reacts to the player.
        Close();
        if (Chosen != null)
        {
            Person player = PlayerController.Main.person;
            Chosen.React(DatabaseCollection.Main.treeBase.GetNodeFromID("Chat").GetFirst(player));
        }
    }
    public override void SendButtonSouth()
    {
        base.SendButtonSouth();
        Close();
    }
    public override void SendButtonEast()
    {
        base.SendButtonEast();
        OnChoiceMade();
    }
    public override void OnClose()
    {
        base.OnClose();
        transform.position = Vector3.up * 10000f;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Saved before the panel is moved off screen, so OnOpen can put it back.
        origPos = GetComponent<RectTransform>().localPosition;
        transform.position = Vector3.up * 10000f;
    }
    public override void SendInput(Vector2 input)
    {
        base.SendInput(input);
        list.GetInput(input);
    }



    // Update is called once per frame
    void Update()
    {
        
    }
}
