using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem.UI;
using UnityEngine.UI;

/// <summary>
/// The "MainMenu" scene (build index 0) as the Unity scene holds it: the main menu canvas, the save
/// slots, the profile creator with its profile card prefab, the settings, the PlayerHandler that
/// carries the chosen game into "PlayMode", the audio sources of the volume adjusters, an
/// EventSystem, a camera and the databases.
/// Names to click: SlotsButton, SettingsButton, EditorButton, ExitButton; Slot0..Slot2,
/// Slot0Delete..Slot2Delete (labels Slot0Label..), SlotsBack; NameField (type), ProfileChoose
/// (on each card "ProfileCard(Clone)"), ProfileBack; the settings widgets (see SettingsCanvas).
/// </summary>
public static class MainMenuScene
{
    public const int SlotCount = 3;

    public static void Build()
    {
        // Camera and EventSystem.
        GameObject cam = Ui.Obj("Main Camera");
        cam.tag = "MainCamera";
        Camera camera = cam.AddComponent<Camera>();
        camera.orthographic = true;
        GameObject es = Ui.Obj("EventSystem");
        es.AddComponent<EventSystem>();
        es.AddComponent<InputSystemUIInputModule>().actionsAsset = InputAsset.Shared;

        // Databases: NewGameStarter.Start reads them from disk when the profile creator opens.
        Common.Databases(false);

        // Carries the chosen game into PlayMode (keeps itself with DontDestroyOnLoad in Start).
        Ui.Add<PlayerHandler>("PlayerHandler");

        // Audio sources the volume adjusters set each frame.
        GameObject music = Ui.Obj("Music");
        AudioSource musicSource = music.AddComponent<AudioSource>();
        musicSource.loop = true;
        music.AddComponent<MusicVolumeAdjuster>();
        GameObject uiSound = Ui.Obj("UISound");
        uiSound.AddComponent<AudioSource>();
        uiSound.AddComponent<UIVolumeAdjuster>();

        // Main menu.
        Canvas mainCanvas = Ui.Canvas("MainMenu");
        MainMenu mainMenu = mainCanvas.gameObject.AddComponent<MainMenu>();
        Transform m = mainCanvas.transform;
        Ui.Text("Title", m, "Main menu");
        Ui.Button("SlotsButton", m, mainMenu, "GoToSlots", null, "Play");
        Ui.Button("SettingsButton", m, mainMenu, "GoToSettings", null, "Settings");
        Ui.Button("EditorButton", m, mainMenu, "GoToEditor", null, "Editor");
        Ui.Button("ExitButton", m, mainMenu, "Exit", null, "Exit");

        // Save slots: LoadSlots (in SlotsMenu.Start, on first opening) fills the labels.
        Canvas slotsCanvas = Ui.Canvas("Slots", null, false);
        SlotsMenu slots = slotsCanvas.gameObject.AddComponent<SlotsMenu>();
        Transform s = slotsCanvas.transform;
        Ui.Text("SlotsTitle", s, "Choose a slot");
        for (int i = 0; i < SlotCount; i++)
        {
            Button slot = Ui.Button("Slot" + i, s, slots, "ChooseSlot", i, "");
            slots.SlotText.Add(slot.transform.Find("Slot" + i + "Label").GetComponent<Text>());
            Ui.Button("Slot" + i + "Delete", s, slots, "DeleteSlot", i, "Delete");
        }
        Ui.Button("SlotsBack", s, slots, "GoToMenu", null, "Back");

        // Profile creator: a card per "playerprofile" template, made from ProfilePrefab in ContentPanel.
        Canvas creatorCanvas = Ui.Canvas("ProfileCreator", null, false);
        NewGameStarter starter = creatorCanvas.gameObject.AddComponent<NewGameStarter>();
        Transform pc = creatorCanvas.transform;
        Ui.Text("ProfileCreatorTitle", pc, "New game");
        Ui.Text("NameCaption", pc, "Name");
        starter.Name = Ui.Input("NameField", pc);
        GameObject scroll = Ui.UiObj("ProfileScroll", pc);
        starter.ContentPanel = Ui.UiObj("ContentPanel", scroll.transform);
        starter.Profiles = new List<NewGameProfileGeneric>();
        starter.ProfilePrefab = ProfileCard();
        starter.Slots = slotsCanvas;
        Ui.Button("ProfileBack", pc, starter, "GoToSlots", null, "Back");

        // Settings, going back to the main menu.
        Canvas settingsCanvas = SettingsCanvas.Build(null, mainCanvas, null, null, false);

        mainMenu.Slots = slotsCanvas;
        mainMenu.Settings = settingsCanvas;
        slots.MainMenu = mainCanvas;
        slots.ProfileCreator = creatorCanvas;
    }

    /// <summary>The profile card prefab: NewGameProfile with its name, description, portrait and a Choose button.</summary>
    static GameObject ProfileCard()
    {
        GameObject card = Ui.UiObj("ProfileCard", null);
        card.AddComponent<Image>();
        NewGameProfile profile = card.AddComponent<NewGameProfile>();
        profile.Name = Ui.Text("ProfileName", card.transform);
        profile.Description = Ui.Text("ProfileDescription", card.transform);
        profile.Portrait = Ui.Image("ProfilePortrait", card.transform);
        profile.Portrait.sprite = Ui.Blank;
        Ui.Button("ProfileChoose", card.transform, profile, "Choose", null, "Choose");
        return Runtime.MakePrefab(card);
    }
}
