/*
 * Lists the player's taken quests as stacked rows and shows the details of the selected one, with
 * a button that toggles which quest is tracked. UpdateList destroys the old rows, builds one row
 * per entry of PlayerController.Main.QuestsTaken, restores the highlight and then fills or clears
 * the detail text. ChosenIndex is the shared selection: rows, detail text and the Track label all
 * read it, and it is compared with PlayerController.Main.CurrentQuest to pick the label. Rows are
 * rebuilt only when the window initializes while the player is in a ship.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class QuestWindow : TabMenuWindow
{
    /// <summary>
    /// Kept parallel to QuestsTaken, so row i shows quest i, because UpdateList adds rows in quest
    /// order.
    /// </summary>
    List<QuestRepresentation> representations = new List<QuestRepresentation>();
    public GameObject Representation;
    public int ChosenIndex;
    public Transform List;
    public Text QuestDescription, QuestShort, NoQuest;
    /// <summary>
    /// DownOffset is the gap added between rows, and ConstOffset is a fixed shift applied to every
    /// row.
    /// </summary>
    public float DownOffset;
    public Vector3 ConstOffset;
    public Button Tracking;

    /// <summary>
    /// Clears the old row's highlight, stores the new index and refreshes the view, then highlights
    /// the row if the index is in range or falls back to 0. The second UpdateView picks up that
    /// fallback: with 3 quests and i = 5, ChosenIndex ends at 0 and the details show quest 0.
    /// </summary>
    public void OnChosenIndex(int i)
    { 
        List<Quest> quests = PlayerController.Main.QuestsTaken;
        representations[ChosenIndex].GetComponent<Image>().color = Color.white;
        ChosenIndex = i;
        UpdateView();
        if (ChosenIndex < quests.Count && ChosenIndex > -1)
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
        // When the player is not in a ship, the rows from the last build stay as they were.
        if (PlayerController.Main.CheckIfShipped())
        {
            UpdateList();
        }
    }
    public void UpdateList()
    {
        // Removing index 0 repeatedly empties the list and destroys every old row object.
        int count = representations.Count;
        // Removes index 0 count times because RemoveAt shifts the list; the count is cached first
        // since it shrinks during the loop.
        for (int i = 0; i < count; i++)
        {
            Destroy(representations[0].gameObject);
            representations.RemoveAt(0);
        }
        List<Quest> quests = PlayerController.Main.QuestsTaken;
        int index = 0;
        foreach (Quest q in quests)
        {
            GameObject row = Instantiate(Representation);
            row.transform.SetParent(List, false);
            row.GetComponent<RectTransform>().position = List.GetComponent<RectTransform>().position;
            RectTransform rowRect = row.GetComponent<RectTransform>();
            // Each row starts at the list's position and moves down by index × (row height +
            // DownOffset), plus ConstOffset; with height 40, DownOffset 5 and index 2, that is 90
            // units down.
            rowRect.localPosition += (Vector3.down) * (Representation.GetComponent<RectTransform>().rect.height + DownOffset) * index + ConstOffset;
            QuestRepresentation representation = row.GetComponent<QuestRepresentation>();
            // Index matches the quest's position in both QuestsTaken and representations.
            representation.Index = index;
            representation.Main = this;
            representations.Add(representation);
            representation.Initialize(q, index);

            index++;
        }
        // A selection that is still in range survives the rebuild. Otherwise it resets to 0, and
        // an empty quest list also leaves 0 while NoQuest is shown.
        if (ChosenIndex < quests.Count && ChosenIndex > -1)
        {
            representations[ChosenIndex].GetComponent<Image>().color = Color.gray;
        }
        else
        {
            ChosenIndex = 0;
        }
        if (representations.Count == 0)
        {
            NoQuest.enabled = true;
            ClearView();
        }
        else
        {
            
            NoQuest.enabled = false;
            UpdateView();
        }
    }
    public void ClearView()
    {
        QuestDescription.text = "";
        QuestShort.text = "";
    }
    /// <summary>
    /// Toggles tracking. If the chosen quest is not the current one, it becomes current; otherwise
    /// CurrentQuest becomes -1, which never equals a valid index.
    /// </summary>
    public void TrackSelected()
    {
        List<Quest> quests = PlayerController.Main.QuestsTaken;
        if (ChosenIndex < quests.Count)
        {
            if (PlayerController.Main.CurrentQuest != ChosenIndex)
            {
                PlayerController.Main.CurrentQuest = ChosenIndex;
                Tracking.GetComponentInChildren<Text>().text = "Untrack";
            }
            else
            {
                PlayerController.Main.CurrentQuest = -1;
                Tracking.GetComponentInChildren<Text>().text = "Track";
            }
            CurrentQuestIndicator.Main.UpdateIndicator();
        }
    }
    /// <summary>
    /// The label says "Untrack" only when the selected quest is the tracked one. When ChosenIndex
    /// is out of range, the texts keep whatever they showed before.
    /// </summary>
    public void UpdateView()
    {
        List<Quest> quests = PlayerController.Main.QuestsTaken;
        CurrentQuestIndicator.Main.UpdateIndicator();
        if (ChosenIndex < quests.Count)
        {
            if (PlayerController.Main.CurrentQuest != ChosenIndex)
            {
                Tracking.GetComponentInChildren<Text>().text = "Track";
            }
            else
            {
                Tracking.GetComponentInChildren<Text>().text = "Untrack";
            }
            QuestDescription.text = quests[ChosenIndex].Description;
            string s = "";
            // Without a giver, the "Issued by" line is left out, but the blank lines after it are
            // still added.
            if (quests[ChosenIndex].Giver != null)
            {
                s += "Issued by: " + quests[ChosenIndex].Giver.Name;
            }
            s = s + "\n";
            s = s + "\n";
            s += "Reward: " + quests[ChosenIndex].Reward.ToString();
            s = s + "\n";
            s = s + "\n";

            // The deadline is the current global time plus the quest's TimeToComplete, recomputed
            // on each refresh.
            s += "Deadline: " + GlobalTime.Main.GetDate(GlobalTime.Main.GTime + quests[ChosenIndex].TimeToComplete);
            s = s + "\n";
            s = s + "\n";

            s += quests[ChosenIndex].Objective;
            QuestShort.text = s;
        }
    }

}
