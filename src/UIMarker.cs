/*
 * Stores one map marker as serializable data: its target transform, type and priority. Map
 * containers use the type to pick an icon prefab and the priority to decide whether to draw it.
 */
using UnityEngine;

[System.Serializable]
public class UIMarker
{
    /// <summary>
    /// Containers draw this marker only if their Priorities list contains this value.
    /// </summary>
    public int Priority = 0;
    public Transform Aim;

    public enum UIMarkerType
    {
        Quest,
        Command,
        Market,
        Harbour,
        Workshop,
        Boss,
        Player,
        UserMarker
    }

    public UIMarkerType Type = UIMarkerType.Quest;

    public UIMarker(Transform aim, UIMarkerType type, int priority)
    {
        Aim = aim;
        Priority = priority;
        Type = type;
    }
}
