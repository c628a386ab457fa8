using UnityEngine;

/// <summary>
/// Start of the game field scene: hands the scene's parts to their singletons, starts them in
/// order, generates the field and the blocks, and counts this game's steps.
/// </summary>
public class GameFieldManager : MonoBehaviour_ChangeSkin
{
    [SerializeField]
    private GameFieldGrid gameFieldGrid = null;

    [SerializeField]
    private GameFieldObjectManager gameFieldObjectManager = null;

    [SerializeField]
    private GameFieldObjectPanel gameFieldObjectPanel = null;

    [SerializeField]
    private GameFieldScorePanel gameFieldScorePanel = null;

    [SerializeField]
    private GameFieldUIManager gameFieldUIManager = null;

    int levelStep = 0;

    static GameFieldManager instance = null;

    static public GameFieldManager Instance { get { return instance; } set { instance = value; } }

    void Awake()
    {
        Instance = this;

        GameFieldGrid.Instance = gameFieldGrid;
        GameFieldObjectManager.Instance = gameFieldObjectManager;
        GameFieldObjectPanel.Instance = gameFieldObjectPanel;
        GameFieldScorePanel.Instance = gameFieldScorePanel;
        GameFieldUIManager.Instance = gameFieldUIManager;
    }

    /// <summary>
    /// The profile is reloaded first, so a retry starts from score 0; the blocks are generated before
    /// the first Update, which would lock a null slot.
    /// </summary>
    void Start()
    {
        PlayerProfile.UpdateData();

        gameFieldGrid.Init();
        gameFieldObjectManager.Init();
        gameFieldObjectPanel.Init();
        gameFieldScorePanel.Init();
        gameFieldUIManager.Init();

        gameFieldObjectManager.GenerateGameField();
        gameFieldObjectPanel.GenerateGameFieldObjectsBlocks();

        StatisticsEventsController.SendStartLevel();
    }

    public void AddLevelStep()
    {
        levelStep++;
        StatisticsEventsController.SendLevelStep(levelStep);
    }

    /// <summary>
    /// The best score in memory stays as loaded, so every later match of this game sends the event
    /// again.
    /// </summary>
    public void SendPlayerImprovedHighestScore()
    {
        if (PlayerProfile.PlayerScore > PlayerProfile.BestPlayerScore)
        {
            StatisticsEventsController.SendPlayerImprovedHighestScore(PlayerProfile.PlayerScore);
            gameFieldScorePanel.SetBestScoreValue(PlayerProfile.GetBestPlayerScoreFromPlayerPrefs());
        }
    }

    /// <summary>
    /// The field restyles at once; transitionTime -1 leaves the pause window's skin toggle unlocked.
    /// </summary>
    public void ChangeSkinMain(eGameSkinType skinType, float transitionTime)
    {
        ChangeSkin(skinType, -1f);
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        gameFieldGrid.ChangeSkin(skinType, transitionTime);
        gameFieldObjectManager.ChangeSkin(skinType, transitionTime);
        gameFieldObjectPanel.ChangeSkin(skinType, transitionTime);
        gameFieldScorePanel.ChangeSkin(skinType, transitionTime);
        gameFieldUIManager.ChangeSkin(skinType, transitionTime);
    }
}
