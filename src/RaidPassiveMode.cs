/*
 * Declares two ControllerMode subclasses that add nothing and take all behaviour from the base
 * mode.
 */
using UnityEngine;

public class RaidPassiveMode : ControllerMode
{

}

public class RaidProtectiveMode : ControllerMode
{

}
