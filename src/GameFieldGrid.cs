using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The field of 10 × 10 cells of one world unit, centred on world (0, 0), with cell (0, 0) at the
/// bottom left; converts between cells and world positions.
/// </summary>
public class GameFieldGrid : MonoBehaviour_ChangeSkin
{
    /// <summary>
    /// Parent of the pieces placed on the field.
    /// </summary>
    public Transform gameFieldGridObjectsContainer;

    readonly Point cellsInGameField = new Point(10, 10);
    readonly Vector2 cellSize = new Vector2(1f, 1f);

    GameFieldGridCell[,] gameFieldGridCells;

    static GameFieldGrid instance = null;

    static public GameFieldGrid Instance { get { return instance; } set { instance = value; } }

    public Point CellsInGameField { get { return cellsInGameField; } }

    public void Init()
    {
        GameObject gameFieldGridCellPrefab = Resources.Load<GameObject>("GameField/GameFieldGridCell");

        gameFieldGridCells = new GameFieldGridCell[cellsInGameField.x, cellsInGameField.y];

        for (int x = 0; x < cellsInGameField.x; x++)
        {
            for (int y = 0; y < cellsInGameField.y; y++)
            {
                GameObject gameFieldGridCell = Instantiate(gameFieldGridCellPrefab);
                gameFieldGridCell.transform.SetParent(gameObject.transform);
                gameFieldGridCell.transform.position = CellPositionToWorldPosition(new Point(x, y));

                gameFieldGridCells[x, y] = gameFieldGridCell.GetComponent<GameFieldGridCell>();
                gameFieldGridCells[x, y].ChangeSkin(PlayerProfile.GameSkinType, -1f);
            }
        }
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        foreach (GameFieldGridCell gameFieldGridCell in gameFieldGridCells)
        {
            gameFieldGridCell.ChangeSkin(skinType, transitionTime);
        }
    }

    public Vector2 GetCellSize()
    {
        return cellSize;
    }

    public Vector2 GetGameFieldSize()
    {
        return new Vector2(cellSize.x * cellsInGameField.x, cellSize.y * cellsInGameField.y);
    }

    /// <summary>
    /// The centre of the cell, with z = 0.
    /// </summary>
    public Vector3 CellPositionToWorldPosition(Point cellPosition)
    {
        return new Vector3(
            (cellPosition.x + 0.5f) * cellSize.x - GetGameFieldSize().x / 2f,
            (cellPosition.y + 0.5f) * cellSize.y - GetGameFieldSize().y / 2f, 0f);
    }

    /// <summary>
    /// The cell that holds the position; a position off the field gives a point out of range.
    /// </summary>
    public Point WorldPositionToCellPosition(Vector3 position)
    {
        return new Point(
            Mathf.FloorToInt((position.x + GetGameFieldSize().x / 2f) / cellSize.x),
            Mathf.FloorToInt((position.y + GetGameFieldSize().y / 2f) / cellSize.y));
    }

    public bool PositionIsInGameFieldGrid(Vector3 position)
    {
        return PointIsInGridRange(WorldPositionToCellPosition(position));
    }

    public bool PointIsInGridRange(Point point)
    {
        return point.x >= 0 && point.x < cellsInGameField.x && point.y >= 0 && point.y < cellsInGameField.y;
    }

    /// <summary>
    /// With checkRange a point off the field logs an error and gives null; without it the cells are
    /// indexed directly.
    /// </summary>
    public GameFieldGridCell GetGameFieldGridCell(Point point, bool checkRange)
    {
        if (checkRange && !PointIsInGridRange(point))
        {
            Debug.LogError("[GameFieldGrid:GetGameFieldGridCell]: Point out of range: " + point.ToString());
            return null;
        }

        return gameFieldGridCells[point.x, point.y];
    }

    /// <summary>
    /// The next cell in the direction; the same point when the edge of the field lies there.
    /// </summary>
    public Point GetNearPoint(Point point, GameFieldObjectDirectionOfMoving direction)
    {
        Point nearPoint = point;

        switch (direction)
        {
            case GameFieldObjectDirectionOfMoving.Up:
                nearPoint.y += 1;
                break;
            case GameFieldObjectDirectionOfMoving.Right:
                nearPoint.x += 1;
                break;
            case GameFieldObjectDirectionOfMoving.Down:
                nearPoint.y -= 1;
                break;
            case GameFieldObjectDirectionOfMoving.Left:
                nearPoint.x -= 1;
                break;
        }

        return PointIsInGridRange(nearPoint) ? nearPoint : point;
    }

    /// <summary>
    /// The cells beside the point on its four sides that lie on the field.
    /// </summary>
    public List<Point> GetNeighbours(Point point)
    {
        List<Point> neighbours = new List<Point>();

        foreach (GameFieldObjectDirectionOfMoving direction in Enum.GetValues(typeof(GameFieldObjectDirectionOfMoving)))
        {
            Point nearPoint = GetNearPoint(point, direction);

            if (nearPoint != point)
            {
                neighbours.Add(nearPoint);
            }
        }

        return neighbours;
    }

    public void SetNormalGameFieldGridCellsSpriteType()
    {
        foreach (GameFieldGridCell gameFieldGridCell in gameFieldGridCells)
        {
            gameFieldGridCell.ChangeSpriteType(GameFieldGridCell.eGameFieldGridCellSpriteType.Normal);
        }
    }
}
