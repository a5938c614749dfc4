/*
 * A screen-space handle that follows the selected entity every frame and, while dragged, moves
 * that entity by the world-space size of the pointer movement. With nothing selected, it is parked
 * far below the screen.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TDDragEditor : MonoBehaviour, IDragHandler
{
    public void OnDrag(PointerEventData data)
    {
        if(MapEditor.Main.SelectedEntity != null)
        {
            var lastPosition = transform.position;
            transform.position += (Vector3)data.delta;
            // Converting both handle positions to world space turns the pixel drag into a world
            // offset.
            var dif = Camera.main.ScreenToWorldPoint(transform.position) - Camera.main.ScreenToWorldPoint(lastPosition);
            MapEditor.Main.SelectedEntity.transform.position += dif;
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
        }
        else
        {
            transform.position = Vector3.down * 10000;
        }
    }
}
