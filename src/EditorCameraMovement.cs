/*
 * Moves an orthographic editor camera: the mouse wheel zooms toward the cursor, WASD pans, and
 * right-drag drags the view. Nothing happens while the pointer is over a UI element.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
public class EditorCameraMovement : MonoBehaviour
{
    public float Speed = 0;
    public float ScrollSpeed = 0;

    // Start is called before the first frame update
    void Start ()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(!MapEditor.IsPointerOverUIObject())
        {
            // Zoom keeps the world point under the cursor fixed: the cursor's world position is
            // read before and after the size change, and the camera is shifted by the difference.
            Vector3 mousePositionBefore = Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue());
            // The size change is deltaTime * ScrollSpeed * scroll * size / 10, so each zoom step
            // is proportional to the current size, and the result is clamped to 2 to 800.
            GetComponent<Camera>().orthographicSize =
                Mathf.Clamp(GetComponent<Camera>().orthographicSize+Time.deltaTime * ScrollSpeed * Mouse.current.scroll.ReadValue().y 
                * GetComponent<Camera>().orthographicSize/10,2,800);
            Vector3 mousePositionAfter = Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue());
            transform.position -= (mousePositionAfter - mousePositionBefore);
            Vector2 dirVec = new Vector2((Keyboard.current.dKey.ReadValue() - Keyboard.current.aKey.ReadValue()),
                (Keyboard.current.wKey.ReadValue() - Keyboard.current.sKey.ReadValue())) /2 ;
            // Pan speed scales with size / 10, so at size 20 the camera moves twice as far per
            // frame as at size 10; the key vector is halved first.
            transform.position += Time.deltaTime * (Vector3)dirVec * Speed * GetComponent<Camera>().orthographicSize/10;
            if(Mouse.current.rightButton.isPressed)
            {
                // Drags the map: the camera moves against this frame's mouse movement.
                transform.position -= Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue()) - Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue() - Mouse.current.delta.ReadValue());
            }
        }
    }
}
