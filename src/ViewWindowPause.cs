/*
 * Pause window offering resume, home and retry. Resume hands control back to
 * GameFieldUIManager.Instance, which hides this window and shows the pause button again. Home and
 * retry load scenes the same way the death window does. The saved skin is applied in Awake, and
 * ChangeSkin recolours the info text per skin after updating the child components.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ViewWindowPause : MonoBehaviour_ChangeSkin
{
    [SerializeField]
    private Button buttonPlay = null;

    [SerializeField]
    private Button buttonHome = null;

    [SerializeField]
    private Button buttonRetry = null;

    [SerializeField]
    List<MonoBehaviour_ChangeSkin> gameObjectChangeSkinList = new List<MonoBehaviour_ChangeSkin>();

    [SerializeField]
    private Text infoPauseText = null;

    void Awake()
    {
        // Awake runs when the object first becomes active, so the saved skin is in place before
        // the window is first seen.
        ChangeSkin(PlayerProfile.GameSkinType, -1);
    }

    void Start()
    {
        buttonPlay.onClick.AddListener(OnButtonPlay);
        buttonHome.onClick.AddListener(OnButtonHome);
        buttonRetry.onClick.AddListener(OnButtonRetry);
    }

    void OnButtonPlay()
    {
        AudioController.PlaySound(eSoundClip.ButtonPush);
        // Needs GameFieldUIManager.Instance to be set; this window never hides itself.
        GameFieldUIManager.Instance.ClosePauseWindow();
    }

    void OnButtonHome()
    {
        AudioController.PlaySound(eSoundClip.ButtonPush);
        GameManager.Instance.LoadScene(eSceneName.MainMenu);
    }

    void OnButtonRetry()
    {
        AudioController.PlaySound(eSoundClip.ButtonPush);
        GameManager.Instance.LoadScene(eSceneName.GameField);
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        // Children receive the transition time, while the text colour below changes at once.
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

        infoPauseText.color = infoColor;
    }
}
