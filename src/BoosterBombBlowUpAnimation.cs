using DG.Tweening;
using UnityEngine;

/// <summary>
/// Blast over one cell that grows in, fades out and then destroys its own GameObject.
/// </summary>
public class BoosterBombBlowUpAnimation : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer blowUpSprite = null;

    /// <summary>
    /// The root is scaled so that the sprite covers one cell.
    /// </summary>
    public void PlayAnimation(Vector2 cellSize)
    {
        gameObject.transform.localScale = new Vector3(cellSize.x / blowUpSprite.sprite.bounds.size.x, cellSize.y / blowUpSprite.sprite.bounds.size.y, 1f);
        blowUpSprite.gameObject.transform.localScale = Vector3.zero;

        blowUpSprite.gameObject.transform.DOScale(1f, 0.2f).OnComplete(() =>
        {
            blowUpSprite.DOFade(0f, 0.3f).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        });
    }
}
