/*
 * Cycles the image through sps, showing each sprite for about zouqi seconds and wrapping back to
 * the first sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrameAni : MonoBehaviour {
    public Image img;
    public float zouqi = 0.1f;
    public Sprite[] sps;
    private float timer = 0f;
    private int index = 0;

    private void Awake()
    {
        
        // Shows the first sprite immediately, which requires sps to hold at least one element.
        img.sprite = sps[index];
    }

    private void Update()
    {


          timer += TimeWJ.DeltaTime;
        if (timer > zouqi)
        {
            // Resetting to zero drops any overshoot, so frames run slightly longer than zouqi.
            timer = 0;
            index++;
            if (index >= sps.Length)
            {
                index = 0;
            }
            img.sprite = sps[index];
        }
    }
}
