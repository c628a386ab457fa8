/*
 * Plays the game through its MainMenu and GameField scenes using the base class helpers. Each test
 * loads a scene or builds a board, simulates presses and drags, and advances simulated time with
 * Engine.Wait. It then checks active scene objects, UI text, PlayerPrefs and the recorded log. The
 * setup empties PlayerPrefs and the log before every test, so each test starts from default
 * profile values. Tests that need an exact board call StartEmptyField and place arrows and bombs
 * by cell, with x and y from 0 to 9.
 */
using System.Linq;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static ArrowColor;
using static GameFieldObjectDirectionOfMoving;

/// <summary>
/// One test for each thing the game does, played through its scenes.
/// </summary>
public class GameplayTests : GameTest
{
    [Test]
    public void MainMenuStartsWithStoredBestScoreAndSkin()
    {
        // The setup has just emptied PlayerPrefs, so these values are written first and
        // PlayerProfile.Init runs again to read them instead of the defaults.
        PlayerPrefs.SetInt("Best_Player_Score", 42);
        PlayerPrefs.SetInt("Game_Skin_Type", (int)eGameSkinType.WhiteSkin);
        PlayerProfile.Init();

        Load(eSceneName.MainMenu);

        Assert.That(Find<Text>("BestScoreValue").text, Is.EqualTo("42"));
        Assert.That(Find<Image>("Background").sprite.name, Is.EqualTo("Textures/UI/Background_WhiteSkin"));
    }

    [Test]
    public void PlayButtonLoadsTheField()
    {
        Load(eSceneName.MainMenu);

        // Press clicks the named button and runs one frame, so the scene change and the button
        // sound are already visible to the assertions below.
        Press("Play");

        Assert.That(SceneManager.GetActiveScene().name, Is.EqualTo("GameField"));
        Assert.That(log, Does.Contain("Sound: Sounds/ButtonPush"));
    }

    [Test]
    public void NewGameHasFortyArrowsWithNoGroupAndFiveBlocks()
    {
        // Written before the scene loads, with no Init call, yet the BestValue label below is
        // expected to show it.
        PlayerPrefs.SetInt("Best_Player_Score", 15);

        Load(eSceneName.GameField);
        // Two seconds lets the generated arrows settle before they are counted.
        Engine.Wait(2f);

        // 100 cells make the 10 by 10 field that the edge checks in RuleTests also assume.
        Assert.That(Object.FindObjectsOfType<GameFieldGridCell>(), Has.Length.EqualTo(100));
        Assert.That(PiecesOnField().Count(), Is.EqualTo(40));
        // No Match sound means the generated start board held no group that cleared at once.
        Assert.That(log, Does.Not.Contain("Sound: Sounds/Match"));
        Assert.That(log, Does.Contain("Sound: Sounds/LevelStart").And.Contain("App event: user_gameplays"));
        Assert.That(Find<Text>("ScoreValue").text, Is.EqualTo("0"));
        Assert.That(Find<Text>("BestValue").text, Is.EqualTo("15"));
        Assert.That(Object.FindObjectsOfType<GameFieldObjectsSquareBlock>(), Has.Length.EqualTo(5));
        Assert.That(Find<Text>("ReloadUses").text, Is.EqualTo("3"));
    }

    [Test]
    public void DraggedBlockPreviewsAndIsPlacedOnEmptyCells()
    {
        StartEmptyField();
        // The leftmost block slot, at local x -4, is where the drag below starts; DropFirstBlock
        // starts from the same point.
        GameFieldObjectsSquareBlock block = Object.FindObjectsOfType<GameFieldObjectsSquareBlock>().First(b => b.transform.localPosition.x < -3f);

        // Down and Move come before one frame with no Up, so the frame shows the held-block
        // preview rather than a drop.
        PointerInput.Down(GameFieldCameraController.GameCamera.WorldToScreenPoint(new Vector3(-4f, -7f)));
        PointerInput.Move(GameFieldCameraController.GameCamera.WorldToScreenPoint(new Vector3(0f, -3f)));
        Engine.RunFrame();

        // While held, the block snaps to the cell under the pointer: one FinalPositions marker,
        // block x at 0 and one DropZone at the world origin, with at least four cells showing a
        // Trail sprite.
        Assert.That(Object.FindObjectsOfType<Transform>().Count(t => t.name == "FinalPositions"), Is.EqualTo(1));
        Assert.That(block.transform.position.x, Is.EqualTo(0f));
        Assert.That(Object.FindObjectsOfType<SpriteRenderer>().Count(s => s.name == "DropZone" && s.transform.position.x == 0f && s.transform.position.y == 0f), Is.EqualTo(1));
        Assert.That(Object.FindObjectsOfType<GameFieldGridCell>().Count(c => c.GetComponent<SpriteRenderer>().sprite.name.Contains("Trail")), Is.GreaterThanOrEqualTo(4));

        PointerInput.Up();
        // After release the held block is destroyed, which Unity's overloaded == null reports as
        // true. A new fifth block is dealt, its four pieces stand on the field and every trail is
        // gone.
        Engine.Wait(1.5f);

        Assert.That(log, Does.Contain("Sound: Sounds/InstalBlock").And.Contain("App event: user_gamestep_1-10"));
        Assert.That(block == null, Is.True);
        Assert.That(Object.FindObjectsOfType<GameFieldObjectsSquareBlock>(), Has.Length.EqualTo(5));
        Assert.That(PiecesOnField().Count(), Is.EqualTo(4));
        Assert.That(Object.FindObjectsOfType<GameFieldGridCell>().Count(c => c.GetComponent<SpriteRenderer>().sprite.name.Contains("Trail")), Is.Zero);
    }

