using UnityEngine;

/*
* Represents a slot in which a game is saved. Basically a path is all it is
*/
public class GameSlot
{
    /// <summary>
    /// A save slot is only a directory path.
    /// </summary>
    public string Path = "/";
}
