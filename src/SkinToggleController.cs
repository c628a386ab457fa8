/*
 * Switches between the black and white skins when its button is clicked, and passes incoming skin
 * changes on to its listed skin components. The click only asks GameSkinManager for the change.
 * The button's enabled state follows the transition time of the last ChangeSkin call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinToggleController : MonoBehaviour_ChangeSkin
{
    [SerializeField]
    private Button toggleButton = null;

    [SerializeField]
    private Slider slider = null;

    [SerializeField]
    private List<MonoBehaviour_ChangeSkin> skinImageControllerList = new List<MonoBehaviour_ChangeSkin>();

    void Start()
    {
        toggleButton.interactable = true;
        toggleButton.onClick.AddListener(OnToggleButton);
    }

    void OnToggleButton()
    {
        AudioController.PlaySound(eSoundClip.ButtonPush);

        // Flips the stored skin; any value other than BlackSkin flips to BlackSkin.
        var newSkin = PlayerProfile.GameSkinType == eGameSkinType.BlackSkin
                        ? eGameSkinType.WhiteSkin
                        : eGameSkinType.BlackSkin;

        GameSkinManager.ChangeSkin(newSkin);
    }

    public override void ChangeSkin(eGameSkinType skinType, float transitionTime)
    {
        skinImageControllerList.ForEach(item => item.ChangeSkin(skinType, transitionTime));

        // A positive transition time disables the button. Zero or a negative time, such as -1 for
        // an instant switch, enables it again.
        if (transitionTime > 0f)
        {
            toggleButton.interactable = false;
        }
        else
        {
            toggleButton.interactable = true;
        }
    }
}
