/*
 * Owns the prefabs for field arrows, booster bombs and their effect animations, creates those
 * objects, and drives each frame of the game field. Update runs the OnUpdate action, then every
 * subscribed object's UpdateCall, then CheckGameFieldStatus; LateUpdate runs the late-update
 * subscribers. Field objects report through StartActivityOfGameFieldObject and
 * EndingActivityOfGameFieldObject. The panel stays locked while any object is active, and once the
 * field is still, objects waiting in the check list are matched (arrows) or blown up (bombs). When
 * nothing is waiting, the panel unlocks, the combo multiplier resets and the grid is searched for
 * an empty 2x2 area; if none exists the death window opens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameFieldObjectManager : MonoBehaviour_ChangeSkin
{
    /// <summary>
    /// Filled only by Init, so Init must run before any Create method or before GenerateGameField
    /// is called.
    /// </summary>
    GameObject gameFieldArrowPrefab;
    GameObject gameFieldBoosterBombPrefab;
    GameObject scoreAccrualsAnimationPrefab;
    GameObject boosterBombBlowUpAnimationPrefab;

    /// <summary>
    /// Objects here get their UpdateCall once per frame, in the order they subscribed, before the
    /// field status check runs.
    /// </summary>
    List<IGameFieldObjectUpdateCall> subscribedForUpdateCalls = new List<IGameFieldObjectUpdateCall>();
    List<IGameFieldObjectLateUpdateCall> subscribedForLateUpdateCalls = new List<IGameFieldObjectLateUpdateCall>();

    /// <summary>
    /// Objects that are busy at the moment. Add does not check for duplicates and Remove takes out
    /// one entry, so each start must be paired with one ending, or the field never counts as still.
    /// </summary>
    List<GameFieldObjectBase> activeGameFieldObjects = new List<GameFieldObjectBase>();
    /// <summary>
    /// Objects that still need a match or blow-up check. Entries stay after their activity ends
    /// unless the caller asks for removal, so an object that has stopped moving is still checked
    /// once the whole field is still.
    /// </summary>
    List<GameFieldObjectBase> checkMatchActiveGameFieldObjects = new List<GameFieldObjectBase>();
    /// <summary>
    /// Invoked each frame before the subscriber updates.
    /// </summary>
    public Action OnUpdate;

    /// <summary>
    /// Tracks whether the panel is locked, so the lock and unlock calls happen only once per change
    /// rather than every frame.
    /// </summary>
    bool lockedPlayerActions = false;

    /// <summary>
    /// Combo multiplier for the current step: 1 for the first match, then raised by one after each
    /// match until the field settles.
    /// </summary>
    int matchesOnThisStep = 1;

    GeneratorOfGameFieldObjects generatorOfGameFieldObjects = new GeneratorOfGameFieldObjects();

    /// <summary>
    /// Static access point used by this class's own calls and by others; it must be assigned before
    /// Update first runs.
    /// </summary>
    static GameFieldObjectManager instance = null;
    static public GameFieldObjectManager Instance { get { return instance; } set { instance = value; } }

    public void Init()
    {
        gameFieldArrowPrefab = Resources.Load<GameObject>("GameField/GameFieldObjects/GameFieldArrow");
        gameFieldBoosterBombPrefab = Resources.Load<GameObject>("GameField/GameFieldObjects/GameFieldBoosterBomb");
        scoreAccrualsAnimationPrefab = Resources.Load<GameObject>("GameField/ScoreAccrualsAnimation");
        boosterBombBlowUpAnimationPrefab = Resources.Load<GameObject>("GameField/BoosterBombBlowUpAnimation");
    }

    public void GenerateGameField()
    {
        // Builds the starting field from 40 generated arrows.
        GenerateGameFieldObjects(40);
        AudioController.PlaySound(eSoundClip.LevelStart);
    }

    void Update()
    {
        // Runs before the subscriber updates, so anything it changes is seen by them in the same
        // frame.
        OnUpdate?.Invoke();

        subscribedForUpdateCalls.ForEach(item => item.UpdateCall());
        
        // Runs last, after every object has had its update this frame.
        CheckGameFieldStatus();
    }

    void LateUpdate()
    {
        subscribedForLateUpdateCalls.ForEach(item => item.LateUpdateCall());
    }

    /// <summary>
    /// Reaches every GameFieldObjectBase in the scene, not only the ones tracked in the lists here.
    /// </summary>
    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        GameFieldObjectBase.FindObjectsOfType<GameFieldObjectBase>().ForEach(item => item.ChangeSkin(skinType, transitionTime));
    }

    public void SubscribeForUpdateCalls(IGameFieldObjectUpdateCall gameFieldObject)
    {
        subscribedForUpdateCalls.Add(gameFieldObject);
    }

    public void SubscribeForLateUpdateCalls(IGameFieldObjectLateUpdateCall gameFieldObject)
    {
        subscribedForLateUpdateCalls.Add(gameFieldObject);
    }

    public void UnsubscribeForUpdateCalls(IGameFieldObjectUpdateCall gameFieldObject)
    {
        subscribedForUpdateCalls.Remove(gameFieldObject);
    }

    public void UnsubscribeForLateUpdateCalls(IGameFieldObjectLateUpdateCall gameFieldObject)
    {
        subscribedForLateUpdateCalls.Remove(gameFieldObject);
    }

    void AddActiveGameFieldObject(GameFieldObjectBase gameFieldObject)
    {
        // The check list keeps at most one copy of each object, while the active list may hold
        // repeats.
        activeGameFieldObjects.Add(gameFieldObject);

        if (checkMatchActiveGameFieldObjects.IndexOf(gameFieldObject) == -1)
        {
            checkMatchActiveGameFieldObjects.Add(gameFieldObject);
        }
    }

    void RemoveActiveGameFieldObject(GameFieldObjectBase gameFieldObject)
    {
        activeGameFieldObjects.Remove(gameFieldObject);
    }

    public void StartActivityOfGameFieldObject(GameFieldObjectBase gameFieldObject)
    {
        AddActiveGameFieldObject(gameFieldObject);
    }

    public void EndingActivityOfGameFieldObject(GameFieldObjectBase gameFieldObject, bool deleteFromCheckMatchList = false)
    {
        RemoveActiveGameFieldObject(gameFieldObject);

        // Callers pass true when the object should not take part in the next match check.
        if (deleteFromCheckMatchList)
        {
            checkMatchActiveGameFieldObjects.Remove(gameFieldObject);
        }
    }

    /// <summary>
    /// Runs as a two-state machine. When unlocked, any active or waiting object locks the panel.
    /// When locked, nothing happens until no object is active. Then, if objects are waiting, they
    /// are resolved this frame; the matched or blown objects may start new activity, which keeps
    /// the panel locked for another round. When nothing is waiting, the panel unlocks.
    /// </summary>
    void CheckGameFieldStatus()
    {
        if (lockedPlayerActions)
        {
            if (activeGameFieldObjects.Count == 0)
            {
                if(checkMatchActiveGameFieldObjects.Count == 0)
                {
                    UnLockedPlayerActions();
                    // A new player step starts with the base multiplier again.
                    matchesOnThisStep = 1;
                    lockedPlayerActions = false;

                    // Runs only after the field has fully settled, so the free space it sees is
                    // final.
                    CheckExistenceOfSteps();
                }
                else
                {
                    // Arrows are matched before any bomb goes off, so a bomb sees only arrows that
                    // are still available afterwards.
                    for (int i = 0; i < checkMatchActiveGameFieldObjects.Count; i++)
                    {
                        if(checkMatchActiveGameFieldObjects != null && checkMatchActiveGameFieldObjects[i] is GameFieldArrow && checkMatchActiveGameFieldObjects[i].IsAvailable()) 
                        {
                            GameFieldObjectManager.Instance.MatchNearestGameFieldObjects((GameFieldArrow)checkMatchActiveGameFieldObjects[i]);
                        }
                    }

                    List<Point> boosterBombBlowUpAnimationList = new List<Point>();
                    for (int i = 0; i < checkMatchActiveGameFieldObjects.Count; i++)
                    {
                        if (checkMatchActiveGameFieldObjects[i] != null && checkMatchActiveGameFieldObjects[i] is GameFieldBoosterBomb && checkMatchActiveGameFieldObjects[i].IsAvailable())
                        {
                            GameFieldObjectManager.Instance.BlowUpNearestGameFieldObjects((GameFieldBoosterBomb)checkMatchActiveGameFieldObjects[i], boosterBombBlowUpAnimationList);
                            // The bomb leaves the list at once, and i is lowered so the element
                            // moved into slot i is not skipped.
                            checkMatchActiveGameFieldObjects.RemoveAt(i);
                            i--;
                        }
                    }

                    // Explosion effects are spawned after all bombs have run, one per cell each
                    // bomb covered, placed one unit toward -z.
                    foreach(Point point in boosterBombBlowUpAnimationList)
                    {
                        BoosterBombBlowUpAnimation boosterBombBlowUpAnimation = CreateBoosterBombBlowUpAnimation(boosterBombBlowUpAnimationPrefab, GameFieldGrid.Instance.CellPositionToWorldPosition(point) + new Vector3(0f, 0f, -1f));
                        boosterBombBlowUpAnimation.PlayAnimation(GameFieldGrid.Instance.GetCellSize());
                    }

                    // Everything checked this round is dropped; objects moved by the results come
                    // back through StartActivityOfGameFieldObject.
                    checkMatchActiveGameFieldObjects.Clear();
                }
            }
        }
        else
        {
            if ((activeGameFieldObjects.Count > 0) || (checkMatchActiveGameFieldObjects.Count > 0))
            {
                LockedPlayerActions();
                lockedPlayerActions = true;
            }
        }
    }

    void LockedPlayerActions()
    {
        GameFieldObjectPanel.Instance.LockGameFieldObjectPanel();
    }

    void UnLockedPlayerActions()
    {
        GameFieldObjectPanel.Instance.UnlockGameFieldObjectPanel();
    }

    /// <summary>
    /// Looks for any 2x2 block of empty cells. The search stops at the first one it finds; if none
    /// exists, the level-end sound plays and the death window opens.
    /// </summary>
    void CheckExistenceOfSteps()
    {
        bool CanStep = false;

        // The bounds stop one short of the edge so j + 1 and i + 1 stay in range. A 3x3 grid gives
        // j and i in 0..1, which checks four windows.
        for (int j = 0; j < GameFieldGrid.Instance.CellsInGameField.x - 1 && !CanStep; j++)
        {
            for (int i = 0; i < GameFieldGrid.Instance.CellsInGameField.y - 1 && !CanStep; i++)
            {
                if(GameFieldGrid.Instance.GetGameFieldGridCell(new Point(j, i), false).GameFieldObjectsOnCell.Count == 0 &&
                    GameFieldGrid.Instance.GetGameFieldGridCell(new Point(j + 1, i), false).GameFieldObjectsOnCell.Count == 0 &&
                        GameFieldGrid.Instance.GetGameFieldGridCell(new Point(j, i + 1), false).GameFieldObjectsOnCell.Count == 0 &&
                            GameFieldGrid.Instance.GetGameFieldGridCell(new Point(j + 1, i + 1), false).GameFieldObjectsOnCell.Count == 0)
                {
                    CanStep = true;
                }
            }
        }

        if (CanStep == false)
        {
            AudioController.PlaySound(eSoundClip.LevelEnd);

            GameFieldUIManager.Instance.OpenDeathWindow();
        }
    }

    /// <summary>
    /// Builds one connected group per color the primary arrow could match, then scores and removes
    /// each group of three or more.
    /// </summary>
    public void MatchNearestGameFieldObjects(GameFieldArrow primaryGameFieldObject)
    {
        List<List<GameFieldArrow>> nearestGameFieldObjectsList_General = new List<List<GameFieldArrow>>();

        if (primaryGameFieldObject.arrowColor != ArrowColor.Rainbow)
        {
            nearestGameFieldObjectsList_General.Add(FindAllNearestAvailableGameFieldObjects(primaryGameFieldObject, primaryGameFieldObject.arrowColor));
        }
        else
        {
            // A rainbow arrow tries each ArrowColor index from 0 up to the member count minus one,
            // so it can complete several groups at once.
            for(int i = 0; i < Enum.GetValues(typeof(ArrowColor)).Length; i++)
            {
                nearestGameFieldObjectsList_General.Add(FindAllNearestAvailableGameFieldObjects(primaryGameFieldObject, (ArrowColor)i));
            }
        }

        foreach (List<GameFieldArrow> nearestGameFieldObjectList in nearestGameFieldObjectsList_General)
        {
            if (nearestGameFieldObjectList.Count >= 3) // required number of objects for game field match
            {
                AudioController.PlaySound(eSoundClip.Match);

                // The score comes from group size alone; the combo multiplier is applied
                // separately.
                int scoreAccruals = CalculateMatchScore(nearestGameFieldObjectList);

                Vector3 centerPosition = Vector3.zero;

                foreach (GameFieldArrow nearestGameFieldObject in nearestGameFieldObjectList)
                {
                    centerPosition += nearestGameFieldObject.gameObject.transform.position.ToXYVector3();
                }

                // The score popup sits at the average XY position of the group. Arrows at (0,0),
                // (1,0) and (2,0) put it at (1,0).
                centerPosition = centerPosition / nearestGameFieldObjectList.Count;

                ScoreAccrualsAnimation scoreAccrualsAnimation = CreateScoreAccrualsAnimation(scoreAccrualsAnimationPrefab, centerPosition);
                // The popup receives the base score and the multiplier separately; the profile is
                // given their product.
                scoreAccrualsAnimation.SetScoreAccruals(scoreAccruals, matchesOnThisStep);
                scoreAccrualsAnimation.PlayAnimation();
                PlayerProfile.EditPlayerScore(scoreAccruals * matchesOnThisStep);

                GameFieldManager.Instance.SendPlayerImprovedHighestScore();
                GameFieldScorePanel.Instance.UpdateCurrentPlayerScore();

                // A later group in the same step, even from the same rainbow arrow, scores at the
                // higher multiplier.
                matchesOnThisStep += 1;

                foreach (GameFieldArrow nearestGameFieldObject in nearestGameFieldObjectList)
                {
                    nearestGameFieldObject.MatchGameFieldObject();
                }
            }
        }
    }

    /// <summary>
    /// Blows up every available arrow in the 3x3 area around the bomb, clipped to the grid. It adds
    /// each in-range cell to the shared animation list, scores one point per arrow times the
    /// multiplier, and then destroys the bomb itself.
    /// </summary>
    public void BlowUpNearestGameFieldObjects(GameFieldBoosterBomb primaryGameFieldObject, List<Point> boosterBombBlowUpAnimationList)
    {
        List<GameFieldObjectMovingInDirectionBase> nearestGameFieldObjectList = new List<GameFieldObjectMovingInDirectionBase>();

        int widthOfBlowUp = 1;

        // With widthOfBlowUp 1, a bomb at (0,0) covers x and y from -1 to 1; only the 4 cells
        // inside the grid pass the range check.
        for (int j = primaryGameFieldObject.GetPosition().x - widthOfBlowUp; j <= primaryGameFieldObject.GetPosition().x + widthOfBlowUp; j++)
        {
            for (int i = primaryGameFieldObject.GetPosition().y - widthOfBlowUp; i <= primaryGameFieldObject.GetPosition().y + widthOfBlowUp; i++)
            {
                if (GameFieldGrid.Instance.PointIsInGridRange(new Point(j, i)))
                {
                    boosterBombBlowUpAnimationList.Add(new Point(j, i));

                    foreach (GameFieldObjectBase gameFieldObject in GameFieldGrid.Instance.GetGameFieldGridCell(new Point(j, i), false).GameFieldObjectsOnCell)
                    {
                        if(gameFieldObject.IsAvailable() && gameFieldObject is GameFieldArrow)
                        {
                            nearestGameFieldObjectList.Add((GameFieldObjectMovingInDirectionBase)gameFieldObject);
                        }
                    }
                }
            }
        }

        AudioController.PlaySound(eSoundClip.Bomb);

        int scoreAccruals = CalculateBlowUpScore(nearestGameFieldObjectList);

        // No popup is shown when no arrows were hit, but the score update below still runs with
        // zero.
        if (scoreAccruals > 0)
        {
            Vector3 centerPosition = primaryGameFieldObject.gameObject.transform.position.ToXYVector3();

            ScoreAccrualsAnimation scoreAccrualsAnimation = CreateScoreAccrualsAnimation(scoreAccrualsAnimationPrefab, centerPosition);
            scoreAccrualsAnimation.SetScoreAccruals(scoreAccruals, matchesOnThisStep);
            scoreAccrualsAnimation.PlayAnimation();
        }
        
        // Unlike a match, a blow-up does not raise matchesOnThisStep.
        PlayerProfile.EditPlayerScore(scoreAccruals * matchesOnThisStep);
        GameFieldScorePanel.Instance.UpdateCurrentPlayerScore();

        // The bomb is added after scoring, so it is destroyed along with the arrows but not
        // counted in the score.
        nearestGameFieldObjectList.Add(primaryGameFieldObject);

        foreach (GameFieldObjectMovingInDirectionBase gameFieldObject in nearestGameFieldObjectList)
        {
            gameFieldObject.BlowUpGameFieldObject();
        }
    }

    /// <summary>
    /// Three arrows give 5, and each extra arrow doubles it: 4 give 10 and 5 give 20.
    /// </summary>
    int CalculateMatchScore(List<GameFieldArrow> matchList)
    {
        int scoreAccruals = 5;

        for (int i = 3; i < matchList.Count; i++)
        {
            scoreAccruals *= 2;
        }

        return scoreAccruals;
    }

    int CalculateBlowUpScore(List<GameFieldObjectMovingInDirectionBase> blowUpList)
    {
        return blowUpList.Count;
    }

    /// <summary>
    /// Breadth-first flood fill from the start arrow. It takes in neighbouring arrows that are
    /// available, not moving, and either of the given color or rainbow. The start arrow is always
    /// in the result, whatever its own state.
    /// </summary>
    List<GameFieldArrow> FindAllNearestAvailableGameFieldObjects(GameFieldArrow startGameFieldObject, ArrowColor startGameFieldObjectColor)
    {
        List<GameFieldArrow> matchList = new List<GameFieldArrow>();
        List<GameFieldArrow> listOfChecked = new List<GameFieldArrow>();
        List<GameFieldArrow> checkedForCheck = new List<GameFieldArrow>();

        matchList.Add(startGameFieldObject);
        listOfChecked.Add(startGameFieldObject);
        checkedForCheck.Add(startGameFieldObject);

        // listOfChecked works as a FIFO queue, taking from the front and adding at the back.
        while (listOfChecked.Count > 0)
        {
            GameFieldArrow tmpGameFieldObject = listOfChecked[0];
            listOfChecked.RemoveAt(0);

            List<Point> neighbours = GameFieldGrid.Instance.GetNeighbours(tmpGameFieldObject.GetPosition());
            List<GameFieldArrow> nearestGameFieldObject = new List<GameFieldArrow>();

            foreach (Point neighbour in neighbours)
            {
                GameFieldGrid.Instance.GetGameFieldGridCell(neighbour, false).GameFieldObjectsOnCell.FindAll(item => item is GameFieldArrow
                                                  && (item as GameFieldArrow).IsAvailable()
                                                  && (item as GameFieldArrow).isMoving == false
                                                  && ((item as GameFieldArrow).arrowColor == startGameFieldObjectColor || (item as GameFieldArrow).arrowColor == ArrowColor.Rainbow))
                                                  .ForEach(item => nearestGameFieldObject.Add((GameFieldArrow)item));
            }

            foreach (GameFieldArrow gameFieldObject in nearestGameFieldObject)
            {
                // checkedForCheck records every arrow ever queued, so each arrow is visited and
                // added only once even when several neighbours reach it.
                if (checkedForCheck.IndexOf(gameFieldObject) == -1)
                {
                    listOfChecked.Add(gameFieldObject);
                    checkedForCheck.Add(gameFieldObject);
                    matchList.Add(gameFieldObject);
                }
            }
        }

        return matchList;
    }

    /// <summary>
    /// The object is parented to the game field canvas first, and then its world position is set.
    /// </summary>
    ScoreAccrualsAnimation CreateScoreAccrualsAnimation(GameObject prefab, Vector3 position)
    {
        GameObject scoreAccrualsAnimation = Instantiate(prefab);
        scoreAccrualsAnimation.transform.SetParent(GameFieldUIManager.Instance.CanvasGameFieldTransform);
        scoreAccrualsAnimation.transform.position = position;
        ScoreAccrualsAnimation scoreAccrualsAnimationScript = scoreAccrualsAnimation.GetComponent<ScoreAccrualsAnimation>();

        return scoreAccrualsAnimationScript;
    }

    BoosterBombBlowUpAnimation CreateBoosterBombBlowUpAnimation(GameObject prefab, Vector3 position)
    {
        GameObject boosterBombBlowUpAnimation = Instantiate(prefab);
        boosterBombBlowUpAnimation.transform.SetParent(GameFieldUIManager.Instance.CanvasGameFieldTransform);
        boosterBombBlowUpAnimation.transform.position = position;
        BoosterBombBlowUpAnimation boosterBombBlowUpAnimationScript = boosterBombBlowUpAnimation.GetComponent<BoosterBombBlowUpAnimation>();

        return boosterBombBlowUpAnimationScript;
    }

    GameFieldArrow CreateGameFieldArrow(GameObject prefab, GameFieldObjectDirectionOfMoving directionOfTravel, ArrowColor arrowColor)
    {
        // Field objects are not given a parent here; their grid placement comes from the caller,
        // for example through InitData.
        GameObject gameFieldArrow = UnityEngine.Object.Instantiate<GameObject>(prefab);
        GameFieldArrow gameFieldObject = gameFieldArrow.GetComponent<GameFieldArrow>();
        gameFieldObject.InitGraphics(directionOfTravel, arrowColor, PlayerProfile.GameSkinType);
        gameFieldObject.SetCellSize(GameFieldGrid.Instance.GetCellSize());
        return gameFieldObject;
    }

    GameFieldBoosterBomb CreateGameFieldBoosterBomb(GameObject prefab, GameFieldObjectDirectionOfMoving directionOfTravel)
    {
        GameObject gameFieldBoosterBomb = UnityEngine.Object.Instantiate<GameObject>(prefab);
        GameFieldBoosterBomb gameFieldObject = gameFieldBoosterBomb.GetComponent<GameFieldBoosterBomb>();
        gameFieldObject.InitGraphics(directionOfTravel, PlayerProfile.GameSkinType);
        gameFieldObject.SetCellSize(GameFieldGrid.Instance.GetCellSize());
        return gameFieldObject;
    }

    public GameFieldArrow CreateGameFieldArrow(GameFieldObjectDirectionOfMoving directionOfTravel, ArrowColor arrowColor)
    {
        return CreateGameFieldArrow(gameFieldArrowPrefab, directionOfTravel, arrowColor);
    }

    public GameFieldBoosterBomb CreateGameFieldBoosterBomb(GameFieldObjectDirectionOfMoving directionOfTravel)
    {
        return CreateGameFieldBoosterBomb(gameFieldBoosterBombPrefab, directionOfTravel);
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound. Every direction index can be picked, but
    /// the color starts at index 1, so the enum value 0 is never produced here.
    /// </summary>
    public GameFieldArrow CreateRandomGameFieldArrow()
    {
        return CreateGameFieldArrow(gameFieldArrowPrefab, 
            (GameFieldObjectDirectionOfMoving)UnityEngine.Random.Range(0, Enum.GetValues(typeof(GameFieldObjectDirectionOfMoving)).Length),
                (ArrowColor)UnityEngine.Random.Range(1, Enum.GetValues(typeof(ArrowColor)).Length));
    }

    public GameFieldArrow CreateRandomGameFieldArrowRainbow()
    {
        return CreateGameFieldArrow(gameFieldArrowPrefab,
            (GameFieldObjectDirectionOfMoving)UnityEngine.Random.Range(0, Enum.GetValues(typeof(GameFieldObjectDirectionOfMoving)).Length),
                ArrowColor.Rainbow);
    }

    public GameFieldBoosterBomb CreateRandomGameFieldBoosterBomb()
    {
        return CreateGameFieldBoosterBomb(gameFieldBoosterBombPrefab,
            (GameFieldObjectDirectionOfMoving)UnityEngine.Random.Range(0, Enum.GetValues(typeof(GameFieldObjectDirectionOfMoving)).Length));
    }

    /// <summary>
    /// The generator decides direction, color and cell for each object; each one becomes an arrow
    /// placed at its position.
    /// </summary>
    public void GenerateGameFieldObjects(int count)
    {
        List<GeneratorOfGameFieldObjects.GameFieldObjectData> gameFieldObjectDataList = generatorOfGameFieldObjects.GenerateGameFieldObjects(count);

        foreach (GeneratorOfGameFieldObjects.GameFieldObjectData gameFieldObjectData in gameFieldObjectDataList)
        {
            GameFieldArrow gameFieldArrow = CreateGameFieldArrow(gameFieldObjectData.directionOfTravel, gameFieldObjectData.arrowColor);
            gameFieldArrow.InitData(gameFieldObjectData.position);
        }
    }
}
