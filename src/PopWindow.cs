/*
 * Shows and hides a popup by scaling it over 0.3 seconds; isShow changes only once each tween
 * completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class PopWindow : MonoBehaviour
{
    public bool isShow;

    public void Show()
    {
        gameObject.SetActive(true);
        transform.DOScale(1, 0.3f).OnComplete(() => { isShow = true; });
    }

    public void Hide()
    {
        transform.DOScale(0, 0.3f).OnComplete(() => { gameObject.SetActive(false); isShow = false; });
    }
}
