/*
 * New game screen that loads the databases from disk and lays out one NewGameProfile card for each
 * manned ship template tagged "playerprofile". ContentPanel is sized to hold all the cards, placed
 * 430 units apart. Choose builds PlayerData for the chosen slot with the template and the typed
 * name, sets it as the current player, and starts on the template's MapToStart. GoToSlots hides
 * this screen and shows the slot canvas.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewGameStarter : MonoBehaviour
{
    public List<NewGameProfileGeneric> Profiles;
    public GameObject ProfilePrefab;
    public InputField Name;
    public Canvas Slots;
    public GameObject ContentPanel;

    public static NewGameStarter _main;

    public void GoToSlots()
    {
        Slots.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public static NewGameStarter Main
    {
        get
        {
            if (_main == null)
            {
                _main = FindObjectOfType<NewGameStarter>();
            }

            return _main;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        List<MannedShipTemplate> templates = new List<MannedShipTemplate>();
        // The databases must be read before the template list is walked.
        DatabaseCollection.Main.ReadAllDBFromDisk();

        foreach (MannedShipTemplate tmp in DatabaseCollection.Main.mshipTemplates.Templates)
        {

            if (tmp.Tags.Contains("playerprofile"))
            {
                templates.Add(tmp);
            }
        }

        (ContentPanel.transform as RectTransform).sizeDelta = new Vector2(templates.Count * 430, 350);

        int i = 0;
        foreach(MannedShipTemplate tmp in templates)
        {

            GameObject go = Instantiate(ProfilePrefab, ContentPanel.transform);
            RectTransform rect = go.GetComponent<RectTransform>();
            // Cards step right by 430 units, so the third card sits 860 units along.
            rect.localPosition = rect.localPosition + (i*Vector3.right * 430f);
            go.GetComponent<NewGameProfile>().LoadMannedShipTemplate(tmp);
            Profiles.Add(go.GetComponent<NewGameProfile>());
            i++;
        }
    }

    void PositionProfiles()
    {

    }

    void Update()
    {
        
    }

    public void Choose(MannedShipTemplate tmp)
    {
        PlayerData pd = new PlayerData(Core.SlotPath + Core.ChosenSlot.ToString());
        pd.Template = tmp;
        pd.Name = Name.text;
        PlayerHandler.Main.currentPlayer = pd;
        PlayerHandler.Main.StartNewGame(tmp.MapToStart);
    }
}
