/*
 * Builds a random starting set of coloured, directed arrows on the grid that will not form a match
 * once they settle. Each attempt puts count objects on distinct random cells and simulates each
 * one sliding along its direction until none can move. It then flood-fills same-coloured
 * neighbours around each settled object, and a group of three or more rejects the attempt. Up to
 * 300 attempts are made, and the starting positions of the last one are returned even if it still
 * had a match; grid size and neighbours come from GameFieldGrid.Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class GeneratorOfGameFieldObjects
{
    /// <summary>
    /// Mutable per-object state: position is the occupied cell and nextPosition the cell it is
    /// headed into while settling; both start equal.
    /// </summary>
    public class GameFieldObjectData
    {
        public Point position;
        public Point nextPosition;

        public GameFieldObjectDirectionOfMoving directionOfTravel;

        public ArrowColor arrowColor;

        public GameFieldObjectData(Point _position, GameFieldObjectDirectionOfMoving _directionOfTravel, ArrowColor _arrowColor)
        {
            position = _position;
            nextPosition = _position;

            directionOfTravel = _directionOfTravel;

            arrowColor = _arrowColor;
        }

        /// <summary>
        /// Copy constructor, so that settling can move the copies without touching the starting
        /// positions that are returned.
        /// </summary>
        public GameFieldObjectData(GameFieldObjectData gameFieldObjectData)
        {
            position = gameFieldObjectData.position;
            nextPosition = gameFieldObjectData.nextPosition;

            directionOfTravel = gameFieldObjectData.directionOfTravel;

            arrowColor = gameFieldObjectData.arrowColor;
        }
    }

    public GeneratorOfGameFieldObjects()
    {
        
    }

    /// <summary>
    /// count must not exceed the number of grid cells, or a pick is made from an empty list of free
    /// cells and the index is out of range.
    /// </summary>
    public List<GameFieldObjectData> GenerateGameFieldObjects(int count)
    {
        List<GameFieldObjectData> gameFieldObjectsList = new List<GameFieldObjectData>();

        // The attempt cap keeps a crowded field from looping forever.
        int maxRegenerationCount = 300;
        int currentRegenerationCount = 0;
        bool regenerationCompleteSuccess = false;

        while (regenerationCompleteSuccess == false && currentRegenerationCount < maxRegenerationCount)
        {
            currentRegenerationCount++;

            // Each attempt starts from an empty result and a fresh list of every cell.
            gameFieldObjectsList.Clear();

            List<Point> availablePositionGameFieldObjectsList = new List<Point>();
            for (int x = 0; x < GameFieldGrid.Instance.CellsInGameField.x; x++)
            {
                for (int y = 0; y < GameFieldGrid.Instance.CellsInGameField.y; y++)
                {
                    availablePositionGameFieldObjectsList.Add(new Point(x, y));
                }
            }

            for (int i = 0; i < count; i++)
            {
                Point position = availablePositionGameFieldObjectsList[UnityEngine.Random.Range(0, availablePositionGameFieldObjectsList.Count)];
                // Removing the picked cell keeps every object on its own cell.
                availablePositionGameFieldObjectsList.Remove(position);

                // Direction is drawn from all four values. Colour is drawn from 1 up to the enum
                // length, which is exclusive, so it is 1 to 5.
                GameFieldObjectData gameFieldObjectData = new GameFieldObjectData(position, (GameFieldObjectDirectionOfMoving)UnityEngine.Random.Range(0, Enum.GetValues(typeof(GameFieldObjectDirectionOfMoving)).Length), (ArrowColor)UnityEngine.Random.Range(1, Enum.GetValues(typeof(ArrowColor)).Length));
                gameFieldObjectsList.Add(gameFieldObjectData);
            }

            // The match test runs on the settled copies, while the unmoved originals stay as the
            // result.
            List<GameFieldObjectData> gameFieldObjectsFinalPositionList = CalculateGeneratedGameFieldObjectsFinalPosition(gameFieldObjectsList);

            bool isThereAnyMatch = false;
            foreach (GameFieldObjectData item in gameFieldObjectsFinalPositionList)
            {
                // Group size includes the start object, so three means the object plus two
                // connected neighbours of the same colour.
                if(FindAllNearestAvailableGameFieldObjects(item, gameFieldObjectsFinalPositionList).Count >= 3)
                {
                    isThereAnyMatch = true;
                    break;
                }
            }

            if (isThereAnyMatch == false)
            {
                regenerationCompleteSuccess = true;
            }
        }

        // If all 300 attempts matched, the last attempt's list is returned anyway.
        return gameFieldObjectsList;
    }

    /// <summary>
    /// Each pass first commits the step chosen in the previous pass and then picks the next cell;
    /// the loop ends after a pass in which no object can move.
    /// </summary>
    private List<GameFieldObjectData> CalculateGeneratedGameFieldObjectsFinalPosition(List<GameFieldObjectData> gameFieldObjectsList)
    {
        List<GameFieldObjectData> generatedGameFieldObjectsFinalPositionList = new List<GameFieldObjectData>();
        gameFieldObjectsList.ForEach(item => generatedGameFieldObjectsFinalPositionList.Add(new GameFieldObjectData(item)));

        bool isAvaliableNextPosition = true;
        while (isAvaliableNextPosition)
        {
            isAvaliableNextPosition = false;

            for (int i = 0; i < generatedGameFieldObjectsFinalPositionList.Count; i++)
            {
                // On the first pass this changes nothing, because nextPosition still equals
                // position.
                generatedGameFieldObjectsFinalPositionList[i].position = generatedGameFieldObjectsFinalPositionList[i].nextPosition;

                var oldPosition = generatedGameFieldObjectsFinalPositionList[i].position;
                var nextPosition = GameFieldGrid.Instance.GetNearPoint(oldPosition, generatedGameFieldObjectsFinalPositionList[i].directionOfTravel);

                // A cell is free only if no object sits on it or has already claimed it as its
                // next cell, so objects earlier in the list win ties. Example: A at (0,0) moving
                // right and B at (2,0) moving left both want (1,0). A claims it first; after that
                // each blocks the other, and the loop stops.
                if (nextPosition != oldPosition && generatedGameFieldObjectsFinalPositionList.TrueForAll(item => item.position != nextPosition && item.nextPosition != nextPosition))
                {
                    isAvaliableNextPosition = true;

                    generatedGameFieldObjectsFinalPositionList[i].nextPosition = nextPosition;
                }
            }
        }

        return generatedGameFieldObjectsFinalPositionList;
    }

    /// <summary>
    /// Breadth-first flood fill over grid neighbours that hold the same arrow colour, returning the
    /// start object plus every object reached. IndexOf uses reference equality here because
    /// GameFieldObjectData is a class, so each object is queued once.
    /// </summary>
    private List<GameFieldObjectData> FindAllNearestAvailableGameFieldObjects(GameFieldObjectData startGameFieldObject, List<GameFieldObjectData> gameFieldObjectsList)
    {
        List<GameFieldObjectData> availableGameFieldObjectsList = new List<GameFieldObjectData>();
        List<GameFieldObjectData> waveList = new List<GameFieldObjectData>();
        List<GameFieldObjectData> checkedList = new List<GameFieldObjectData>();

        availableGameFieldObjectsList.Add(startGameFieldObject);
        waveList.Add(startGameFieldObject);
        checkedList.Add(startGameFieldObject);

        while (waveList.Count > 0)
        {
            GameFieldObjectData gameFieldObject = waveList[0];
            waveList.RemoveAt(0);

            List<Point> nearestPositionList = GameFieldGrid.Instance.GetNeighbours(gameFieldObject.position);
            List<GameFieldObjectData> nearestGameFieldObject = new List<GameFieldObjectData>();
            foreach (Point point in nearestPositionList)
            {
                // Matches on settled position and colour; GetNeighbours decides which cells count
                // as adjacent.
                gameFieldObjectsList.FindAll(item => item.position == point && item.arrowColor == gameFieldObject.arrowColor).ForEach(item => nearestGameFieldObject.Add(item));
            }

            foreach (GameFieldObjectData item in nearestGameFieldObject)
            {
                int index = checkedList.IndexOf(item);
                if (index == -1)
                {
                    waveList.Add(item);
                    checkedList.Add(item);
                    availableGameFieldObjectsList.Add(item);
                }
            }
        }

        return availableGameFieldObjectsList;
    }
}
