/*
 * Travels to a point from the Context while looking for people with any of the given tags.
 * Parameters are "pointKey#tag1|tag2", and the key feeds an inner TravelMode with StopAt 0. Every
 * 10 updates, people within 50 units are checked; the first match is stored as "person_found" and
 * completes the mode. Coming within 20 units of the point without a match fails it.
 */
using UnityEngine;
using System;


public class WanderAndSearchMode : ControllerMode
{
    public TravelMode lcTrvl;
    public Vector2 point;
    public string aim;
    public Context context;
    public string[] Tags;
    int scanTick = 10;

    public WanderAndSearchMode(string pars, Context cnt)
    {
        var p = pars.Split('#');
        context = cnt;
        // The point is read once here; later changes to that Context key do not move the failure
        // check.
        point = context.GetObject<Vector2>(p[0]);
        aim = p[0];
        Tags = p[1].Split('|');
    }

    public override void Initialize(ArtificialController controller)
    {
        base.Initialize(controller);
        lcTrvl = new TravelMode(aim, context);
        lcTrvl.StopAt = 0;
        lcTrvl.MainController = MainController;
        lcTrvl.Initialize(controller);
    }

    public void CheckForTags()
    {
        // Tag order decides nothing; the first person met in the returned list who carries any
        // listed tag wins.
        foreach (var person in MainController.GetPeopleAround(50))
        {
            foreach (var tagof in person.GetTags())
            {
                foreach (var item in Tags)
                {
                    if(item == tagof)
                    {
                        context.SetObject("person_found", person);
                        End(GoalCompletionStatus.Completed);
                        return;
                    }
                }
            }
        }
    }

    public override void UpdateMode(float time)
    {
        lcTrvl.UpdateMode(time);
        scanTick--;
        // The count goes from 10 to 0 in 10 updates, so checks run every 10 updates.
        if(scanTick <= 0)
        {
            scanTick = 10;
            CheckForTags();
        }
        if (Vector3.Distance(MainController.transform.position, point) < 20)
        {
            End(GoalCompletionStatus.Failed);
        }
    }
}
