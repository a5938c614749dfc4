/*
 * Menu shown on death that lets the player go back to scene 0 or restart from the chosen save
 * slot. ReloadSaveGame builds PlayerData from the slot path plus slot number, makes it the current
 * player and starts the game on its saved map. When MapName is empty it falls back to the map
 * named "Test". Opening places the panel 300 units below the centre.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DeathPanel : JoystickControlledMenu
{
    static DeathPanel _Main;
    public static DeathPanel Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = Object.FindFirstObjectByType<DeathPanel>();
            }

            return _Main;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GoToMainMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void ReloadSaveGame()
    {
        PlayerData pd = new PlayerData(Core.SlotPath + Core.ChosenSlot.ToString());
        PlayerHandler.Main.currentPlayer = pd;
        if (pd.MapName != "")
        {
            PlayerHandler.Main.StartNewGame(pd.MapName);
        }
        else
        {
            PlayerHandler.Main.StartNewGame("Test");
        }
    }

    public override void OnOpen()
    {
        base.OnOpen();
        GetComponent<RectTransform>().localPosition = Vector3.zero + Vector3.down * 300;
    }
}
