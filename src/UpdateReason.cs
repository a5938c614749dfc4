/*
 * Empty base class for the reasons passed to RequestAttention; subclasses such as ReasonMove carry
 * the details.
 */
using UnityEngine;

public class UpdateReason
{
}