    [Test]
    public void PlacedArrowsSlideUntilBlockedWhileThePanelIsLocked()
    {
        StartEmptyField();

        // Arrows on an empty field slide in their direction until a wall or another piece stops
        // them.
        GameFieldArrow right = Arrow(0, 0, Right, Color1);
        Arrow(3, 9, Left, Color2);
        GameFieldArrow up = Arrow(0, 2, Up, Color3);
        // At 0.1 seconds the arrows are still sliding, and every block's BoxCollider is expected
        // to be disabled then.
        Engine.Wait(0.1f);

        Assert.That(Object.FindObjectsOfType<BoxCollider>().Where(c => c.GetComponent<GameFieldObjectsSquareBlock>() != null).All(c => !c.enabled), Is.True);

        Engine.Wait(1.5f);

        // Right from (0,0) reaches the wall at (9,0). Left from (3,9) ends at (0,9), so Up from
        // (0,2) stops one cell below it at (0,8).
        Assert.That(Cell(9, 0), Is.EquivalentTo(new[] { right }));
        Assert.That(Cell(0, 8), Is.EquivalentTo(new[] { up }));
        // The world position is checked as well as the cell list, with a small tolerance for float
        // error.
        Assert.That(up.transform.position.y, Is.EqualTo(GameFieldGrid.Instance.CellPositionToWorldPosition(new Point(0, 8)).y).Within(0.001f));
        Assert.That(Object.FindObjectsOfType<BoxCollider>().All(c => c.enabled), Is.True);
    }

    [Test]
    public void GroupOfThreeScoresFiveAndSavesTheBestScore()
    {
        StartEmptyField();

        // Down arrows in row 0 cannot move, so these three form a still group of one colour.
        Arrow(0, 0, Down, Color1);
        Arrow(1, 0, Down, Color1);
        Arrow(2, 0, Down, Color1);
        Engine.Wait(0.2f);

        // The +5 accrual shows after 0.2 seconds, before the group has been removed.
        Assert.That(Find<Text>("ScoreAccrualsText").text, Is.EqualTo("+5"));

        Engine.Wait(1.5f);

        Assert.That(PiecesOnField(), Is.Empty);
        Assert.That(Find<Text>("ScoreValue").text, Is.EqualTo("5"));
        Assert.That(Find<Text>("BestValue").text, Is.EqualTo("5"));
        // The best score was cleared by the setup, so 5 beats it and is saved.
        Assert.That(PlayerPrefs.GetInt("Best_Player_Score"), Is.EqualTo(5));
        Assert.That(log, Does.Contain("Sound: Sounds/Match").And.Contain("App event: user_hightscore_1-10"));
    }

    [Test]
    public void BombClearsItsSquareWithABlastOnEachCell()
    {
        StartEmptyField();
        // The colours fill a 3 by 3 square at x 3 to 5 and y 0 to 2, row by row from i. Index 4 is
        // the centre (4,1), left for the bomb. No line of three shares a colour, so only the bomb
        // clears them.
        ArrowColor[] colors = { Color1, Color2, Color1, Color3, Color3, Color3, Color1, Color2, Color1 };
        for (int i = 0; i < 9; i++)
        {
            if (i != 4)
            {
                Arrow(3 + i % 3, i / 3, Down, colors[i]);
            }
        }
        Bomb(4, 1, Down);
        // Cell (7,0) lies two columns past the square, so this arrow must survive the blast.
        GameFieldArrow outside = Arrow(7, 0, Down, Color1);
        Engine.Wait(0.1f);

        // Nine blasts, one for each cell of the square, the bomb's own cell included.
        Assert.That(Object.FindObjectsOfType<BoosterBombBlowUpAnimation>(), Has.Length.EqualTo(9));
        Assert.That(log, Does.Contain("Sound: Sounds/Bomb"));

        Engine.Wait(1.5f);

        Assert.That(PiecesOnField(), Is.EquivalentTo(new[] { outside }));
        // Eight arrows cleared give 8 points, as three arrows give 3 in the corner bomb test.
        Assert.That(Find<Text>("ScoreValue").text, Is.EqualTo("8"));
        Assert.That(Object.FindObjectsOfType<BoosterBombBlowUpAnimation>(), Is.Empty);
    }

