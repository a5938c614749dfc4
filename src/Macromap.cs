using UnityEngine;
using UnityEngine.EventSystems;

public class Macromap : MonoBehaviour, IPointerClickHandler
{
    private RectTransform textureRectTransform;
    private Camera gridCamera;

    private void Awake()
    {
        // Get the RectTransform of the texture image
        textureRectTransform = GetComponent<RectTransform>();

        // Get the Camera component that renders the 3D grid
        gridCamera = GetComponent<UIMapContainer>().RenderCamera;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Convert the pointer click position to normalized coordinates
        Vector2 localClickPosition;
        // A null camera is passed, which fits a Screen Space Overlay canvas.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(textureRectTransform, eventData.position, null, out localClickPosition);

        // Shifts the origin to the rect's bottom-left corner, so values go from 0 to the width and
        // height of the texture.
        localClickPosition.x = -textureRectTransform.rect.xMin + localClickPosition.x;
        localClickPosition.y = -textureRectTransform.rect.yMin + localClickPosition.y;       

        // Example: a click at 50,25 on a rect of 100 by 100 gives 0.5,0.25, which is a viewport
        // position for the render camera.
        Vector2 normalizedClickPosition = new Vector2(
            localClickPosition.x / textureRectTransform.rect.size.x,
            localClickPosition.y / textureRectTransform.rect.size.y
        );

        // Convert the normalized click position to a position on the 3D grid        
        Vector3 gridPosition = gridCamera.ViewportToWorldPoint(new Vector3(normalizedClickPosition.x, normalizedClickPosition.y, 0));

        // Place the 3D object at the grid position
        var sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        // Every click creates a new sphere, which is then registered as a user marker on the map.
        sphere.transform.position = gridPosition;

        UIMap.Main.AddMarker(sphere.transform, UIMarker.UIMarkerType.UserMarker, 0);
    }
}
