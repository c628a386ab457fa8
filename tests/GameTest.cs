using System.Collections.Generic;
using System.IO;
using System.Linq;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the example's scenes through the engine stand-in as a player would, with PlayerPrefs in a
/// temporary file and the log recorded.
/// </summary>
public abstract class GameTest
{
    static readonly string prefsFile = Path.GetTempFileName();
    static bool registered;
    protected readonly List<string> log = new List<string>();

    [SetUp]
    public void StartPlayer()
    {
        if (!registered)
        {
            Scenes.Register();
            registered = true;
        }
        PlayerPrefs.FilePath = prefsFile;
        PlayerPrefs.DeleteAll();
        PlayerProfile.Init();
        Screen.SetResolution(1080, 1920, true);
        UnityEngine.Random.InitState(2);
        log.Clear();
        Application.logMessageReceived += Record;
    }

    [TearDown]
    public void StopPlayer()
    {
        Application.logMessageReceived -= Record;
    }

    void Record(string condition, string stackTrace, LogType type)
    {
        log.Add(condition);
    }

    protected static void Load(eSceneName scene)
    {
        SceneManager.LoadScene(scene.ToString());
        Engine.RunFrame();
        Engine.RunFrame();
    }

    protected static T Find<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>().First(component => component.name == name);
    }

    protected static void Press(string button)
    {
        Find<Button>(button).OnPointerClick(new PointerEventData());
        Engine.RunFrame();
    }

    protected static bool IsActive(string name)
    {
        return Object.FindObjectsOfType<Transform>().Any(transform => transform.name == name);
    }

    /// <summary>
    /// Presses at one world point and releases at another, a frame after each step.
    /// </summary>
    protected static void Drag(Vector3 from, Vector3 to)
    {
        PointerInput.Down(GameFieldCameraController.GameCamera.WorldToScreenPoint(from));
        Engine.RunFrame();
        PointerInput.Move(GameFieldCameraController.GameCamera.WorldToScreenPoint(to));
        Engine.RunFrame();
        PointerInput.Up();
        Engine.RunFrame();
    }

    /// <summary>
    /// Drags the first block so that its bottom left piece lands on the cell.
    /// </summary>
    protected static void DropFirstBlock(int x, int y)
    {
        Drag(new Vector3(-4f, -7f), new Vector3(x - 4f, y - 7f));
    }

    protected static void ClickReload()
    {
        Drag(new Vector3(4.5f, -5.5f), new Vector3(4.5f, -5.5f));
    }

    protected static List<GameFieldObjectBase> Cell(int x, int y)
    {
        return GameFieldGrid.Instance.GetGameFieldGridCell(new Point(x, y), true).GameFieldObjectsOnCell;
    }

    protected static IEnumerable<GameFieldObjectBase> PiecesOnField()
    {
        return Object.FindObjectsOfType<GameFieldObjectBase>().Where(piece => piece.transform.parent == GameFieldGrid.Instance.gameFieldGridObjectsContainer);
    }

    /// <summary>
    /// A new game whose generated arrows are blown up once they settle, for a board of the test's own.
    /// </summary>
    protected static void StartEmptyField()
    {
        Load(eSceneName.GameField);
        Engine.Wait(2f);
        PiecesOnField().ToList().ForEach(piece => piece.BlowUpGameFieldObject());
        Engine.Wait(1f);
        Assert.That(PiecesOnField(), Is.Empty);
    }

    protected static GameFieldArrow Arrow(int x, int y, GameFieldObjectDirectionOfMoving direction, ArrowColor color)
    {
        GameFieldArrow arrow = GameFieldObjectManager.Instance.CreateGameFieldArrow(direction, color);
        arrow.InitData(new Point(x, y));
        return arrow;
    }

    protected static GameFieldBoosterBomb Bomb(int x, int y, GameFieldObjectDirectionOfMoving direction)
    {
        GameFieldBoosterBomb bomb = GameFieldObjectManager.Instance.CreateGameFieldBoosterBomb(direction);
        bomb.InitData(new Point(x, y));
        return bomb;
    }
}
