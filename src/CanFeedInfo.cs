/*
 * Contract for types that accept an InfoPiece through a single FeedInfo call.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public interface CanFeedInfo
{
	void FeedInfo(InfoPiece piece);
}
