/*
 * Declares two empty classes, DataRequest and DataReturn, with no members.
 */
using UnityEngine;

public class DataRequest
{

}
public class DataReturn
{

}
