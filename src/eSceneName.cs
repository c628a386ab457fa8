/*
 * Scene identifiers; each name is loaded as scene text, so names must match.
 */
using UnityEngine;

public enum eSceneName
{
    GameField,
    MainMenu
}
