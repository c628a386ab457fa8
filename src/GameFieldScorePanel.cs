/*
 * Shows the current and best scores in two label-and-value pairs and recolors them to match the
 * skin. Other code reaches the single panel through the static Instance property, which it also
 * assigns. Init shows a current score of 0 and the stored best score.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameFieldScorePanel : MonoBehaviour_ChangeSkin
{
    [SerializeField]
    Text currentScoreText;
    [SerializeField]
    Text currentScoreValueText;
    [SerializeField]
    Text bestScoreText;
    [SerializeField]
    Text bestScoreValueText;

    static GameFieldScorePanel instance;

    public static GameFieldScorePanel Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    public void Init()
    {
        SetCurrentScoreValue(0);
        SetBestScoreValue(PlayerProfile.BestPlayerScore);

        ChangeSkin(PlayerProfile.GameSkinType, -1);
    }

    public void UpdateCurrentPlayerScore()
    {
        // The score is read from PlayerProfile rather than passed in.
        SetCurrentScoreValue(PlayerProfile.PlayerScore);
    }

    public void SetCurrentScoreValue(int value)
    {
        currentScoreValueText.text = value.ToString();
    }

    public void SetBestScoreValue(int value)
    {
        bestScoreValueText.text = value.ToString();
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        Color firstColor;
        Color secondColor;

        // Each skin picks two parsed colors: the first for the current-score label and value, the
        // second for the best-score pair. Any other skin gets white for both. transitionTime is
        // ignored.
        switch (skinType)
        {
            case eGameSkinType.BlackSkin:
                ColorUtility.TryParseHtmlString("#DBDFDFFF", out firstColor);
                ColorUtility.TryParseHtmlString("#B6C5DAFF", out secondColor);
                break;
            case eGameSkinType.WhiteSkin:
                ColorUtility.TryParseHtmlString("#656565FF", out firstColor);
                ColorUtility.TryParseHtmlString("#5374A1FF", out secondColor);
                break;
            default:
                firstColor = Color.white;
                secondColor = Color.white;
                break;
        }

        currentScoreText.color = firstColor;
        currentScoreValueText.color = firstColor;
        bestScoreText.color = secondColor;
        bestScoreValueText.color = secondColor;
    }
}
