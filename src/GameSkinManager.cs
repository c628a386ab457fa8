/*
 * Saves a new skin choice and tells the open menu or game-field screen to switch to it, using a
 * fixed 0.7 second transition.
 */
using UnityEngine.SceneManagement;

public static class GameSkinManager
{
    public const float changeSkinTransitionTime = 0.7f;

    public static void ChangeSkin(eGameSkinType value)
    {
        PlayerProfile.SetGameSkinType(value);

        // Only the screen whose scene is active is notified; in any other scene the choice is only
        // stored.
        if (SceneManager.GetActiveScene().name == eSceneName.MainMenu.ToString())
        {
            ViewMainMenu.Instance.ChangeSkinMain(PlayerProfile.GameSkinType, changeSkinTransitionTime);
        }

        if (SceneManager.GetActiveScene().name == eSceneName.GameField.ToString())
        {
            GameFieldManager.Instance.ChangeSkinMain(PlayerProfile.GameSkinType, changeSkinTransitionTime);
        }
    }
}
