using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Clears the PlayerInput actions on disable. If Start never ran, Input is still null here.
/// </summary>
public class PlayerInputErrorWorkaround : MonoBehaviour
{
   PlayerInput Input;
    // Start is called before the first frame update
    void Start()
    {
        Input = GetComponent<PlayerInput>();
    }

   private void OnDisable() {
       Input.actions = null;
   }
}
