/*
 * Drives the in-race HUD: speed text and needle, best speed, score, distance, combo fill and text,
 * an error-road countdown and two side score popups. Each Update or ShowOrHide method only writes
 * the value it is given into the UI, and none reads game state itself. The high-speed and
 * error-road badges share two screen slots captured in Start. The show and hide methods move the
 * badges so that the visible ones fill the first slot before the second.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameInfoViewPresenter : PanelBase<GameInfoViewPresenter>
{
    public Text txtCurrentSpeed;
    public Text txtHighSpeed;
    public Text txtScore;
    public Text txtCurrentGear;
    public Text txtTime;
    public Text txtCombo;
    public Text txtErrorRoadTime;
    public Text txtDistance;

    public Image imgTime;
    public Image imgTimeBg;
    public Image imgSpeed;
    public Image imgIndic;
    public Image imgHighSpeed;
    public Image imgOverTake;
    public Image imgComboTime;
    public Image imgErrorRoad;

    /// <summary>
    /// Reused for every needle update, so only z changes and x and y stay zero.
    /// </summary>
    private Vector3 needleAngles = Vector3.zero;

    /// <summary>
    /// Slot positions for the high-speed and error-road badges, read from their layout positions
    /// one frame after start; pos0 is the first slot and pos1 the second.
    /// </summary>
    private Vector3 pos0;
    private Vector3 pos1;

    public ScoreAni LeftScoreAni;
    public ScoreAni RightScoreAni;

    public UIMoveAni uiMoveAni;

    IEnumerator Start()
    {
        imgOverTake.gameObject.SetActive(false);
        imgErrorRoad.gameObject.SetActive(false);
        // Yielding a plain value waits one frame, so the slot positions are read on the next
        // frame; any badge call before then moves to Vector3.zero.
        yield return 1f;
        pos0 = imgHighSpeed.transform.position;
        pos1 = imgErrorRoad.transform.position;
    }

    public void UpdateErrorRoad(float errorRoadTime)
    {
        // Only an exact zero hides the badge. If the high-speed badge is still showing, it moves
        // back into the first slot, which it now holds alone.
        if (errorRoadTime == 0)
        {
            if (imgErrorRoad.gameObject.activeSelf)
            {
                imgErrorRoad.gameObject.SetActive(false);

                if (imgHighSpeed.gameObject.activeSelf)
                {
                    imgHighSpeed.transform.position = pos0;
                }
            }
            return;
        }
        // On first appearance the badge takes the second slot if the high-speed badge already
        // holds the first, and the first slot otherwise.
        if (!imgErrorRoad.gameObject.activeSelf)
        {
            imgErrorRoad.gameObject.SetActive(true);
            if (imgHighSpeed.gameObject.activeSelf)
            {
                imgErrorRoad.transform.position = pos1;
            }
            else
            {
                imgErrorRoad.transform.position = pos0;
            }
            
        }
        // Shown with one decimal, so 2.36 becomes "2.4".
        txtErrorRoadTime.text = errorRoadTime.ToString("0.0");
    }

    public void UpdateComboTime(float f)
    {
        imgComboTime.fillAmount = f;
    }

    public void ShowOrHideOverTake(bool isShow, int combo)
    {
        if (isShow)
        {
            // Combo 3 reads "X3"; the text updates on every call, while the badge is only
            // activated once.
            txtCombo.text = "X" + combo.ToString();
            if (!imgOverTake.gameObject.activeSelf)
            {
                imgOverTake.gameObject.SetActive(true);
            }
        }
        else
        {
            imgOverTake.gameObject.SetActive(false);
        }
    }

    public void ShowOrHideHighSpeed(bool b)
    {
        if (b)
        {
            if (!imgHighSpeed.gameObject.activeSelf)
            {
                imgHighSpeed.gameObject.SetActive(true);
                // Mirrors UpdateErrorRoad: whichever badge appears second takes pos1.
                if (!imgErrorRoad.gameObject.activeSelf)
                {
                    imgHighSpeed.transform.position = pos0;
                }
                else
                {
                    imgHighSpeed.transform.position = pos1;
                }
            }
            
        }
        else
        {
            if (imgHighSpeed.gameObject.activeSelf)
            {
                imgHighSpeed.gameObject.SetActive(false);
                // The error-road badge that remains slides back to the first slot.
                if (imgErrorRoad.gameObject.activeSelf)
                {
                    imgErrorRoad.transform.position = pos0;
                }
            }
            
        }
    }

    public void UpdateHighSpeed(float f)
    {
        txtHighSpeed.text = f.ToString("0.0");
    }

    public void UpdateScore(int score)
    {
        txtScore.text = score.ToString();
    }

    public void UpdateCurrentSpeed(float speed)
    {
        // The "00" format pads to two digits, so 7 shows as "07".
        txtCurrentSpeed.text = speed.ToString("00");
        // Mathf.Lerp clamps speed/150 to the range 0 to 1. The needle turns from 165 degrees at
        // speed 0 down to 10 degrees at 150 and above; at 75 it sits at 87.5.
        needleAngles.z = Mathf.Lerp(165, 10, speed / 150);
        imgIndic.transform.localEulerAngles = needleAngles;
    }

    public void UpdateDistance(float distance)
    {
        txtDistance.text = distance.ToString("0.00");
    }

    public void HidePanel()
    {
        UIGameObject.SetActive(false);
    }

    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
    }

    public void ShowOverTakeScore(bool isRight,string str)
    {
        if (isRight)
        {
            RightScoreAni.SetText(str);
        }
        else
        {
            LeftScoreAni.SetText(str);
        }
    }
}
