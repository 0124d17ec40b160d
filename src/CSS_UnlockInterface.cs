/*
 * Declares a parameterless delegate and five unlock kinds, valued zero to four.
 */
using UnityEngine;

public delegate void UnlockDelegate();

public enum UnlockType
{
    Unlock_floor1,
    Unlock_floor2,
    Unlock_floor3,
    Unlock_floor4,
    Unlock_all
}
