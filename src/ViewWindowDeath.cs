/*
 * Death window with Home and Retry buttons; each plays the click sound and then loads the main
 * menu or the game field scene. Its skin follows the saved choice from Awake onward. ChangeSkin
 * updates the child skin components first and then picks an info text colour for the skin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowDeath : MonoBehaviour_ChangeSkin
{
    [SerializeField]
    private Button buttonHome = null;

    [SerializeField]
    private Button buttonRetry = null;

    [SerializeField]
    List<MonoBehaviour_ChangeSkin> gameObjectChangeSkinList = new List<MonoBehaviour_ChangeSkin>();

    [SerializeField]
    private Text infoDeathText = null;

    void Awake()
    {
        // Applied in Awake with -1, so the window already matches the saved skin the first time it
        // is shown.
        ChangeSkin(PlayerProfile.GameSkinType, -1);
    }

    void Start()
    {
        buttonHome.onClick.AddListener(OnButtonHome);
        buttonRetry.onClick.AddListener(OnButtonRetry);
    }

    void OnButtonHome()
    {
        AudioController.PlaySound(eSoundClip.ButtonPush);
        GameManager.Instance.LoadScene(eSceneName.MainMenu);
    }

    void OnButtonRetry()
    {
        AudioController.PlaySound(eSoundClip.ButtonPush);
        // Retry loads the GameField scene by name through GameManager.
        GameManager.Instance.LoadScene(eSceneName.GameField);
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        // Child components receive the transition time, but the text colour below is set at once.
        gameObjectChangeSkinList.ForEach(item => item.ChangeSkin(skinType, transitionTime));

        Color infoColor;
        switch (skinType)
        {
            case eGameSkinType.BlackSkin:
                {
                    ColorUtility.TryParseHtmlString("#DBDFDFFF", out infoColor);
                    break;
                }
            case eGameSkinType.WhiteSkin:
                {
                    ColorUtility.TryParseHtmlString("#656565FF", out infoColor);
                    break;
                }
            default:
                {
                    // Any skin value without its own case gets white text.
                    infoColor = Color.white;
                    break;
                }
        }

        infoDeathText.color = infoColor;
    }
}
