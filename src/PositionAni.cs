using DG.Tweening;
using UnityEngine;

/// <summary>
/// Slides a control in to its place from an offset.
/// </summary>
public class PositionAni : MonoBehaviour
{
    public Vector3 offset = new Vector3(300, 0, 0);
    public float duration = 0.3f;

    private Vector3 pos;

    public void Init()
    {
        pos = transform.localPosition;
    }

    public void Show()
    {
        transform.localPosition = pos + offset;
        transform.DOLocalMove(pos, duration);
    }
}
