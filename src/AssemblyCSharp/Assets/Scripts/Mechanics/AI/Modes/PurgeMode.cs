/*
 * Declares PurgeMode, a class with no members, inside the AI modes namespace.
 */
using UnityEngine;

namespace AssemblyCSharp.Assets.Scripts.Mechanics.AI.Modes
{
	public class PurgeMode
	{
	}
}
