using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stage clear or fail notice shown over the field.
/// </summary>
public class NoticeBox : MonoBehaviour
{
    public Graphic SuccessImage;
    public Graphic FailImage;

    private void Awake()
    {
        SuccessImage.enabled = false;
        FailImage.enabled = false;
    }

    /// <summary>
    /// Fades the fitting image in over fadeIn, holds it for delay, fades it out over fadeOut and
    /// hides it.
    /// </summary>
    public void DoNotice(bool isSuccess, float fadeIn, float fadeOut, float delay)
    {
        Graphic img = isSuccess ? SuccessImage : FailImage;
        img.DOKill();
        img.color = new Color(1f, 1f, 1f, 0f);
        img.enabled = true;
        img.DOFade(1f, fadeIn).OnComplete(() =>
        {
            img.DOFade(0f, fadeOut).SetDelay(delay).OnComplete(() =>
            {
                img.enabled = false;
            });
        });
    }
}
