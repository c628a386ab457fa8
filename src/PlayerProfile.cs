/*
 * Holds the running score, the best score and the chosen skin in static fields. The best score and
 * the skin are loaded from PlayerPrefs in the static constructor and again whenever UpdateData is
 * called. Score changes go through EditPlayerScore, which writes a score above the in-memory best
 * to PlayerPrefs.
 */
using UnityEngine;

public static class PlayerProfile
{
    private static int playerScore = 0;
    public static int PlayerScore { get => playerScore; }

    private static int bestPlayerScore = 0;
    public static int BestPlayerScore { get => bestPlayerScore; }

    private static eGameSkinType gameSkinType = eGameSkinType.BlackSkin;
    public static eGameSkinType GameSkinType { get => gameSkinType; }

    private const string bestPlayerScoreKey = "Best_Player_Score";
    private const string gameSkinTypeKey = "Game_Skin_Type";

    static PlayerProfile()
    {
        Init();
    }

    public static void Init()
    {
        UpdateData();
    }

    public static void UpdateData()
    {
        // Resets the running score to zero on every call, so calling UpdateData starts the score
        // afresh.
        playerScore = 0;
        bestPlayerScore = PlayerPrefs.GetInt(bestPlayerScoreKey, 0);
        // Stored as the enum's integer; a missing key gives 0, which is BlackSkin.
        gameSkinType = (eGameSkinType)PlayerPrefs.GetInt(gameSkinTypeKey, 0);
    }

    private static void SetPlayerScore(int playerScoreValue)
    {
        playerScore = playerScoreValue;
        // Compares against the best score held in memory since the last load.
        if (playerScore > bestPlayerScore)
        {
            PlayerPrefs.SetInt(bestPlayerScoreKey, playerScore);
        }
    }

    public static int GetBestPlayerScoreFromPlayerPrefs()
    {
        return PlayerPrefs.GetInt(bestPlayerScoreKey, 0);
    }

    public static void SetGameSkinType(eGameSkinType value)
    {
        gameSkinType = value;
        PlayerPrefs.SetInt(gameSkinTypeKey, (int)value);
    }

    /// <summary>
    /// The delta is added, so a negative value lowers the score.
    /// </summary>
    public static void EditPlayerScore(int deltaValue)
    {
        SetPlayerScore(playerScore + deltaValue);
    }
}
