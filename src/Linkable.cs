/*
 * Contract for objects that supply a link string and a System.Type from GetDataBaseType.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI.Extensions;

public interface Linkable
{
	Type GetDataBaseType();

	string GetLink();
}
