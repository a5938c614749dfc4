/*
 * Scene component that keeps a list of 2D points of interest.
 */
using Unity.Mathematics;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class Map : MonoBehaviour
{
    public List<Vector2> PointsOfInterest = new List<Vector2>();
    public void UpdateMap()
    {
    }
}
