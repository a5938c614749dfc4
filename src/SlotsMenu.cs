/*
 * Shows save slots stored as numbered folders under Core.SlotPath, one per SlotText entry. A slot
 * whose folder exists shows the folder's creation date, and a missing one shows "New Game".
 * Choosing a missing slot opens the profile creator. Choosing an existing slot loads its
 * PlayerData and starts the game on its saved map, or on "Test" if no map is saved.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityEngine.SceneManagement;

public class SlotsMenu : MonoBehaviour
{
    public List<Text> SlotText = new List<Text>();
    public Canvas MainMenu;
    public Canvas ProfileCreator;

    public void LoadSlots()
    {
        if (!Directory.Exists(Core.SlotPath)) Directory.CreateDirectory(Core.SlotPath);

        for (int i = 0; i < SlotText.Count; i++)
        {
            if (Directory.Exists(Core.SlotPath + i.ToString()))
            {
                // No separator is added, so slot 0's folder is Core.SlotPath with "0" appended.
                SlotText[i].text = Directory.GetCreationTime(Core.SlotPath + i.ToString()).ToLongDateString();
            }
            else
            {
                SlotText[i].text = "New Game";
            }
        }
    }

    public void DeleteSlot(int num)
    {
        if (Directory.Exists(Core.SlotPath + num.ToString()))
        {
            // Deletes the folder with all its contents and then refreshes the labels; a slot with
            // no folder is left alone and no refresh happens.
            Directory.Delete(Core.SlotPath + num.ToString(), true);
            LoadSlots();
        }
    }

    public void ChooseSlot(int num)
    {
        // ChosenSlot is set before either branch, so the profile creator also sees the chosen
        // number.
        Core.ChosenSlot = num;

        if (!Directory.Exists(Core.SlotPath + num.ToString()))
        {
            ProfileCreator.gameObject.SetActive(true);
            gameObject.SetActive(false);
        }
        else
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
    }

    public void GoToMenu()
    {
        MainMenu.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        LoadSlots();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
