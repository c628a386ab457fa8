/*
 * Two skins; PlayerProfile stores their integers, so a missing saved value means BlackSkin.
 */
using UnityEngine;

public enum eGameSkinType
{
    BlackSkin = 0,
    WhiteSkin = 1
}
