/*
 * Pause menu built on the joystick menu base: opening centres it and closing moves it 4000 units
 * up. It offers saving, settings and going back to scene 0, and Escape closes it. OpenSettings
 * closes this menu before opening SettingsMenu, whose Back reopens the pause menu when no main
 * menu canvas is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PauseMenu : JoystickControlledMenu
{
    public List<Button> Buttons = new List<Button>();
    public int NumChosen = 0;
    public SettingsMenu settings;

    public override void OnOpen()
    {
        GetComponent<RectTransform>().localPosition = Vector3.zero;
        base.OnOpen();
    }

    public override void OnClose()
    {
        GetComponent<RectTransform>().localPosition = Vector3.up * 4000;
        base.OnClose();
    }
    public void Save()
    {
        PlayerHandler.Main.SaveGame();
    }
    public void OpenSettings()
    {

        Close();
        settings.Open();
    }

    public override void SendInput(Vector2 input)
    {
        

        base.SendInput(input);
    }

    public override void SendButtonEast()
    {
        base.SendButtonEast();
    }
    public override void SendButtonEscape()
    {
        base.SendButtonEscape();
        Close();
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
