/*
 * Declares banner size and position enums whose explicit values start at one.
 */
using UnityEngine;

public enum IronSourceBannerSize
{
    BANNER = 1,
    LARGE_BANNER = 2,
    RECTANGLE_BANNER = 3,
    TABLET_BANNER = 4
}
public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM = 2
}
