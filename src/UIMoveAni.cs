using UnityEngine;

/// <summary>
/// Bobs the timer display while time is being added; back in place when disabled.
/// </summary>
public class UIMoveAni : MonoBehaviour
{
    public float distance = 8;
    public float speed = 12;

    private Vector3 startPos;
    private float t;

    void Awake()
    {
        startPos = transform.localPosition;
    }

    void Update()
    {
        t += Time.deltaTime;
        transform.localPosition = startPos + Vector3.up * (Mathf.Abs(Mathf.Sin(t * speed)) * distance);
    }

    void OnDisable()
    {
        t = 0;
        transform.localPosition = startPos;
    }
}
