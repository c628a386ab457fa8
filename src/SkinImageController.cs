/*
 * Swaps the sprite on an Image, a SpriteRenderer or both by loading a Resources asset named
 * pathSkinImage followed by the skin name; a prefix "Icons/Play_" with WhiteSkin loads
 * "Icons/Play_WhiteSkin".
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinImageController : MonoBehaviour_ChangeSkin
{
    [SerializeField]
    private Image blackSkinImage = null;

    [SerializeField]
    private Image whiteSkinImage = null;

    [SerializeField]
    private SpriteRenderer blackSkinSprite = null;

    [SerializeField]
    private SpriteRenderer whiteSkinSprite = null;

    [SerializeField]
    Image skinImage = null;

    [SerializeField]
    SpriteRenderer skinSprite = null;

    [SerializeField]
    string pathSkinImage = null;

    /// <summary>
    /// The swap is instant and transitionTime is ignored; a null target is skipped.
    /// </summary>
    public override void ChangeSkin(eGameSkinType skinType, float transitionTime = -1f)
    {
        if (skinImage != null)
        {
            skinImage.sprite = Resources.Load<Sprite>(pathSkinImage + skinType.ToString());
        }

        if (skinSprite != null)
        {
            skinSprite.sprite = Resources.Load<Sprite>(pathSkinImage + skinType.ToString());
        }
    }
}
