/*
 * Central hub of the in-game UI: it holds the menus, the interaction label and the UI sounds, and
 * routes input to whichever JoystickControlledMenu is open. Input callbacks act only in the
 * performed phase and forward to JoystickControlledMenu.OpenMenu. With no menu open, West opens
 * the communication panel and Escape opens the pause menu. Each frame, Update sets
 * Core.Main.Paused from whether a menu or the loading bar is up, and locks or frees the cursor to
 * match.
 */
using UnityEngine;
using static UnityEngine.InputSystem.InputAction;

public class InterfaceCore : MonoBehaviour
{
    public Canvas InGameUICanvas;
    public GameObject HealthShowerPrefab;
    public GameObject InteractableLabel;
    protected static InterfaceCore _Main;
    /// <summary>
    /// On first access, finds the first InterfaceCore in the scene and caches it. If none exists,
    /// it stays null and the search runs again on later calls.
    /// </summary>
    public static InterfaceCore Main { get { if (_Main == null) { _Main = FindObjectOfType<InterfaceCore>(); } return InterfaceCore._Main; } }
    
    public TabMenu tabMenu;
    public BasicShop EquipShop;
    public BasicShop ResourceShop;
    public HullShop hullShop;

    public NodeView nodeView;

    public TalkToPanel CommunicatePanel;
    public PauseMenu Pause;


    public AudioSource Button1;
    public AudioSource Button2;
    public AudioSource Button3;
    public AudioSource DialogOpen;
    public AudioSource CommChoiceMade;



    // Start is called before the first frame update
    void Start()
    {
        // Falls back to a scene search when no tab menu is assigned, then starts with the tab menu
        // closed and the label hidden.
        if (tabMenu == null) tabMenu = FindObjectOfType<TabMenu>();
        tabMenu.Close();
        HideInteractable();
    }

    public void ShowInteractable(Interactable inter)
    {
        if (PlayerController.Main.CheckIfShipped())
        {
            // Places the label at the screen point 1.5 world units along the host ship's up axis.
            // Nothing happens while the player is not aboard a ship.
            InteractableLabel.transform.position = Camera.main.WorldToScreenPoint(PlayerController.Main.person.Container.HostEntity.transform.position+PlayerController.Main.person.Container.HostEntity.transform.up *1.5f);
            InteractableLabel.GetComponentInChildren<UnityEngine.UI.Text>().text = inter.GetAction();
        }
    }

    public void ButtonPressed()
    {
        // Each sound helper plays only when its source is silent, so rapid presses neither restart
        // nor stack the clip.
        if (!Button1.isPlaying)
        {
            Button1.Play();
        }
    }

    public void ButtonSelection()
    {
        if (!Button2.isPlaying)
        {
            Button2.Play();
        }
    }

    public void ButtonTabMenu()
    {
        if (!Button3.isPlaying)
        {
            Button3.Play();
        }
    }

    public void ButtonOpenDialog()
    {
        if (!DialogOpen.isPlaying)
        {
            DialogOpen.Play();
        }
    }

    public void ButtonChoiceMade()
    {
        if (!CommChoiceMade.isPlaying)
        {
            CommChoiceMade.Play();
        }
    }
    public void HideInteractable()
    {
        // Hiding parks the label far above the screen instead of disabling it.
        InteractableLabel.transform.position = Vector3.up * 10003;

    }


    /// <summary>
    /// Each shop is initialized before it opens, so its lists are filled when it appears.
    /// </summary>
    public void OpenEquipShop(EquipmentShopFunctionality shop)
    {
        EquipShop.Initialize(shop);
        EquipShop.Open();
    }

    public void OpenResourceShop(ResourceShopFunctionality shop)
    {
        ResourceShop.Initialize(shop);
        ResourceShop.Open();
    }

    public void OpenPauseMenu()
    {
        Pause.Open();
    }
    public void OpenHullShop(HullShopFunctionality shop)
    {
        hullShop.Initialize(shop);
        hullShop.Open();
    }


