/*
 * Represents an arrow piece whose sprite depends on its color, skin and direction. When matched or
 * blown up it grows, shrinks to nothing and then removes itself through the base class's
 * DestroyGameFieldObject. A rainbow arrow stays available for one more update after a match,
 * through a one-shot handler on the manager's update event.
 */
using DG.Tweening;
using UnityEngine;

public class GameFieldArrow : GameFieldObjectMovingInDirectionBase
{
    public ArrowColor arrowColor;

    bool disableOnNextUpdate;

    public void InitGraphics(GameFieldObjectDirectionOfMoving DirectionOfTravel, ArrowColor ArrowColor, eGameSkinType skinType)
    {
        // The sprite is built from the arguments, so it is correct even though the fields are
        // assigned only afterwards.
        gameFieldObjectSpriteRenderer.sprite = LoadArrowSprite(ArrowColor, DirectionOfTravel, skinType);

        directionOfTravel = DirectionOfTravel;
        arrowColor = ArrowColor;
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        gameFieldObjectSpriteRenderer.sprite = LoadArrowSprite(arrowColor, directionOfTravel, skinType);
    }

    public override void MatchGameFieldObject()
    {
        // A rainbow arrow keeps isAvailable true until the next OnUpdate event fires. Every other
        // color becomes unavailable at once, which stops its movement.
        if (arrowColor == ArrowColor.Rainbow)
        {
            GameFieldObjectManager.Instance.OnUpdate += DisableOnNextUpdate;
        }
        else
        {
            isAvailable = false;
        }
        GameFieldObjectManager.Instance.StartActivityOfGameFieldObject(this);

        // It grows to 1.3 over 0.2 s and then shrinks to zero over 0.4 s. Only after both tweens
        // does DestroyGameFieldObject end the activity started just above.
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

    private Sprite LoadArrowSprite(ArrowColor arrowColor, GameFieldObjectDirectionOfMoving directionOfTravel, eGameSkinType skinType)
    {
        // For a Rainbow arrow in BlackSkin the name is "Rainbow_BlackSkin_", then the direction's
        // enum name, then "_Sprite".
        return Resources.Load<Sprite>("Textures/GameField/GameFieldObjects/GameFieldArrow/" + arrowColor + "_" + skinType.ToString() + "_" + directionOfTravel + "_Sprite");
    }

    private void DisableOnNextUpdate()
    {
        // Removing itself from the event makes the handler run once per match.
        isAvailable = false;
        GameFieldObjectManager.Instance.OnUpdate -= DisableOnNextUpdate;
    }
}
