/*
 * Turns each press that is not over UI into one of two actions: selecting the Entity under the
 * pointer, or, on empty ground, placing a new entity from the template chosen in SelectionPanel.
 * The chosen Entity is kept in SelectedEntity. The drag and rotation handles read it through the
 * lazily found Main instance, and on non-iPhone platforms Delete or Command+Backspace destroys it.
 * After each handled press, PersonToPlayChooser, if present, refreshes its list. A reference grid
 * can also be drawn as scene gizmos.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

public class MapEditor : MonoBehaviour
{
    /// <summary>
    /// The current selection, or null. Presses here set it, and TDDragEditor and TDRotationEditor
    /// read it to place their handles and to move or turn the entity.
    /// </summary>
    public Entity SelectedEntity;
    
    /// <summary>
    /// Found with FindObjectOfType on first access and cached. The search runs again whenever the
    /// cached reference compares equal to null, which includes after the object is destroyed.
    /// </summary>
    public static MapEditor _Main;
    public static MapEditor Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindObjectOfType<MapEditor>();
            }
            return _Main;
        }
    }

    public bool DrawGrid;

    private void OnDrawGizmos()
    {
        if(DrawGrid)
        {
            Gizmos.color = Color.gray;
            // Grey lines, 100 per axis and 20 units apart: i=0 gives -990 and i=99 gives 990. Each
            // line spans -990 to 990 on the other axis.
            for (int i = 0; i < 100; i++)
            {
                var a = Vector3.right * (i * 20 - 990);
                var b = Vector3.up * (i * 20 - 990);
                Gizmos.DrawLine(Vector3.up * 990 + a, Vector3.down * 990 + a);
                Gizmos.DrawLine(Vector3.left * 990 + b, Vector3.right * 990 + b);
            }
            // White lines every 40 units: i from 0 to 48 gives positions -990 to 930.
            for (int i = 0; i < 49; i++)
            {
                Gizmos.color = Color.white;
                var a = Vector3.right * (i * 40 - 990);
                var b = Vector3.up * (i * 40 - 990);
                Gizmos.DrawLine(Vector3.up * 990 + a, Vector3.down * 990 + a);
                Gizmos.DrawLine(Vector3.left * 990 + b, Vector3.right * 990 + b);
            }
        }
    }

    public LayerMask Mask;
    
    void Update()
    {
        // On iPhone, input comes from the first touch; every other platform uses mouse and
        // keyboard.
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Touchscreen.current.touches.Count > 0)
            {
                // The first touch is raycast against the UI, and any hit ends the frame's
                // handling, so touches on panels never select or place entities.
                var eventDataCurrentPosition = new PointerEventData(EventSystem.current);
                eventDataCurrentPosition.position = Touchscreen.current.touches[0].position.ReadValue();
                var results = new List<RaycastResult>();
                EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

                if (results.Count > 0)
                    return;

                // IsPressed stays true every frame the touch is held, so selection, placement and
                // the list refresh repeat each frame while the finger stays down.
                if (Touchscreen.current.touches[0].IsPressed())
                {
                    List<Collider2D> Targets = new List<Collider2D>();
                    var filter = new ContactFilter2D();
                    // Only colliders on the layers EditRenderMode currently reports can be hit.
                    // The 0.2 world-unit circle around the pointer gives a small pick tolerance.
                    filter.SetLayerMask(EditRenderMode.Main.GetCurrentMask());
                    var hitCount = Physics2D.OverlapCircle(Camera.main.ScreenToWorldPoint(Touchscreen.current.touches[0].position.ReadValue()),0.2f, filter, Targets);
                    if (hitCount > 0)
                    {
                        // Only the first overlap counts. The Entity comes from the collider itself
                        // or else from a parent, and if neither has one the selection is left as
                        // it was.
                        if (Targets[0].GetComponent<Entity>() != null)
                        {
                            SelectedEntity = Targets[0].GetComponent<Entity>();
                        } else if(Targets[0].GetComponentInParent<Entity>())
                        {
                            SelectedEntity = Targets[0].GetComponentInParent<Entity>();
                        }
                    }
                    else
                    {
                        // On empty ground, the selection is cleared and the chosen template is
                        // spawned at the pointer's world position. With no template chosen,
                        // nothing changes.
                        if(SelectionPanel.Main.SelectedTemplate != null)
                        {
                            SelectedEntity = null;
                            EntityFactory.Main.CreateFromTemplate(SelectionPanel.Main.SelectedTemplate, Camera.main.ScreenToWorldPoint(Touchscreen.current.touches[0].position.ReadValue()));
                        }
                    }
                    if(PersonToPlayChooser.Main != null)
                    {
                        PersonToPlayChooser.Main.UpdateList();
                    }
                }
            }
        }
        else
        {
            // Unlike touch, the mouse path acts only on the frame the left button goes down.
            if (!IsPointerOverUIObject() && Mouse.current.leftButton.wasPressedThisFrame)
            {
                List<Collider2D> Targets = new List<Collider2D>();
                var filter = new ContactFilter2D();
                filter.SetLayerMask(EditRenderMode.Main.GetCurrentMask());
                var hitCount = Physics2D.OverlapCircle(Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue()), 0.2f, filter, Targets);
                if (hitCount > 0)
                {
                    if (Targets[0].GetComponent<Entity>() != null)
                    {
                        SelectedEntity = Targets[0].GetComponent<Entity>();
                    }
                    else if (Targets[0].GetComponentInParent<Entity>())
                    {
                        SelectedEntity = Targets[0].GetComponentInParent<Entity>();
                    }
                }
                else
                {
                    if (SelectionPanel.Main.SelectedTemplate != null)
                    {
                        SelectedEntity = null;
                        // Holding left Shift also scatters 10 copies within 50 screen pixels of
                        // the cursor, so one click makes 11 entities.
                        if(Keyboard.current.leftShiftKey.IsPressed())
                        {
                            for (int i = 0; i < 10; i++)
                                {
                                EntityFactory.Main.CreateFromTemplate(SelectionPanel.Main.SelectedTemplate, Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue() + Random.insideUnitCircle*50));
                            }
                        }
                        EntityFactory.Main.CreateFromTemplate(SelectionPanel.Main.SelectedTemplate, Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue()));
                    }
                }
                if (PersonToPlayChooser.Main != null)
                {
                    PersonToPlayChooser.Main.UpdateList();
                }
            }
            // Command+Backspace needs the press frame, while Delete checks the held state. Once
            // the object is destroyed, SelectedEntity compares equal to null, so either key
            // removes one entity.
            if (Keyboard.current.leftCommandKey.ReadValue() > 0 && Keyboard.current.backspaceKey.wasPressedThisFrame && SelectedEntity != null)
            {
                Destroy(SelectedEntity.gameObject);
            }
            if (Keyboard.current.deleteKey.ReadValue() > 0 && SelectedEntity != null)
            {
                Destroy(SelectedEntity.gameObject);
            }
        }
    }

    //Returns 'true' if we touched or hovering on Unity UI element.
    public static bool IsPointerOverUIObject()
    {
        // Reads only the mouse position, not touches; the touch branch runs its own raycast.
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = Mouse.current.position.ReadValue();
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

        return results.Count > 0;
    }
}
