/*
 * Runs the main menu: it shows the best score, loads the game field when Play is pressed, and
 * recolours its texts and child skin components. A skin request through ChangeSkinMain is
 * deferred. LateUpdate starts a coroutine that captures the screen into screenshotImage at the end
 * of the frame, applies the new skin instantly, and fades the capture out over the transition
 * time, so the old look cross-fades into the new one.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ViewMainMenu : MonoBehaviour_ChangeSkin
{
    [SerializeField]
    private RawImage screenshotImage = null;

    [SerializeField]
    private Image backgroundImage = null;

    [SerializeField]
    private Text bestScoreText = null;

    [SerializeField]
    private Text bestScoreValueText = null;

    [SerializeField]
    private Button playButton = null;

    [SerializeField]
    List<MonoBehaviour_ChangeSkin> gameObjectChangeSkinList = new List<MonoBehaviour_ChangeSkin>();


    private static ViewMainMenu instance = null;
    public static ViewMainMenu Instance
    {
        get
        {
            return instance;
        }
        private set
        {
            instance = value;
        }
    }

    private eGameSkinType newSkinType = eGameSkinType.BlackSkin;
    private bool needRecordFrame = false;

    void Awake()
    {
        // A duplicate logs an error and destroys only this component, not its GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Debug.LogError("[ViewMainMenu:Awake]: There are several ViewMainMenu!");
            Destroy(this);
        }

        // Applies the saved skin with -1 so the menu opens in that skin without a transition.
        ChangeSkin(PlayerProfile.GameSkinType, -1);
    }

    void Start()
    {
        // Reloads saved data, which also resets the running score, before the best score is shown.
        PlayerProfile.UpdateData();

        playButton.onClick.AddListener(OnPlayButton);

        bestScoreValueText.text = PlayerProfile.BestPlayerScore.ToString();
    }

    void OnPlayButton()
    {
        AudioController.PlaySound(eSoundClip.ButtonPush);
        GameManager.Instance.LoadScene(eSceneName.GameField);
    }

    /// <summary>
    /// Only records the request; transitionTime is unused, and a second call before LateUpdate
    /// keeps only the latest skin.
    /// </summary>
    public void ChangeSkinMain(eGameSkinType skinType, float transitionTime)
    {
        needRecordFrame = true;
        newSkinType = skinType;
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        gameObjectChangeSkinList.ForEach(item => item.ChangeSkin(skinType, transitionTime));

        Color colorDestinationText;
        switch (skinType)
        {
            case eGameSkinType.BlackSkin:
                {
                    ColorUtility.TryParseHtmlString("#B6C5DAFF", out colorDestinationText);
                    break;
                }
            case eGameSkinType.WhiteSkin:
                {
                    ColorUtility.TryParseHtmlString("#5374A1FF", out colorDestinationText);
                    break;
                }
            default:
                {
                    colorDestinationText = Color.white;
                    break;
                }
        }

        // Unknown skins fall back to white for both texts.
        bestScoreText.color = colorDestinationText;
        bestScoreValueText.color = colorDestinationText;
    }

    IEnumerator RecordFrameCoroutine()
    {
        // Waiting for the end of the frame lets rendering finish, so the capture still shows the
        // old skin.
        yield return new WaitForEndOfFrame();

        // Frees the previous capture before replacing it, so repeated switches do not keep old
        // textures alive.
        Destroy(screenshotImage.texture);
        screenshotImage.texture = ScreenCapture.CaptureScreenshotAsTexture();
        screenshotImage.color = Color.white;

        // Starts at opaque white, showing the capture unchanged, then tweens alpha to 0 over 0.7
        // s.
        screenshotImage.DOColor(new Color(1f, 1f, 1f, 0f), GameSkinManager.changeSkinTransitionTime);

        // Uses -1 for an instant switch; the fading capture supplies the visible transition.
        ChangeSkin(newSkinType, -1);
    }

    void LateUpdate()
    {
        if (needRecordFrame)
        {
            // Clearing the flag first means only one coroutine starts per request.
            needRecordFrame = false;

            StartCoroutine(RecordFrameCoroutine());
        }
    }
}
