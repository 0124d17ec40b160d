/*
 * Declares four action kinds, Down, Up, Click and Hold, valued zero to three.
 */
using UnityEngine;

public enum ActionType
{
    Down,
    Up,
    Click,
    Hold,
}
