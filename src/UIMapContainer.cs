/*
 * Draws one view of the shared UIMap marker list on a UI panel, using a camera that renders the
 * map area. When UIMap changes, UpdateMarkers destroys every icon this container created and
 * instantiates a fresh icon for each marker whose priority appears in Priorities. The icon prefab
 * is chosen by marker type and parented to this panel. Every frame, Update passes each icon the
 * camera, a scale factor and the panel position so the icon can place itself. Registration with
 * UIMap happens in Start, so markers added before then are drawn only at the next UIMap update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIMapContainer : MonoBehaviour
{
    public GameObject UIMarkerPrefab;
    public List<UIMapMarker> Markers = new List<UIMapMarker>();

    public float Scaling = 1f;

    public Rect Selected;

    

    public Camera RenderCamera;

    public GameObject QuestMarker;

    public GameObject CommandMarker;
    public GameObject PlayerMarker;

    public GameObject HarbourMarker;
    public GameObject MarketMarker;
    public GameObject WorkshopMarker;
    public GameObject UserMarker;

    public GameObject BossMarker;


    /// <summary>
    /// Lists the marker priorities this container shows. A marker whose priority is not listed is
    /// skipped, and an empty list shows nothing.
    /// </summary>
    public List<int> Priorities = new List<int>();

    void Start()
    {
        UIMap.Main.Containers.Add(this);
    }

    /// <summary>
    /// Gives the ratio of panel height to camera pixel height. For example, a 540-unit panel over a
    /// 1080-pixel camera gives 0.5.
    /// </summary>
    public float GetScale()
    {
        return (GetComponent<RectTransform>().rect.height/RenderCamera.pixelRect.height);
    }

    /// <summary>
    /// Moves the camera in x and y while fixing z at -10. GetPos returns only the x and y.
    /// </summary>
    public void SetPos(Vector2 pos)
    {
        RenderCamera.transform.position = new Vector3(pos.x,pos.y,-10);
    }

    public Vector2 GetPos()
    {
        return RenderCamera.transform.position;
    }

    public void UpdateMarkers()
    {
        // Icons are removed from the list through a copy. The null check skips icons already
        // destroyed elsewhere, such as one that removed its own marker.
        foreach (var icon in Markers.ToArray())
        {
            Markers.Remove(icon);
            if (icon != null) Destroy(icon.gameObject);
        }
        
        // Each marker gets at most one icon, because the type checks below exclude each other.
        foreach (var marker in UIMap.Main.Markers)
        {
            if (Priorities.Contains(marker.Priority))
            {
                if (marker.Type == UIMarker.UIMarkerType.Quest)
                {
                    // Quest and user icons are instantiated directly. Each type checked below is
                    // skipped when its prefab field is unset.
                    GameObject obj = Instantiate(QuestMarker);
                    var comp = obj.GetComponent<UIMapMarker>();
                    // Passing false keeps the prefab's local position, rotation and scale under
                    // the panel instead of preserving its world placement.
                    obj.transform.SetParent(transform, false);
                    comp.Aim = marker.Aim;
                    Markers.Add(comp);
                }

                if (marker.Type == UIMarker.UIMarkerType.UserMarker)
                {
                    GameObject obj = Instantiate(UserMarker);
                    var comp = obj.GetComponent<UIMapMarker>();
                    obj.transform.SetParent(transform, false);
                    comp.Aim = marker.Aim;
                    Markers.Add(comp);
                }

                if (marker.Type == UIMarker.UIMarkerType.Command)
                {
                    // A continue goes to the next marker. It has the same effect as doing nothing,
                    // because no later type check could match this marker.
                    if(CommandMarker == null)
                    {
                        continue;
                    }
                    else
                    {
                        GameObject obj = Instantiate(CommandMarker);
                        var comp = obj.GetComponent<UIMapMarker>();
                        obj.transform.SetParent(transform, false);
                        comp.Aim = marker.Aim;
                        Markers.Add(comp);
                    }
                    
                }
                if (marker.Type == UIMarker.UIMarkerType.Boss)
                {
                    if (BossMarker == null)
                    {
                        continue;
                    }
                    else
                    {
                        GameObject obj = Instantiate(BossMarker);
                        var comp = obj.GetComponent<UIMapMarker>();
                        obj.transform.SetParent(transform, false);
                        comp.Aim = marker.Aim;
                        Markers.Add(comp);
                    }

                }
                if (marker.Type == UIMarker.UIMarkerType.Player)
                {
                    if (PlayerMarker == null)
                    {
                        continue;
                    }
                    else
                    {
                        GameObject obj = Instantiate(PlayerMarker);
                        var comp = obj.GetComponent<UIMapMarker>();
                        obj.transform.SetParent(transform, false);
                        comp.Aim = marker.Aim;
                        Markers.Add(comp);
                    }
                }
                if (marker.Type == UIMarker.UIMarkerType.Market)
                {


                    if (MarketMarker == null)
                    {
                        continue;
                    }
                    else
                    {
                        GameObject obj = Instantiate(MarketMarker);
                        var comp = obj.GetComponent<UIMapMarker>();
                        obj.transform.SetParent(transform, false);
                        comp.Aim = marker.Aim;
                        Markers.Add(comp);
                    }

                }
                if (marker.Type == UIMarker.UIMarkerType.Harbour)
                {

                    if (HarbourMarker == null)
                    {
                        continue;
                    }
                    else
                    {
                        GameObject obj = Instantiate(HarbourMarker);
                        var comp = obj.GetComponent<UIMapMarker>();
                        obj.transform.SetParent(transform, false);
                        comp.Aim = marker.Aim;
                        Markers.Add(comp);
                    }
                }
                if (marker.Type == UIMarker.UIMarkerType.Workshop)
                {
                    if (WorkshopMarker != null)
                    {
                        GameObject obj = Instantiate(WorkshopMarker);
                        var comp = obj.GetComponent<UIMapMarker>();
                        obj.transform.SetParent(transform, false);
                        comp.Aim = marker.Aim;
                        Markers.Add(comp);
                    }

                }
            }
        }
      
       
    }
    void Update()
    {
        // Scaling is refreshed every frame from the current panel and camera sizes.
        Scaling = GetScale();
        foreach (var icon in Markers.ToArray())
        {
            if (icon == null) continue;
            // The scale adjusts for a screen 1080 pixels tall. For example, a 720-pixel screen
            // with GetScale 0.5 gives (720/1080)*0.5 ≈ 0.333.
            icon.RearrangeToRect(RenderCamera,(Screen.height/1080f)*GetScale(),transform.position);
        }
    }
}
