/*
 * Shows the player's current quest name, objective and days left, and puts a quest marker for its
 * target on the UI map. Start records the panel's local position and then calls UpdateIndicator.
 * UpdateIndicator clears the map's quest markers each time. When CurrentQuest is a valid index
 * into QuestsTaken, it fills the texts and restores the panel; otherwise it parks the panel far to
 * the right. If the player is not shipped, the texts and the panel position are left as they are.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentQuestIndicator : MonoBehaviour
{
    public Text QuestName;
    public Text QuestObjective;
    public Text Deadline;

    public Vector3 OrPos;

    static CurrentQuestIndicator _Main;
    /// <summary>
    /// Found in the scene on first use and cached after that.
    /// </summary>
    public static CurrentQuestIndicator Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindObjectOfType<CurrentQuestIndicator >();
            }

            return _Main;
        }
    }

    // Start is called before the first frame update
    public void Start()
    {
        OrPos = GetComponent<RectTransform>().localPosition;
        // Starts off-screen, so the panel stays hidden if UpdateIndicator leaves its position
        // alone.
        transform.position += Vector3.right * 100000;
        UpdateIndicator();
    }

    public void UpdateIndicator() {
         UIMap.Main.ClearQuestMarkers();
        if (PlayerController.Main.CheckIfShipped()) {
           

            // A CurrentQuest of -1, or one equal to the count of taken quests, takes the hiding
            // branch.
            if (PlayerController.Main.CurrentQuest < PlayerController.Main.QuestsTaken.Count && PlayerController.Main.CurrentQuest > -1) {
                int questIndex= PlayerController.Main.CurrentQuest;
                QuestName.text = PlayerController.Main.QuestsTaken[questIndex].Name;
                QuestObjective.text = PlayerController.Main.QuestsTaken[questIndex].Objective;
                // The cast truncates, so 2.9 remaining days shows as "Expires in 2 days".
                Deadline.text = "Expires in " + ((int)PlayerController.Main.QuestsTaken[questIndex].TimeToComplete).ToString() + " days";

                 Quest quest = PlayerController.Main.QuestsTaken[questIndex];
                 if (quest.GetTarget() != null){
                     UIMap.Main.AddMarker(quest.GetTarget(), UIMarker.UIMarkerType.Quest, 1);
                 }
                GetComponent<RectTransform>().localPosition = OrPos;
            }
            else {
                // Hides the panel 100000 units right of its original place, the same on every call.
                GetComponent<RectTransform>().localPosition = OrPos + Vector3.right * 100000;
               UIMap.Main.ClearQuestMarkers();
            }
        }
    }
}
