using DG.Tweening;
using UnityEngine;

/// <summary>
/// The opened lock that pops over a car when it is unlocked; bought with coins,
/// the coins go with it.
/// </summary>
public class UnLockAni : MonoBehaviour
{
    public GameObject coins;

    public void Show(bool byCoins)
    {
        gameObject.SetActive(true);
        coins.SetActive(byCoins);
        transform.localScale = Vector3.one;
        transform.DOScale(1.5f, 0.6f).OnComplete(() => gameObject.SetActive(false));
    }
}
