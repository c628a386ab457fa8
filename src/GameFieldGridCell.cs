using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One cell of the field: the pieces on it, and its sprite for the sprite type and the skin.
/// </summary>
public class GameFieldGridCell : MonoBehaviour_ChangeSkin
{
    public enum eGameFieldGridCellSpriteType
    {
        Normal,
        Trail
    }

    [SerializeField]
    private SpriteRenderer cellSpriteRenderer = null;

    /// <summary>
    /// A moving piece stands on two cells until it arrives.
    /// </summary>
    List<GameFieldObjectBase> gameFieldObjectsOnCell = new List<GameFieldObjectBase>();
    public List<GameFieldObjectBase> GameFieldObjectsOnCell => gameFieldObjectsOnCell;

    eGameFieldGridCellSpriteType spriteType = eGameFieldGridCellSpriteType.Normal;
    eGameSkinType gameSkinType = eGameSkinType.BlackSkin;

    public void OccupyCell(GameFieldObjectBase gameFieldObject)
    {
        gameFieldObjectsOnCell.Add(gameFieldObject);
    }

    /// <summary>
    /// Freeing a piece that is not on the cell does nothing.
    /// </summary>
    public void FreeCell(GameFieldObjectBase gameFieldObject)
    {
        gameFieldObjectsOnCell.Remove(gameFieldObject);
    }

    public void ChangeSpriteType(eGameFieldGridCellSpriteType value)
    {
        spriteType = value;
        LoadSprite();
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        gameSkinType = skinType;
        LoadSprite();
    }

    private void LoadSprite()
    {
        cellSpriteRenderer.sprite = Resources.Load<Sprite>("Textures/GameField/GameFieldGridCell/GameFieldGridCell_" + gameSkinType.ToString() + "_" + spriteType.ToString() + "_Sprite");
    }
}