    private void Update()
    {
        if (!Core.Main.IsInEditMode)
        {
            // Any open menu or an active loading bar pauses the game; in edit mode, Paused is left
            // untouched.
            if (JoystickControlledMenu.OpenMenu != null || LoadingBar.Main.Active)
            {
                Core.Main.Paused = true;
            }
            else
            {
                Core.Main.Paused = false;
            }
        }

        // The cursor is locked and hidden only during unpaused play outside edit mode.
        if(!Core.Main.IsInEditMode&&!Core.Main.Paused)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
        else
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
    }

    public void ShowNodeViewWindow(DecisionNode node)
    {
        nodeView.Initialize(node);
        nodeView.Open();
    }

    public void RequestHealthShower(Entity ent)
    {
        GameObject shower = Instantiate(HealthShowerPrefab);
        shower.transform.SetParent(InGameUICanvas.transform);
        shower.GetComponent<HealthShower>().entity = ent;
    }

    public void SendInput(Vector2 vector)
    {
        if (JoystickControlledMenu.OpenMenu!=null)
        {
            JoystickControlledMenu.OpenMenu.SendInput(vector);
        }
    }

    public void SwitchTabMenu()
    {
        if (JoystickControlledMenu.OpenMenu == tabMenu)
        {
            tabMenu.Close();
        }
        else
        {
            tabMenu.Open();
        }
    }

    public virtual void SendButtonSouth(CallbackContext context)
    {
        // Checking performed makes one press act once, not also on its start and cancel phases.
        if (!context.performed) return;
        if (JoystickControlledMenu.OpenMenu!=null)
        {
            JoystickControlledMenu.OpenMenu.SendButtonSouth();
            ButtonPressed();
        }
    }

    public virtual void SendButtonNorth(CallbackContext context)
    {
        if (!context.performed) return;
        if (JoystickControlledMenu.OpenMenu != null)
        {
            JoystickControlledMenu.OpenMenu.SendButtonNorth();
            ButtonPressed();
        }
    }

    public virtual void SendButtonEast(CallbackContext context)
    {
        if (!context.performed) return;
        if (JoystickControlledMenu.OpenMenu != null)
        {
            JoystickControlledMenu.OpenMenu.SendButtonEast();
            ButtonPressed();
        }
    }

    public virtual void SendButtonWest(CallbackContext context)
    {
        if (!context.performed) return;
        if (JoystickControlledMenu.OpenMenu != null)
        {
            JoystickControlledMenu.OpenMenu.SendButtonWest();

            ButtonPressed();
        }
        else
        {
            // With no menu open, West opens the communication panel, but not while paused.
            if (!Core.Main.Paused)
            {
                CommunicatePanel.Open();
                ButtonPressed();
            }
            
        }
    }

    public virtual void SendButtonEscape(CallbackContext context)
    {

        if (!context.performed) return;
        if (JoystickControlledMenu.OpenMenu != null)
        {
            JoystickControlledMenu.OpenMenu.SendButtonEscape();
            ButtonPressed();

        }
        else
        {
            Pause.Open();
            ButtonPressed();
        }

    }

    /// <summary>
    /// L and R forward the press without playing the press sound.
    /// </summary>
    public virtual void SendButtonL(CallbackContext context)
    {
        if (!context.performed) return;
        if (JoystickControlledMenu.OpenMenu != null)
        {
            JoystickControlledMenu.OpenMenu.SendButtonL();
        }
    }

    public virtual void SendButtonR(CallbackContext context)
    {
        if (!context.performed) return;
        if (JoystickControlledMenu.OpenMenu != null)
        {
            JoystickControlledMenu.OpenMenu.SendButtonR();
        }
    }

    /// <summary>
    /// Stick and scale vectors carry no phase and are forwarded on every call.
    /// </summary>
    public virtual void SendScale(Vector2 input)
    {
        if (JoystickControlledMenu.OpenMenu != null)
        {
            JoystickControlledMenu.OpenMenu.SendScale(input);
        }
    }

    public void ShowHealth()
    {
        
    }
}
