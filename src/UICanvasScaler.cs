/*
 * Sets the CanvasScaler to a 1710 by 2732 reference resolution at 100 pixels per unit, and chooses
 * to match width or height from the screen's shape.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasScaler))]
public class UICanvasScaler : MonoBehaviour
{
    const float PIXEL_PER_UNIT = 100f;
    const float TARGET_HEIGHT = 2732f;
    const float TARGET_WIDTH = 1710f;

    void Awake()
    {
        var scaler = GetComponent<CanvasScaler>();
        var width = (float)Screen.width;
        var height = (float)Screen.height;

        scaler.referenceResolution = new Vector2(TARGET_WIDTH, TARGET_HEIGHT);
        scaler.referencePixelsPerUnit = PIXEL_PER_UNIT;

        // Matches height on screens relatively wider than the reference, otherwise width.
        // 1080x1920 gives 1.583 against 1.423, so width (0); 1536x2048 gives 1.113 against 1.334,
        // so height (1).
        if(TARGET_WIDTH/width <= TARGET_HEIGHT/height)
        {
            scaler.matchWidthOrHeight = 1;
        }
        else
        {
            scaler.matchWidthOrHeight = 0;
        }
    }
}
