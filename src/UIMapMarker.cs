/*
 * Places one map icon over the world object it follows. It projects the target through the map
 * camera into panel space, hides it while the target's cell is unexplored, and clamps it to the
 * panel edge when the target is off-camera.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIMapMarker : MonoBehaviour
{
    public Transform Aim;
    public Sprite OnMap;
    public Sprite Arrow;

    public bool IsShownOutOfRectangle = true;
    public bool IsShownInFoW;
    
    public Image im;
    void OnAwake()
    {
        
    }

    public void RearrangeToRect(Camera cam,float scale, Vector3 origin)
    {
        // A destroyed target skips the fog check and is removed below.
        if (!IsShownInFoW && Aim != null)
        {
            // Only the alpha changes. The icon stays placed and active while it is hidden in fog.
            if (FogOfWar.Main.GetFogState(Aim.position) == FogOfWar.FogState.Unknown)
            {
                im.color = new Color(im.color.r, im.color.g, im.color.b, 0);
            }
            else
            {
                im.color = new Color(im.color.r, im.color.g, im.color.b, 1);
            }
        }
        
        // UIMap removes the map marker for this destroyed target, and the rebuild then destroys
        // this icon. The container's loop runs over a copy, so it moves past this icon safely.
        if (Aim == null)
        {
            UIMap.Main.RemoveMarker(Aim);
            UIMap.Main.UpdateMarkers();
            return;
        }

        if (cam.pixelRect.Contains(cam.WorldToScreenPoint(Aim.transform.position)))
        {
            // The target's offset from the camera centre is scaled into panel units. For example,
            // screen x 740 in a 1080-wide camera at scale 0.5 places the icon 100 units right of
            // origin.
            transform.position = (origin + (cam.WorldToScreenPoint(Aim.transform.position)-new Vector3(cam.pixelWidth/2,cam.pixelHeight/2))*scale);
            transform.rotation = Aim.transform.rotation;
        }
        else
        {
            // An off-camera target is pinned to the nearest camera border, and its rotation is not
            // copied. With IsShownOutOfRectangle false, the icon keeps its last position.
            if (IsShownOutOfRectangle)
            {
                var screenPos = cam.WorldToScreenPoint(Aim.transform.position);
                transform.position = (origin + (new Vector3(Mathf.Clamp(screenPos.x,0,cam.pixelWidth), Mathf.Clamp(screenPos.y, 0, cam.pixelHeight)) - new Vector3(cam.pixelWidth / 2, cam.pixelHeight / 2))*scale);
            }
        }
    }
}
