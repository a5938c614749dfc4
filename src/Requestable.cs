/*
 * Contract that answers a DataRequest with a list of DataReturn results.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public interface Requestable
{
	List<DataReturn> Request(DataRequest req);
}
