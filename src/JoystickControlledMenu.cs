/*
 * Base class for gamepad-driven menus. The static OpenMenu holds the one menu that may take input.
 * Open claims it only when no menu or this one holds it, and Close releases it only from the
 * holder. Each runs its OnOpen or OnClose hook only when it succeeds.
 */
using UnityEngine;

public class JoystickControlledMenu : MonoBehaviour
{
    public static JoystickControlledMenu OpenMenu;

    public void Open()
    {
        if (OpenMenu == null || OpenMenu == this)
        {
            OpenMenu = this;
            OnOpen();
        }
    }

    public virtual void OnOpen() { }

    public virtual void OnClose() { }

    public virtual void Call(string s) { }

    /// <summary>
    /// The base forms of the Send methods only return early when this isn't the open menu, and
    /// otherwise do nothing.
    /// </summary>
    public virtual void SendInput(Vector2 input)
    {
        if (OpenMenu != this) return;
    }

    public void Close()
    {
        if (OpenMenu == this)
        {
            OpenMenu = null;
            OnClose();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }
    public virtual void SendButtonSouth()
    {
        if (OpenMenu != this) return;
    }

    public virtual void SendButtonNorth()
    {
        if (OpenMenu != this) return;
    }

    public virtual void SendButtonEast()
    {
        if (OpenMenu != this) return;
    }

    public virtual void SendButtonEscape()
    {
        if (OpenMenu != this) return;
    }

    public virtual void SendScale(Vector2 input)
    {
        if (OpenMenu != this) return;
    }
    public virtual void SendButtonWest()
    {
        if (OpenMenu != this) return;
    }

    public virtual void SendButtonL()
    {
        if (OpenMenu != this) return;
    }

    public virtual void SendButtonR()
    {
        if (OpenMenu != this) return;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
