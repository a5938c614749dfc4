/*
 * An empty MonoBehaviour component that adds no fields or methods.
 */
using UnityEngine;

public class LookForBase : MonoBehaviour
{
}
