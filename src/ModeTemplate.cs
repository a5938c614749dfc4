/*
 * Serializable controller mode with an argument string, printed as "type:arguments".
 */
using System;
using UnityEngine;
[Serializable]
public class ModeTemplate
{
    public ControllerModeType type;

    public override string ToString()
    {
        return type.ToString() + ":" + Arguments;
    }

    public string Arguments = "";
}
