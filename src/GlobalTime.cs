/*
 * Game clock counted in days: while not paused, GTime grows by TModifier per real second. Each
 * time GTime passes a whole day, DayNumber advances and Core's daily refresh runs. The integer
 * part of GTime formats as a date and the fraction as a time of day.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalTime : MonoBehaviour
{
    public float TModifier;
    public static GlobalTime _main;
    public static GlobalTime Main
    {
        get
        {
            if (_main == null) { _main = FindObjectOfType<GlobalTime>(); }
            return _main;
        }
    }

    public float GTime { get; private set; }
    public int DayNumber;
    private void Update()
    {
        if (!Core.Main.Paused)
        {
            GTime += TModifier * Time.deltaTime;
        }
        // Advances at most one day per frame, so a multi-day jump refreshes once per frame until
        // caught up.
        if(Mathf.Floor(GTime) > DayNumber)
        {
            DayNumber++;
            Core.Main.DailyRefreshRequest();
        }
    }

    public string GetDate()
    {
        return GetDate(GTime);
    }
    public string GetDate(float s)
    {
        float days;

        int day;
        int month;
        int year;

        days = Mathf.Floor(s);

        // Day 400 formats as 2301/02/11.
        year = (int)days / 365 + 2300;
        month = ((int)days / 30) % 12;
        day = ((int)days) % 30;
        return string.Format("{0:0000}/{1:00}/{2:00}", year, month + 1, day + 1);
    }

    public string GetTime24H()
    {
        return GetTime24H(GTime);
    }

    public string GetTime24H(float s)
    {

        float temp;

        int hour;
        int min;

        temp = Mathf.Floor(s);

        temp = -(temp - s);
        hour = (int)Mathf.Floor(temp * 24);
        min = ((int)((temp - (float)hour / 24) * 24 * 60));

        return string.Format("{0:00}:{1:00}", hour, (min / 30) * 30);
    }
}