    [Test]
    public void ReloadSwapsTheBlocksThreeTimesThenIsDimmedAndIgnored()
    {
        Load(eSceneName.GameField);
        Engine.Wait(2f);

        // uses counts 2, 1, 0, matching the counter shown after each reload.
        for (int uses = 2; uses >= 0; uses--)
        {
            GameFieldObjectsSquareBlock[] before = Object.FindObjectsOfType<GameFieldObjectsSquareBlock>();
            // ClickReload drags from and to the same world point, which acts as a tap on the
            // reload button.
            ClickReload();
            Engine.Wait(1.2f);

            Assert.That(before.All(block => block == null), Is.True);
            Assert.That(Object.FindObjectsOfType<GameFieldObjectsSquareBlock>(), Has.Length.EqualTo(5));
            Assert.That(Find<Text>("ReloadUses").text, Is.EqualTo(uses.ToString()));
        }
        Assert.That(log.Count(line => line == "Sound: Sounds/ChangeBlock"), Is.EqualTo(3));
        Assert.That(Find<SpriteRenderer>("ButtonReload").color.a, Is.EqualTo(0.5f));

        GameFieldObjectsSquareBlock[] kept = Object.FindObjectsOfType<GameFieldObjectsSquareBlock>();
        // A fourth tap: the blocks survive and no fourth ChangeBlock sound is logged.
        ClickReload();
        Engine.Wait(1.2f);

        Assert.That(kept.All(block => block != null), Is.True);
        Assert.That(log.Count(line => line == "Sound: Sounds/ChangeBlock"), Is.EqualTo(3));
    }

    [Test]
    public void PauseWindowPlaysRetriesAndGoesHome()
    {
        Load(eSceneName.GameField);
        Engine.Wait(2f);
        // The score is set directly so that Retry has something to reset.
        PlayerProfile.EditPlayerScore(20);

        Press("Pause");
        // IsActive relies on FindObjectsOfType, which skips inactive objects, so a hidden window
        // reads as false.
        Assert.That(IsActive("WindowPause"), Is.True);
        Press("Play");
        Assert.That(IsActive("WindowPause"), Is.False);
        Assert.That(IsActive("Pause"), Is.True);

        Press("Pause");
        Press("Retry");
        Engine.Wait(1f);
        Assert.That(PlayerProfile.PlayerScore, Is.Zero);
        Assert.That(Find<Text>("ScoreValue").text, Is.EqualTo("0"));

        Press("Pause");
        Press("Home");
        Assert.That(SceneManager.GetActiveScene().name, Is.EqualTo("MainMenu"));
    }

    [Test]
    public void FieldWithNoEmptySquareOpensTheDeathWindow()
    {
        StartEmptyField();

        // Columns 0, 2, 4, 6 and 8 are filled, with colours alternating by row so no group forms.
        // The empty columns are one cell wide, so no free two by two area is left.
        for (int x = 0; x < 10; x += 2)
        {
            for (int y = 0; y < 10; y++)
            {
                Arrow(x, y, Down, y % 2 == 0 ? Color1 : Color2);
            }
        }
        Engine.Wait(1.5f);

        Assert.That(log, Does.Contain("Sound: Sounds/LevelEnd"));
        Assert.That(IsActive("WindowDeath"), Is.True);
        Assert.That(IsActive("Pause"), Is.False);
        Press("Home");
        Assert.That(SceneManager.GetActiveScene().name, Is.EqualTo("MainMenu"));
    }

    [Test]
    public void SkinToggleRestylesTheMenuBehindAFadeAndTheFieldAtOnce()
    {
        Load(eSceneName.MainMenu);

        // The first toggle moves the cleared default to the white skin and swaps the background at
        // once. A Screenshot RawImage is shown and fades to alpha 0 within a second.
        Press("SkinToggle");

        Assert.That(PlayerPrefs.GetInt("Game_Skin_Type"), Is.EqualTo((int)eGameSkinType.WhiteSkin));
        Assert.That(Find<Image>("Background").sprite.name, Does.EndWith("WhiteSkin"));
        Assert.That(Find<RawImage>("Screenshot").texture, Is.Not.Null);
        Engine.Wait(1f);
        Assert.That(Find<RawImage>("Screenshot").color.a, Is.Zero);

        Press("Play");
        Engine.Wait(2f);
        Press("Pause");
        Assert.That(Object.FindObjectsOfType<SpriteRenderer>().Count(s => s.sprite != null && s.sprite.name.Contains("WhiteSkin")), Is.GreaterThan(100));
        // Toggling from the field's pause window restyles at once. Every skinned sprite is
        // BlackSkin in the same frame, text colour and background change, and the toggle stays
        // interactable.
        Press("SkinToggle");

        Assert.That(PlayerPrefs.GetInt("Game_Skin_Type"), Is.EqualTo((int)eGameSkinType.BlackSkin));
        Assert.That(Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.sprite != null && s.sprite.name.Contains("Skin")).All(s => s.sprite.name.Contains("BlackSkin")), Is.True);
        Assert.That(Find<Text>("ScoreText").color.r, Is.EqualTo(0xDB / 255f));
        Assert.That(Find<Image>("Background").sprite.name, Does.EndWith("BlackSkin"));
        Assert.That(Find<Button>("SkinToggle").interactable, Is.True);
    }
}
