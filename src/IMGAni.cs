/*
 * Drives the image's alpha from alphaAc over a one-second run. ShowAni activates the object and
 * restarts that run.
 */
using UnityEngine;
using UnityEngine.UI;

public class IMGAni : MonoBehaviour {
    public Image img;

    public AnimationCurve alphaAc;
    private float aniTime = 1f;
    private float timer = 0f;
    private bool showing = false;
    private Color ctemp;

    public bool Showing { get { return showing; } }

    private void Update()
    {
        // The curve is sampled at normalised time 0→1 across aniTime. The colour stays white, so
        // only the alpha changes.
        ctemp.a= alphaAc.Evaluate(timer / aniTime);        
        img.color = ctemp;
        timer += Time.deltaTime;
        if (timer > aniTime)
        {
            // HideAni only clears the Showing flag. Update keeps running and the timer keeps
            // growing.
            HideAni();
        }
    }

    ///<summary>
    /// 开始动画
    ///</summary>
    public void ShowAni()
    {
        showing = true;
        gameObject.SetActive(true);
        ctemp = Color.white;
        ctemp.a = 1;
        timer = 0;
    }
    ///<summary>
    /// 开始结束
    ///</summary>
    public void HideAni()
    {
        showing = false;
    }
}
