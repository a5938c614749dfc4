/*
 * Shows the event manager's active events as rows built from a prefab inside a list container,
 * together with the chosen event's long description. UpdateList destroys and rebuilds every row.
 * OnChosenIndex moves the gray highlight from one row to another. UpdateView copies the chosen
 * event's description into the text field. All three share ChosenIndex, which falls back to 0 when
 * it leaves the range of active events.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EventWindow: TabMenuWindow
{
    public float HeightIncrement = 10;
    public GameObject Representation;

    List<EventTabMenuRepresentation> representations = new List<EventTabMenuRepresentation>();

    public int ChosenIndex;

    public Transform List;

    public float DownOffset;
    public Vector3 ConstOffset;

    public TextMeshProUGUI LongDescription;

    public Button Tracking;

    public void OnChosenIndex(int i)
    {
        var loaded = EventManager.Main.ActiveEvents;
        // The previous row is whitened before ChosenIndex changes, so the old index must still
        // point at an existing row.
        representations[ChosenIndex].GetComponent<Image>().color = Color.white;
        ChosenIndex = i;
        UpdateView();
        if (ChosenIndex < loaded.Count && ChosenIndex > -1)
        {
            representations[ChosenIndex].GetComponent<Image>().color = Color.gray;
        }
        else
        {
            ChosenIndex = 0;
        }
        UpdateView();
    }

    public override void OnInitialize()
    {
        base.OnInitialize();
        if (PlayerController.Main.CheckIfShipped())
        {
            UpdateList();
        }
    }

    public void UpdateList()
    {
        // i stays fixed at the starting count and row 0 is removed on each pass, so the loop
        // always ends with an empty list.
        for (int i = representations.Count, j = 0; j < i; j++) //Clear loaded events list
        {
            Destroy(representations[0].gameObject);
            representations.RemoveAt(0);
        }

        var loaded = EventManager.Main.ActiveEvents;
        int k = loaded.Count - 1;
        foreach (var ev in loaded) //Output loaded events
        {
            var inst = Instantiate(Representation);
            inst.transform.SetParent(List, false);
            inst.GetComponent<RectTransform>().position = List.GetComponent<RectTransform>().position;
            var rt = inst.GetComponent<RectTransform>();
            // Rows stack from the bottom up because k counts down. With 3 events, the first is
            // moved down 2 row heights (prefab height plus DownOffset), the second 1 and the last
            // 0, and each also gets ConstOffset.
            rt.localPosition = rt.localPosition + (Vector3.down * (Representation.GetComponent<RectTransform>().rect.height + DownOffset) * k + ConstOffset);

            var row = inst.GetComponent<EventTabMenuRepresentation>();
            // Initialize overwrites this with loaded.Count - 1 - k. That value is the event's
            // position in ActiveEvents and matches its place in representations.
            row.Index = k;
            row.Main = this;
            representations.Add(row);
            row.Initialize(ev, loaded.Count - 1 - k);
            k--;
        }

        if (ChosenIndex < loaded.Count && ChosenIndex > -1)
        {
            representations[ChosenIndex].GetComponent<Image>().color = Color.gray;
            LongDescription.text = representations[ChosenIndex].Target.Description;
        }
        else
        {
            ChosenIndex = 0;
        }

        // The container height grows with the event count: 4 events give 4 * (HeightIncrement +
        // DownOffset).
        List.GetComponent<RectTransform>().sizeDelta = new Vector2(List.GetComponent<RectTransform>().sizeDelta.x,
            loaded.Count * (HeightIncrement + DownOffset));
    }

    public void ClearView()
    {
    }

    public void UpdateView()
    {
        var loaded = EventManager.Main.ActiveEvents;
        // The description is read through representations, which follows the ActiveEvents order
        // after UpdateList.
        if (ChosenIndex < loaded.Count)
        {
            LongDescription.text = representations[ChosenIndex].Target.Description;
        }
    }
}
