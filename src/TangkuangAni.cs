using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown on the crash dialog. The game is paused, so it counts in unscaled time;
/// it restarts each time the dialog is shown and runs action when it reaches zero.
/// </summary>
public class TangkuangAni : MonoBehaviour
{
    public Text txtTime;
    public float time = 5;
    public Action action;

    private float timer;

    void OnEnable()
    {
        timer = time;
    }

    void Update()
    {
        timer -= Time.unscaledDeltaTime;
        if (timer <= 0)
        {
            action();
            return;
        }
        txtTime.text = ((int)timer + 1).ToString();
    }
}
