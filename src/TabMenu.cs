/*
 * Drives a tabbed menu of TabMenuWindow pages from joystick input. Opening puts the menu in place
 * and reinitializes the current tab. Inputs go to the active window before the base class handles
 * them, while L and R cycle the tabs with wrap-around. A tab switch closes the old window,
 * initializes the new one and places it 4000 units to the right with OffsetPar 4000, so
 * TabMenuWindow.Update slides it in. Closing moves the menu 10000 units up.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabMenu : JoystickControlledMenu
{
    public GameObject Menu;
    public List<TabMenuWindow> windows;
    public Vector3 orPos, Offset;
    public int ChosenWindow;

    void Start()
    {
        
    }

    public override void OnOpen()
    {
        base.OnOpen();
        Menu.GetComponent<RectTransform>().localPosition = orPos+Offset;
        SelectWindow(ChosenWindow);
        InterfaceCore.Main.ButtonPressed();
    }
    public void SelectWindow(int i)
    {
        // Choosing the tab that is already active, as OnOpen does, reinitializes it without
        // closing or sliding it.
        bool sameWindow = true;
        if(ChosenWindow!=i)
        {
            windows[ChosenWindow].Close();
            sameWindow = false;
        }
        ChosenWindow = i;
        windows[ChosenWindow].Initialize();
        if (!sameWindow)
        {
            windows[ChosenWindow].GetComponent<RectTransform>().localPosition = orPos + 4000f * Vector3.right;
            windows[ChosenWindow].OffsetPar = 4000f;
        }
        InterfaceCore.Main.ButtonTabMenu();
    }
    protected void Update()
    {
        // Only the active window gets per-frame updates, and only while this menu is the open one.
        if (JoystickControlledMenu.OpenMenu == this)
            windows[ChosenWindow].OnUpdate();
    }
    public override void SendInput(Vector2 input)
    {
        windows[ChosenWindow].SendInput(input);
    }

    public override void OnClose()
    {
        base.OnClose();
        InterfaceCore.Main.ButtonPressed();
        Menu.GetComponent<RectTransform>().localPosition = Vector3.up * 10000f;
    }
    public override void SendButtonWest()
    {
        
            windows[ChosenWindow].SendButtonWest();
            base.SendButtonWest();
        
    }

    public override void SendButtonNorth()
    {
        
            windows[ChosenWindow].SendButtonNorth();
            base.SendButtonNorth();
        
    }
    public override void SendButtonEast()
    {
        
           
            windows[ChosenWindow].SendButtonEast();
        base.SendButtonEast();

    }
    public override void SendButtonSouth()
    {
        
           
            windows[ChosenWindow].SendButtonSouth();
        base.SendButtonSouth();

    }
    public override void SendScale(Vector2 input)
    {
            windows[ChosenWindow].SendScale(input);
        base.SendScale(input);
    }

    public override void SendButtonL()
    {
        base.SendButtonL();
        // From the first tab, L wraps to the last one; from the last tab, R wraps to 0.
        if (ChosenWindow - 1 < 0)
        {
            SelectWindow(windows.Count - 1);
          }
        else
        {
            SelectWindow(ChosenWindow - 1);
         }
    }
    public override void SendButtonR()
    {
        base.SendButtonR();
        if (ChosenWindow + 1 >= windows.Count)
        {
            SelectWindow(0);

        }
        else
        {
            SelectWindow(ChosenWindow + 1);
        }
    }
}
