using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The 3, 2, 1 count-in shown before the game runs again. The game is paused
/// (timeScale 0) meanwhile, so it counts in unscaled time.
/// </summary>
public class PauseAni : MonoBehaviour
{
    public Text txtNum;
    public int count = 3;

    private Action callback;
    private float timer;

    public void Show(Action callback)
    {
        this.callback = callback;
        timer = count;
        txtNum.text = count.ToString();
        gameObject.SetActive(true);
    }

    void Update()
    {
        timer -= Time.unscaledDeltaTime;
        if (timer > 0)
        {
            txtNum.text = ((int)timer + 1).ToString();
            return;
        }
        gameObject.SetActive(false);
        callback();
    }
}
