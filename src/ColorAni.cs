using System;
using UnityEngine;
using UnityEngine.UI;

public class ColorAni : MonoBehaviour {
    public Image img;

    float timer;
    public Color c;
    public Color b;
    public Action action;

    public void Show(Action AC)
    {
        gameObject.SetActive(true);
        enabled = true;

        action = AC;

        timer = 0;
    }

    private void Update()
    {
        timer += Time.deltaTime;

        // Fades from c to b over exactly one second.
        if (timer <= 1)
        {
            img.color = Color.Lerp(c, b, timer);
        }
        else
        {
            // Only this component is disabled, not the GameObject. The callback runs once a show.
            enabled = false;

            action.Invoke();
        }
    }
}
