/*
 * A screen-space handle that sits on the selected entity and matches its z angle. Dragging it
 * spins the entity, and with no selection it is parked off screen.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TDRotationEditor : MonoBehaviour, IDragHandler
{
    public void OnDrag(PointerEventData data)
    {
        if (MapEditor.Main.SelectedEntity != null)
        {
            var handleRight = transform.rotation * Vector3.right;
            // The z of handle-right cross delta is the drag's sideways pixel amount, used as
            // degrees: a 5-pixel drag perpendicular to the handle turns the entity 5 degrees.
            MapEditor.Main.SelectedEntity.transform.rotation *= Quaternion.Euler(0, 0, Vector3.Cross(handleRight, data.delta).z);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    void Update()
    {
        if (MapEditor.Main.SelectedEntity != null)
        {
            transform.position = Camera.main.WorldToScreenPoint(MapEditor.Main.SelectedEntity.transform.position);
            transform.rotation = Quaternion.Euler(0, 0, MapEditor.Main.SelectedEntity.transform.eulerAngles.z);
        }
        else
        {
            transform.position = Vector3.down * 10000;
        }
    }
}
