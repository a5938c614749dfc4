/*
 * Request carrying one SpaceBase; Quest.Request completes quests when it equals their Taker.
 */
using UnityEngine;

public class TalkToStationRequest:DataRequest
{
    public SpaceBase Station;
    public TalkToStationRequest(SpaceBase bs)
    {
        this.Station = bs;
    }
}
