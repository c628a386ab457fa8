using System;
using UnityEngine;

/// <summary>
/// Small helpers for vectors and for the arrays that FindObjectsOfType returns.
/// </summary>
public static class ExtensionMethods
{
    /// <summary>
    /// The same vector with z = 0.
    /// </summary>
    public static Vector3 ToXYVector3(this Vector3 vector)
    {
        return new Vector3(vector.x, vector.y, 0f);
    }

    public static void ForEach<T>(this T[] array, Action<T> action)
    {
        Array.ForEach(array, action);
    }
}
