/*
 * Four movement directions, which the generator draws at random by their ordinal.
 */
using UnityEngine;

public enum GameFieldObjectDirectionOfMoving
{
    Up,
    Right,
    Down,
    Left
}
