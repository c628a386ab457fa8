/*
 * Shows a floating score label that pops in, fades out and then destroys its own GameObject.
 * SetScoreAccruals fills the text and PlayAnimation runs the one-shot sequence.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScoreAccrualsAnimation : MonoBehaviour
{
    [SerializeField]
    private Text scoreAccrualsText = null;

    [SerializeField]
    private CanvasGroup canvasGroup = null;

    public void Awake()
    {
        scoreAccrualsText.gameObject.SetActive(false);
    }

    public void PlayAnimation()
    {
        scoreAccrualsText.gameObject.transform.localScale = Vector3.zero;
        scoreAccrualsText.gameObject.SetActive(true);

        // The target scale cancels this object's x scale, so an object scale of 2 gives the label
        // 0.5. It grows over 0.3 s, waits 0.5 s, fades over 0.3 s and then destroys itself.
        scoreAccrualsText.gameObject.transform.DOScale(1f / gameObject.transform.localScale.x, 0.3f).OnComplete(() =>
        {
            canvasGroup.DOFade(0f, 0.3f).SetDelay(0.5f).OnComplete(() =>
            {
                Destroy(gameObject);
            });
        });
    }

    public void SetScoreAccruals(int value, int multiplier)
    {
        // Value 10 with multiplier 3 gives "+10x3"; a multiplier of 1 or less shows only "+10".
        scoreAccrualsText.text = "+" + value;

        if (multiplier > 1)
        {
            scoreAccrualsText.text += "x" + multiplier;
        }
    }
}
