/*
 * Runs the game-field screen's pause button and its pause and death windows, and passes skin
 * changes on to a list of child skin components. The pause button and a window are never visible
 * together: opening either window hides the button, and closing the pause window shows it again.
 * The death window has no close method here, so once opened it stays until a scene load replaces
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameFieldUIManager : MonoBehaviour_ChangeSkin
{
    public static GameFieldUIManager Instance { get; set; } = null;

    public Transform CanvasGameFieldTransform => canvasGameFieldTransform;

    [SerializeField]
    private Button buttonPause = null;

    [SerializeField] 
    private Transform canvasGameFieldTransform = null;

    [SerializeField]
    List<MonoBehaviour_ChangeSkin> gameObjectChangeSkinList = new List<MonoBehaviour_ChangeSkin>();

    [SerializeField]
    private ViewWindowDeath viewWindowDeath = null;

    [SerializeField]
    private ViewWindowPause viewWindowPause = null;

    public void Init()
    {

    }

    void Start()
    {
        buttonPause.onClick.AddListener(OnButtonPause);
    }
    
    void OnButtonPause()
    {
        AudioController.PlaySound(eSoundClip.ButtonPush);
        OpenPauseWindow();
    }

    public void OpenPauseWindow()
    {
        buttonPause.gameObject.SetActive(false);
        viewWindowPause.gameObject.SetActive(true);
    }

    public void ClosePauseWindow()
    {
        buttonPause.gameObject.SetActive(true);
        viewWindowPause.gameObject.SetActive(false);
    }

    public void OpenDeathWindow()
    {
        buttonPause.gameObject.SetActive(false);
        viewWindowDeath.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Only relays to each listed component with the same transition time; nothing else on this
    /// object changes.
    /// </summary>
    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        gameObjectChangeSkinList.ForEach(item => item.ChangeSkin(skinType, transitionTime));
    }
}
