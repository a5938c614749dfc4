using UnityEngine;
using UnityEngine.Tilemaps;

/// <summary>
/// Holds no data; fog cells are kept as FogState values in FogOfWar.Map.
/// </summary>
public class FogOfWarCell
{
}
