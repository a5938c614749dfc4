/*
 * Profile entry whose Choose only defers to the base class, whose Choose is empty.
 */
using UnityEngine;

public class NewGameProfileCreate : NewGameProfileGeneric
{
    public override void Choose()
    {
        base.Choose();
    }
}
