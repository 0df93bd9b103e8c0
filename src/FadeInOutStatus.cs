/*
 * Lists fade modes: in, out, both, or triggered after a collision.
 */
using UnityEngine;

public enum FadeInOutStatus
{
    In, 
    Out, 
    InOut,
    In_OutAfterCollision,
    InAfterCollision,
    OutAfterCollision,
    InOutAfterCollision,
}
