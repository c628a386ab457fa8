/*
 * Arrow colours; the generator draws only values 1 to 5, never Rainbow.
 */
using UnityEngine;

public enum ArrowColor
{
    Rainbow = 0,
    Color1 = 1,
    Color2 = 2,
    Color3 = 3,
    Color4 = 4,
    Color5 = 5
}
