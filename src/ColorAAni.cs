/*
 * Pulses the image colour back and forth between min and tomax, taking zq seconds for each
 * direction. StartShow turns the object on, or turns it off and resets the image to white.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorAAni : MonoBehaviour {

    bool add;
    float timer;
    public Color min;
    public Color tomax;
    public Image img;
    

    public float zq = 0.5f;

    private void OnEanbel()
    {
        StartShow(true);
    }

    public void StartShow(bool show)
    {
        if (show)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
            img.color = Color.white;
        }
    }

    void Update()
    {
        // The timer ping-pongs between 0 and zq, so timer / zq runs 0→1→0. For example, with zq
        // 0.5, a timer of 0.25 gives the colour halfway between min and tomax.
        if (timer >= zq)
        {
            add = false;
        }
        else if (timer <= 0)
        {
            add = true;
        }
        if (add)
        {
            timer += Time.deltaTime;
        }
        else
        {
            timer -= Time.deltaTime;
        }
        img.color = Color.Lerp(min, tomax, timer / zq);
    }
}
