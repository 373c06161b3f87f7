/*
 * Once Show is called, animates two UI bars over half a second. The upper bar's height grows to
 * 33.3 and the lower bar's height shrinks to 0. After that the component disables itself.
 */
using UnityEngine;

public class MapUnLockAni : MonoBehaviour {
    public RectTransform UpRectTransform;
    public RectTransform DownRectTransform;
    public bool show;
    float timer;
    Vector2 startUp;
    Vector2 startDown;
    public void Show()
    {
        show = true;
    }

    private void Start()
    {
        // Caches the starting sizes, which serve as the fixed origin of each interpolation.
        startUp = UpRectTransform.sizeDelta;
        startDown = DownRectTransform.sizeDelta;
    }

    void Update()
    {
        if (show)
        {
            // The timer advances at double rate against a limit of 0.5f / 0.5f = 1, so the
            // animation lasts 0.5 seconds.
            timer += 2 * Time.deltaTime;
            float a = Mathf.Lerp(startUp.y, 33.3f, timer / (0.5f / 0.5f));
            Vector2 v2;
            v2.x = startUp.x;
            v2.y = a;
            UpRectTransform.sizeDelta = v2;
            a = Mathf.Lerp(startDown.y, 0, timer / (0.5f / 0.5f)); ;
            v2.x = startDown.x;
            v2.y = a;
            DownRectTransform.sizeDelta = v2;
            if (timer > 0.5f / 0.5f)
            {
                show = false;
                // Disabling the component stops Update, so the bars stay at their final sizes.
                enabled = false;
            }
        }
    }
}
