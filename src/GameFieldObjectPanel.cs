/*
 * Runs the panel under the game field that holds five object blocks and a reload button. Init
 * loads the block prefab, places the panel midway between the bottom of the field and the bottom
 * of the camera view, and gives the reload button three uses. Blocks sit in evenly spaced slots
 * across the panel sprite; a removed block's slot is refilled at once. Reload slides the whole row
 * off to the right, replaces every block, and slides a new row in from the left. The field manager
 * locks and unlocks the panel, and a block can lock every other block while it is in use.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GameFieldObjectPanel : MonoBehaviour_ChangeSkin
{
    /// <summary>
    /// Number of slots; the slot list is sized to this.
    /// </summary>
    const int gameFieldObjectsBlocksOnPanel = 5;

    [SerializeField] SpriteRenderer panelSprite;
    [SerializeField] Transform gameFieldObjectsBlocksContainer;
    [SerializeField] GameFieldObjectPanelButtonReloadScript buttonReload;

    GameObject gameFieldObjectsSquareBlockPrefab;

    List<GameFieldObjectsBlockBase> gameFieldObjectsBlocksList = new List<GameFieldObjectsBlockBase>();
    /// <summary>
    /// One camera view width in world units, so the container can slide fully off screen and back.
    /// </summary>
    float gameFieldObjectsBlocksContainerOxOffset;

    static GameFieldObjectPanel instance = null;

    static public GameFieldObjectPanel Instance { get { return instance; } set { instance = value; } }

    public void Init()
    {
        gameFieldObjectsSquareBlockPrefab = Resources.Load<GameObject>("GameField/GameFieldObjectsBlocks/GameFieldObjectsSquareBlock");

        CalculatePanelPosition();

        buttonReload.Init(3, OnReloadButtonClick);
    }

    void CalculatePanelPosition()
    {
        // Assumes the field is centred on y = 0, so its bottom edge is at minus half its height.
        float gameFieldBottomPointPosition = -GameFieldGrid.Instance.GetGameFieldSize().y / 2f;
        float cameraBottomPointPosition = -GameFieldCameraController.GameCamera.orthographicSize + GameFieldCameraController.GameCamera.gameObject.transform.position.y;
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, (gameFieldBottomPointPosition + cameraBottomPointPosition) / 2f, gameObject.transform.position.z);
        // Orthographic view width is orthographicSize times 2 times the aspect ratio; with size 5
        // on a 1080x1920 screen that is 5.625.
        gameFieldObjectsBlocksContainerOxOffset = GameFieldCameraController.GameCamera.orthographicSize * 2f * (Screen.width * 1.0f / Screen.height);
    }

    public void GenerateGameFieldObjectsBlocks()
    {
        // The list is filled with nulls first so slots can be assigned by index and Count already
        // equals 5 in the layout math.
        for (int i = 0; i < gameFieldObjectsBlocksOnPanel; i++)
        {
            gameFieldObjectsBlocksList.Add(null);
        }

        for (int i = 0; i < gameFieldObjectsBlocksOnPanel; i++)
        {
            GameFieldObjectsBlockBase gameFieldObjectsBlock = CreateGameFieldObjectsBlock();
            SetGameFieldObjectsBlockAtPosition(gameFieldObjectsBlock, i);
        }
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        // The reload button always switches skin at once, with a transition time of -1.
        buttonReload.ChangeSkin(skinType, -1f);

        GameFieldObjectsBlockBase.FindObjectsOfType<GameFieldObjectsBlockBase>().ForEach(item => item.ChangeSkin(skinType, transitionTime));
    }

    void OnReloadButtonClick()
    {
        // Locking first keeps block input off during both slide animations.
        LockGameFieldObjectPanel();
        AudioController.PlaySound(eSoundClip.ChangeBlock);

        gameFieldObjectsBlocksContainer.DOLocalMoveX(gameFieldObjectsBlocksContainerOxOffset, 0.5f).OnComplete(() =>
        {
            for (int i = 0; i < gameFieldObjectsBlocksList.Count; i++)
            {
                if (gameFieldObjectsBlocksList[i] != null)
                {
                    Destroy(gameFieldObjectsBlocksList[i].gameObject);
                    gameFieldObjectsBlocksList[i] = null;
                }
            }

            RefillGameFieldObjectsBlock();

            // The new row jumps to one view width on the left, then slides back to 0, so it
            // appears to enter from the opposite side.
            gameFieldObjectsBlocksContainer.localPosition = new Vector3(-gameFieldObjectsBlocksContainerOxOffset, gameFieldObjectsBlocksContainer.localPosition.y, gameFieldObjectsBlocksContainer.localPosition.z);

            gameFieldObjectsBlocksContainer.DOLocalMoveX(0f, 0.5f).OnComplete(() =>
            {
                UnlockGameFieldObjectPanel();
            });
        });
    }

    void RefillGameFieldObjectsBlock()
    {
        // Only empty slots get a new block; existing blocks keep their place.
        for (int i = 0; i < gameFieldObjectsBlocksList.Count; i++)
        {
            if (gameFieldObjectsBlocksList[i] == null)
            {
                GameFieldObjectsBlockBase gameFieldObjectsBlock = CreateGameFieldObjectsBlock();
                SetGameFieldObjectsBlockAtPosition(gameFieldObjectsBlock, i);
            }
        }
    }

    GameFieldObjectsBlockBase CreateGameFieldObjectsBlock()
    {
        GameObject gameFieldObjectsBlock = Instantiate(gameFieldObjectsSquareBlockPrefab);
        gameFieldObjectsBlock.transform.SetParent(gameFieldObjectsBlocksContainer);

        GameFieldObjectsBlockBase gameFieldObjectsBlockScript = gameFieldObjectsBlock.GetComponent<GameFieldObjectsBlockBase>();

        // Init runs after parenting, so the block already sits under the container when it sets
        // itself up.
        gameFieldObjectsBlockScript.Init();

        return gameFieldObjectsBlockScript;
    }

    void SetGameFieldObjectsBlockAtPosition(GameFieldObjectsBlockBase gameFieldObjectsBlock, int index)
    {
        gameFieldObjectsBlocksList[index] = gameFieldObjectsBlock;
        // Centre of slot index: left edge plus half a slot plus index slots. A 10-unit panel with
        // 5 slots puts slot 2 at -5 + 1 + 4 = 0.
        gameFieldObjectsBlock.gameObject.transform.localPosition = new Vector3(
            -panelSprite.bounds.size.x / 2f +
                panelSprite.bounds.size.x / gameFieldObjectsBlocksList.Count / 2f +
                    (panelSprite.bounds.size.x / gameFieldObjectsBlocksList.Count) * index, 0f, -1f);
    }

    public void ReturnGameFieldObjectsBlock(GameFieldObjectsBlockBase gameFieldObjectsBlock)
    {
        // Blocks no longer in the list are ignored; a known block is moved back to its slot
        // position.
        int index = gameFieldObjectsBlocksList.IndexOf(gameFieldObjectsBlock);

        if (index != -1)
        {
            SetGameFieldObjectsBlockAtPosition(gameFieldObjectsBlock, index);
        }
    }

    public void RemoveGameFieldObjectsBlock(GameFieldObjectsBlockBase gameFieldObjectsBlock)
    {
        int index = gameFieldObjectsBlocksList.IndexOf(gameFieldObjectsBlock);

        if (index != -1)
        {
            gameFieldObjectsBlocksList[index] = null;
        }

        // Refills straight away, so the panel is back to five blocks after any removal.
        RefillGameFieldObjectsBlock();
    }

    public void LockAnotherGameFieldObjectsBlocks(GameFieldObjectsBlockBase gameFieldObjectsBlock)
    {
        buttonReload.LockButtonReload();

        foreach (GameFieldObjectsBlockBase blockScript in gameFieldObjectsBlocksList)
        {
            if (gameFieldObjectsBlock != blockScript)
            {
                blockScript.LockGameFieldObjectsBlock();
            }
        }
    }

    public void UnlockAnotherGameFieldObjectsBlocks(GameFieldObjectsBlockBase gameFieldObjectsBlock)
    {
        buttonReload.UnlockButtonReload();

        foreach (GameFieldObjectsBlockBase blockScript in gameFieldObjectsBlocksList)
        {
            if (gameFieldObjectsBlock != blockScript)
            {
                blockScript.UnlockGameFieldObjectsBlock();
            }
        }
    }

    public void LockGameFieldObjectPanel()
    {
        buttonReload.LockButtonReload();

        foreach (GameFieldObjectsBlockBase blockScript in gameFieldObjectsBlocksList)
        {
            blockScript.LockGameFieldObjectsBlock();
        }
    }

    public void UnlockGameFieldObjectPanel()
    {
        buttonReload.UnlockButtonReload();

        foreach (GameFieldObjectsBlockBase blockScript in gameFieldObjectsBlocksList)
        {
            blockScript.UnlockGameFieldObjectsBlock();
        }
    }
}
