using DG.Tweening;
using UnityEngine;

/// <summary>
/// Flash over a stat bar when it is upgraded: pops up, then hides.
/// </summary>
public class UpSuccessAni : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
        transform.localScale = Vector3.one * 0.5f;
        transform.DOScale(1.2f, 0.5f).OnComplete(() => gameObject.SetActive(false));
    }
}
