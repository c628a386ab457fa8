/*
 * Represents a booster bomb that moves like an arrow, with a sprite chosen only by skin and
 * direction. Matching and blowing up behave the same way: it becomes unavailable at once, plays
 * the grow-then-shrink tween and then destroys itself.
 */
using DG.Tweening;
using UnityEngine;

public class GameFieldBoosterBomb : GameFieldObjectMovingInDirectionBase
{
    public void InitGraphics(GameFieldObjectDirectionOfMoving DirectionOfTravel, eGameSkinType skinType)
    {
        gameFieldObjectSpriteRenderer.sprite = LoadBoosterBombSprite(DirectionOfTravel, skinType);

        directionOfTravel = DirectionOfTravel;
    }

    /// <summary>
    /// transitionTime is ignored, and the sprite is swapped at once using the stored direction.
    /// </summary>
    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        gameFieldObjectSpriteRenderer.sprite = LoadBoosterBombSprite(directionOfTravel, skinType);
    }

    public override void MatchGameFieldObject()
    {
        // It is marked unavailable before the tween, so UpdateCall stops moving it during the 0.6
        // s animation.
        isAvailable = false;
        GameFieldObjectManager.Instance.StartActivityOfGameFieldObject(this);

        gameFieldObjectSpriteRenderer.gameObject.transform.DOScale(1.3f, 0.2f).OnComplete(() =>
        {
            gameFieldObjectSpriteRenderer.gameObject.transform.DOScale(0f, 0.4f).OnComplete(() =>
            {
                DestroyGameFieldObject();
            });
        });
    }

    public override void BlowUpGameFieldObject()
    {
        isAvailable = false;
        GameFieldObjectManager.Instance.StartActivityOfGameFieldObject(this);

        gameFieldObjectSpriteRenderer.gameObject.transform.DOScale(1.3f, 0.2f).OnComplete(() =>
        {
            gameFieldObjectSpriteRenderer.gameObject.transform.DOScale(0f, 0.4f).OnComplete(() =>
            {
                DestroyGameFieldObject();
            });
        });
    }

    private Sprite LoadBoosterBombSprite(GameFieldObjectDirectionOfMoving directionOfTravel, eGameSkinType skinType)
    {
        // The path differs from the arrow's only by a fixed "BoosterBomb_" prefix in place of a
        // color.
        return Resources.Load<Sprite>("Textures/GameField/GameFieldObjects/GameFieldBoosterBomb/BoosterBomb_" + skinType.ToString() + "_" + directionOfTravel + "_Sprite");
    }
}
