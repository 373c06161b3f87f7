using DG.Tweening;
using UnityEngine;

/// <summary>
/// Shared UI tweens for the garage and map menus.
/// </summary>
public class UIAnimation
{
    public static readonly UIAnimation Instance = new UIAnimation();

    /// <summary>
    /// Slides a control from one local position to another, after an optional delay.
    /// </summary>
    public void TransfromPosition(Transform t, Vector3 from, Vector3 to, float duration, float delay = 0)
    {
        t.localPosition = from;
        t.DOLocalMove(to, duration).SetDelay(delay);
    }

    /// <summary>
    /// Shakes a button to say "buy this first".
    /// </summary>
    public void ShakeRotation(Transform t)
    {
        t.localEulerAngles = Vector3.zero;
        t.DOShakeRotation(0.5f, 20);
    }
}
