/*
 * One spawn option: the entity to spawn, its probability and a condition text, serializable for
 * JSON.
 */
using System;
using UnityEngine;


[Serializable]
public class SpawnParams
{
    public string EntToSpawn;
    public float Probability;
    public string Condition;

    public SpawnParams(){

    }
}
