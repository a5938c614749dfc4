/*
 * Adds no behaviour of its own; it is an EventTrigger under its own type name.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ContainerViewTrigger : EventTrigger
{
    
}
