using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MapTravelLabel : MonoBehaviour
{
    private static MapTravelLabel _Main;
    private float elapsed;

    public float TimeToPosition;
    public Vector2 FinalPosition;
    public Vector2 StartPosition;

    public static MapTravelLabel Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindAnyObjectByType<MapTravelLabel>();
            }
            return _Main;
        }
    }

    private bool Shown;

    public TextMeshProUGUI Label;
    /// <summary>
    /// Restarts the slide by setting elapsed to 0; Update moves the label until TimeToPosition has
    /// passed.
    /// </summary>
    public void Show(string name)
    {
        Label.text = name;
        Shown = true;
        elapsed = 0;
    }

    public void Hide()
    {
        Shown = false;
        elapsed = 0;
    }

    private void Update()
    {
        if (elapsed > TimeToPosition) return;

        if (Shown)
        {
            // Starts one screen height above StartPosition and moves to FinalPosition as
            // elapsed/TimeToPosition goes from 0 to 1.
            GetComponent<RectTransform>().localPosition = StartPosition + Vector2.up * Screen.height + (FinalPosition - Vector2.up * Screen.height - StartPosition) * elapsed / TimeToPosition;                                   
        }
        else
        {
            // Moves from FinalPosition back to StartPosition plus one screen height, which takes
            // the label off the top of the screen.
            GetComponent<RectTransform>().localPosition = FinalPosition + (StartPosition -FinalPosition + Vector2.up * Screen.height) * elapsed / TimeToPosition;
        }

        elapsed += Time.deltaTime;
    }
}
