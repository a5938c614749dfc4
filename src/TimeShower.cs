using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the game date and 24-hour time into the sibling Text every frame.
/// </summary>
public class TimeShower : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<Text>().text = $"{GlobalTime.Main.GetDate()}  {GlobalTime.Main.GetTime24H()}";
    }
}
