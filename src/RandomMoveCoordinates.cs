/*
 * Lists which axis pairs or triple a random move may use, or none.
 */
using UnityEngine;

public enum RandomMoveCoordinates
{
    None,
    XY,
    XZ,
    YZ,
    XYZ,
}
