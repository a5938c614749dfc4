/*
 * Defines a job record that pairs a Callback with a Function, and a TaskDump singleton, created on
 * first access to Main, that holds a list of such jobs.
 */
using System.Collections.Generic;
using UnityEngine;

public class JobToComplete
{
    public Callback callback;
    public Function func;
}
public class TaskDump
{
    public List<JobToComplete> Jobs = new List<JobToComplete>();
    private static TaskDump _Main;

    public static TaskDump Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = new TaskDump();
            }
            return _Main;
        }
    }


    public void Update()
    {
    }
}
