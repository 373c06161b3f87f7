/*
 * Shows "+" followed by the given text at the label's starting spot, raises it steadily by rise
 * over showTime, then hides it. Awake records the start position, so each SetText restarts from
 * the same place.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Overtake points beside the car: shown rising, then hidden after a moment.
/// </summary>
public class ScoreAni : MonoBehaviour
{
    public float showTime = 1;
    public float rise = 40;

    private Vector3 startPos;
    private float timer;

    void Awake()
    {
        startPos = transform.localPosition;
    }

    public void SetText(string s)
    {
        gameObject.SetActive(true);
        GetComponent<Text>().text = "+" + s;
        transform.localPosition = startPos;
        timer = showTime;
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            gameObject.SetActive(false);
            return;
        }
        // The rise is linear: with showTime 1 and rise 40, timer 0.5 puts the label 20 units up.
        transform.localPosition = startPos + Vector3.up * (rise * (1 - timer / showTime));
    }
}
