/*
 * Sound identifiers passed to AudioController.PlaySound, with explicit integer values.
 */
using UnityEngine;

public enum eSoundClip
{
    ButtonPush = 0,

    CanNotInstal = 1,
    InstalBlock = 2,
    LevelEnd = 3,
    LevelStart = 4,
    Match = 5,
    Bomb = 6,
    ChangeBlock = 7
}
