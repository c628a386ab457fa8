using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Reload button with a fixed number of uses. Each press while uses remain calls the given action,
/// spins the icon and updates the count; at zero it fades to half alpha and ignores presses.
/// Locking turns off its box collider.
/// </summary>
public class GameFieldObjectPanelButtonReloadScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField] SpriteRenderer spriteRenderer;
    [SerializeField] BoxCollider boxCollider;
    [SerializeField] Text numberOfUsesText;

    int numberOfUses;

    Action onButtonClick;

    public void Init(int NumberOfUses, Action OnButtonClick)
    {
        numberOfUses = NumberOfUses;
        numberOfUsesText.text = numberOfUses.ToString();
        onButtonClick = OnButtonClick;

        // Called here so the button starts with the current profile skin, although the method body
        // is empty.
        ChangeSkin(PlayerProfile.GameSkinType, -1f);
    }

    public void ChangeSkin(eGameSkinType skinType, float transitionTime)
    { }

    public void LockButtonReload()
    {
        boxCollider.enabled = false;
    }

    public void UnlockButtonReload()
    {
        boxCollider.enabled = true;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // At zero uses the press is ignored, even while the button is unlocked.
        if (numberOfUses > 0)
        {
            // The action runs before the count drops, so the panel reacts to every press that has
            // a use left.
            onButtonClick?.Invoke();

            numberOfUses--;

            spriteRenderer.gameObject.transform.DOLocalRotate(new Vector3(0f, 0f, -360), 0.7f, RotateMode.FastBeyond360);
            numberOfUsesText.text = numberOfUses.ToString();

            if (numberOfUses <= 0)
            {
                spriteRenderer.color = new Color(1f, 1f, 1f, 0.5f);
                numberOfUsesText.color = new Color(numberOfUsesText.color.r, numberOfUsesText.color.g, numberOfUsesText.color.b, 0.5f);
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    { }
}
