/*
 * Attention reason carrying a 2D direction and the ship that sent it.
 */
using UnityEngine;

public class ReasonMove : UpdateReason
{
    public Vector2 Direction;
    public Ship Sender;
}
