/*
 * Checks scoring, bomb edges, refused drops, best-score saving, statistics event buckets, canvas
 * scaling and grid bounds. It mixes full scene play with direct calls to PlayerProfile,
 * StatisticsEventsController and GameFieldGrid. The event tests compare the whole recorded log, so
 * they need the called method to log exactly one line into the log the setup cleared.
 */
using System.Linq;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.UI;
using static ArrowColor;
using static GameFieldObjectDirectionOfMoving;

/// <summary>
/// The rules, branches and error paths that play rests on.
/// </summary>
public class RuleTests : GameTest
{
    [Test]
    public void MatchesJoinRainbowsDoublePerExtraArrowAndMultiplyInOneStep()
    {
        StartEmptyField();

        // Color2, Rainbow, Color2 make one group of three and three Color3 make another. Both
        // clear in one step: the second accrual reads +5x2, giving 5 + 10 = 15.
        Arrow(0, 0, Down, Color2);
        Arrow(1, 0, Down, Rainbow);
        Arrow(2, 0, Down, Color2);
        Arrow(5, 0, Down, Color3);
        Arrow(6, 0, Down, Color3);
        Arrow(7, 0, Down, Color3);
        Engine.Wait(0.2f);

        Assert.That(Object.FindObjectsOfType<Text>().Where(t => t.name == "ScoreAccrualsText").Select(t => t.text), Is.EquivalentTo(new[] { "+5", "+5x2" }));
        Engine.Wait(1.5f);
        Assert.That(Find<Text>("ScoreValue").text, Is.EqualTo("15"));

        // Four Color4 arrows take the score from 15 to 25, so the one extra arrow doubles 5 to 10.
        for (int x = 0; x < 4; x++)
        {
            Arrow(x, 0, Down, Color4);
        }
        Engine.Wait(1.5f);

        Assert.That(PiecesOnField(), Is.Empty);
        Assert.That(Find<Text>("ScoreValue").text, Is.EqualTo("25"));
    }

    [Test]
    public void BombAtTheCornerClearsOnlyTheCellsOnTheField()
    {
        StartEmptyField();

        // A corner bomb reaches only (0,0), (1,0), (0,1) and (1,1), so four blasts instead of
        // nine. Its three arrows score 3.
        Bomb(0, 0, Down);
        Arrow(1, 0, Down, Color1);
        Arrow(0, 1, Down, Color2);
        Arrow(1, 1, Down, Color3);
        GameFieldArrow outside = Arrow(2, 0, Down, Color2);
        Engine.Wait(0.1f);

        Assert.That(Object.FindObjectsOfType<BoosterBombBlowUpAnimation>(), Has.Length.EqualTo(4));
        Engine.Wait(1.5f);
        Assert.That(PiecesOnField(), Is.EquivalentTo(new[] { outside }));
        Assert.That(Find<Text>("ScoreValue").text, Is.EqualTo("3"));
    }

    [Test]
    public void BlockDroppedOnAnOccupiedCellReturnsWithASoundAndBesideTheFieldSilently()
    {
        StartEmptyField();
        Arrow(4, 0, Down, Color1);
        Engine.Wait(1f);

        // The block's bottom left piece would land on the occupied cell (4,0), so it is refused
        // with CanNotInstal and returns to local x -4.
        DropFirstBlock(4, 0);

        Assert.That(log, Does.Contain("Sound: Sounds/CanNotInstal").And.Not.Contain("Sound: Sounds/InstalBlock"));
        GameFieldObjectsSquareBlock block = Object.FindObjectsOfType<GameFieldObjectsSquareBlock>().OrderBy(b => b.transform.localPosition.x).First();
        Assert.That(block.transform.localPosition.x, Is.EqualTo(-4f));
        log.Clear();

        // Row 11 is past the last row, so the block returns with no sound and the field keeps only
        // the arrow.
        DropFirstBlock(2, 11);

        Assert.That(log.Where(line => line.StartsWith("Sound")), Is.Empty);
        Assert.That(block.transform.localPosition.x, Is.EqualTo(-4f));
        Assert.That(PiecesOnField().Count(), Is.EqualTo(1));
    }

