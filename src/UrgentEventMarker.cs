/*
 * Shows an urgent event in a UI panel through a scene-wide singleton. PushEvent fills the name,
 * description and starter texts and restarts a timer that Update uses to slide the panel from
 * Magnitude units below its start position back up to it.
 */
using UnityEngine;
using UnityEngine.UI;
public class UrgentEventMarker : MonoBehaviour
{
    private static UrgentEventMarker _Main;

    public static UrgentEventMarker Main
    {
        get
        {
            if (_Main == null)
                _Main = FindObjectOfType<UrgentEventMarker>();
            return _Main;
        }
    }

    public Text Name, Description, Starter;
    public Vector3 StartPosition;
    public float Delay;
    public float Magnitude = 50;
    public float Speed = 5;

    [SerializeField]
    private float temp;

    public void PushEvent(Event ev)
    {
        temp = 0;
        Description.text = ev.Description;
        Name.text = ev.Name;
        // A SpaceBase starter shows its Name field, any other starter its GameObject name, and no
        // starter an empty text.
        if (ev.Starter != null)
        {
            if (ev.Starter is SpaceBase)
                Starter.text = (ev.Starter as SpaceBase).Name;
            else
                Starter.text = ev.Starter.name;
        }
        else
        {
            Starter.text = "";
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // The resting position is the panel's local position at start; the slide ends there.
        StartPosition = GetComponent<RectTransform>().localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        // With Magnitude 50 and Speed 5 the panel stays 50 units down for Delay seconds, then
        // rises for 10 s; 2 s into the rise it is 40 units down.
        if (temp < Delay + Magnitude / Speed)
        {
            temp += Time.deltaTime;
            if (temp > Delay)
                GetComponent<RectTransform>().localPosition = StartPosition + Vector3.down * (Magnitude - ((temp - Delay) * Speed));
            else
                GetComponent<RectTransform>().localPosition = StartPosition + Vector3.down * (Magnitude);
        }

    }
}
