/*
 * Keeps the single list of map markers that every registered map container draws from. Adding,
 * removing or clearing markers edits Markers and then calls UpdateMarkers, which tells each
 * container in Containers to rebuild its icons. Containers add themselves to that list in their
 * own Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIMap : MonoBehaviour
{
    private static UIMap _Main;
    public static UIMap Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindObjectOfType<UIMap>();
            }
            return _Main;
        }
    }

    public List<UIMarker> Markers = new List<UIMarker>();
    public List<UIMapContainer> Containers = new List<UIMapContainer>();

    public void ClearQuestMarkers()
    {
       // The loop runs over a copy so entries can be removed from Markers during iteration.
       foreach(var marker in Markers.ToArray())
        {
            if(marker.Type == UIMarker.UIMarkerType.Quest)
            {
                Markers.Remove(marker);
            }
        }
        UpdateMarkers();
    }
    public void AddMarker(Transform aim, UIMarker.UIMarkerType type, int priority = 0)
    {
        UIMarker m = new UIMarker(aim,type,priority);
        UIMarker mark_to_remove = null;
        // Only one user marker is kept. Placing a new one removes the previous one first, and
        // Remove(null) is harmless when there was none.
        if (type==UIMarker.UIMarkerType.UserMarker)
        {
            foreach(var marker in Markers)
            {
                if(marker.Type == UIMarker.UIMarkerType.UserMarker)
                {
                    mark_to_remove = marker;
                    break;
                }
            }
            Markers.Remove(mark_to_remove);
        }

        bool need_to_add = true;

        // A new user marker placed within 10 units of the previous one is not added. Clicking the
        // same spot again therefore just removes the marker.
        if (mark_to_remove != null)
        {
            if (Vector3.Distance(aim.transform.position, mark_to_remove.Aim.transform.position) < 10) need_to_add = false;
        }

        if (need_to_add) Markers.Add(m);
        UpdateMarkers();
    }

    public void UpdateMarkers()
    {
        foreach(var container in Containers)
        {
            container.UpdateMarkers();
        }
    }
    /// <summary>
    /// Every marker aiming at this transform is removed, not just the first one.
    /// </summary>
    public void RemoveMarker(Transform aim)
    {
        foreach (var marker in Markers.ToArray())
        {
            if (marker.Aim == aim)
            {
                Markers.Remove(marker);
            }
        }
        UpdateMarkers();
    }
}