    [Test]
    public void BestScoreIsSavedOnlyWhenBeaten()
    {
        PlayerPrefs.SetInt("Best_Player_Score", 10);
        PlayerProfile.Init();

        // Scores add up: 10 then 1 gives 11, which beats the stored 10 and is written back.
        PlayerProfile.EditPlayerScore(10);
        Assert.That(PlayerProfile.GetBestPlayerScoreFromPlayerPrefs(), Is.EqualTo(10));

        PlayerProfile.EditPlayerScore(1);
        Assert.That(PlayerProfile.GetBestPlayerScoreFromPlayerPrefs(), Is.EqualTo(11));
    }

    /// <summary>
    /// Bucket edges sit at 10/11, 100/101 and 1000/1001, with scores over 2000 in one open bucket.
    /// </summary>
    [TestCase(0, "user_hightscore_1-10")]
    [TestCase(10, "user_hightscore_1-10")]
    [TestCase(11, "user_hightscore_11-20")]
    [TestCase(100, "user_hightscore_91-100")]
    [TestCase(101, "user_hightscore_101-200")]
    [TestCase(1000, "user_hightscore_901-1000")]
    [TestCase(1001, "user_hightscore_1001-2000")]
    [TestCase(2001, "user_hightscore_2001+")]
    public void HighScoreEventsFallInTheirBuckets(int score, string eventName)
    {
        StatisticsEventsController.SendPlayerImprovedHighestScore(score);

        Assert.That(log, Is.EqualTo(new[] { "App event: " + eventName }));
    }

    /// <summary>
    /// Steps past 1000 fall into the open 1001+ bucket.
    /// </summary>
    [TestCase(100, "user_gamestep_91-100")]
    [TestCase(1000, "user_gamestep_901-1000")]
    [TestCase(1001, "user_gamestep_1001+")]
    public void StepEventsFallInTheirBuckets(int step, string eventName)
    {
        StatisticsEventsController.SendLevelStep(step);

        Assert.That(log, Is.EqualTo(new[] { "App event: " + eventName }));
    }

    /// <summary>
    /// A 1080 by 1920 screen matches width (0) and a 1536 by 2048 one matches height (1). The
    /// reference height stays the same for both.
    /// </summary>
    [TestCase(1080, 1920, 0f)]
    [TestCase(1536, 2048, 1f)]
    public void CanvasMatchesWidthOnAPhoneAndHeightOnATablet(int width, int height, float match)
    {
        Screen.SetResolution(width, height, true);

        Load(eSceneName.MainMenu);

        Assert.That(Find<CanvasScaler>("Canvas").matchWidthOrHeight, Is.EqualTo(match));
        Assert.That(Find<CanvasScaler>("Canvas").referenceResolution.y, Is.EqualTo(2732f));
    }

    [Test]
    public void GridStopsAtItsEdgesAndRefusesCellsOffTheField()
    {
        StartEmptyField();
        GameFieldGrid grid = GameFieldGrid.Instance;

        // At an edge GetNearPoint returns the same point, and a corner has only two neighbours.
        Assert.That(grid.GetNearPoint(new Point(9, 9), Up), Is.EqualTo(new Point(9, 9)));
        Assert.That(grid.GetNearPoint(new Point(0, 0), Left), Is.EqualTo(new Point(0, 0)));
        Assert.That(grid.GetNeighbours(new Point(0, 0)), Is.EquivalentTo(new[] { new Point(0, 1), new Point(1, 0) }));
        Assert.That(grid.WorldPositionToCellPosition(grid.CellPositionToWorldPosition(new Point(3, 7))), Is.EqualTo(new Point(3, 7)));
        Assert.That(grid.PositionIsInGameFieldGrid(new Vector3(5f, 0f)), Is.False);

        // An index past the field returns null and logs a message tagged with the grid method's
        // name.
        Assert.That(grid.GetGameFieldGridCell(new Point(10, 0), true), Is.Null);
        Assert.That(log.Last(), Does.StartWith("[GameFieldGrid:GetGameFieldGridCell]"));
    }
}
