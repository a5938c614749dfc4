/*
 * Produces no modes: GenerateModes returns a new empty list for any controller.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ShortTermGenerator
{
    public static List<ControllerMode> GenerateModes(ArtificialController ai)
    {
        return new List<ControllerMode>();
    }
}
