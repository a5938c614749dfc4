/*
 * Settings screen reached either from the main menu canvas or from the pause menu. With MainMenu
 * set, Back swaps canvases by activation and OnOpen and OnClose do nothing. Without it, the panel
 * is centred or moved 4000 units up, and Back reopens the pause menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsMenu : JoystickControlledMenu
{
    public Canvas MainMenu;
    public PauseMenu pause;
    public GameObject panel;
    public void Back()
    {
        if (MainMenu != null)
        {
            MainMenu.gameObject.SetActive(true);
            this.gameObject.SetActive(false);
        }
        else
        {
            Close();
            pause.Open();
        }
    }

    public override void OnOpen()
    {
        if (MainMenu == null)
        {
            panel.GetComponent<RectTransform>().localPosition = Vector3.zero;
            base.OnOpen();
        }
        
    }

    public override void OnClose()
    {
        if (MainMenu == null)
        {
            panel.GetComponent<RectTransform>().localPosition = Vector3.up *4000;
            base.OnClose();
        }
    }
}
