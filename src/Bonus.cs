/*
 * Runs a bonus reel in which a row of images scrolls under a fixed check marker for a random time.
 * The image nearest the marker is then pulled onto it, enlarged, held and returned. StartBonusGame
 * launches StartGame, which ends by calling Check, which starts AwardAnimation. isStart stays true
 * across all three, which blocks restarting or closing until the award animation clears it and
 * re-enables both buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Bonus : MonoBehaviour {

    public Button btnBonusBack;
    public Button btnBonusStart;
    public Image[] imgBonus;
    public Image check;
    public AnimationCurve ac;
    public AnimationCurve ac2;
    private float minx;

    public bool isStart;

    public bool IsOK {
        get { return isStart == false; }
    }

    public void StartBonusGame() {
        if (isStart) return;
        isStart = true;
        btnBonusBack.interactable = false;
        btnBonusStart.interactable =false;
        StartCoroutine(StartGame());
    }

    public void BackBonusGame() {
        if (isStart) return;
        check.transform.parent.gameObject.SetActive(false);
    }

    IEnumerator StartGame() {
        minx = -477;
        float timer = 0;
        // These are the integer Range overloads, so s is 200 to 399 and t is 7 to 10; with t = 8
        // the reel spins for about eight seconds.
        float s = UnityEngine.Random.Range(200, 400);
        float speed = 0;
        int t = UnityEngine.Random.Range(7, 11);
        while (timer <= t) {
            // Yielding a plain value resumes the coroutine on the next frame.
            yield return 1f;
            timer += Time.deltaTime;
            speed = (ac.Evaluate(timer / t) - 1) * s;
            //滚动
            for (int i = 0; i < imgBonus.Length; i++) {
                imgBonus[i].rectTransform.Translate(Vector3.left * Time.deltaTime * speed);
            }
            //移动前面的图片
            for (int i = 0; i < imgBonus.Length; i++) {
                // An image past minx moves to the right of its left neighbour, and image 0 moves
                // to the right of the last image. The spacing is image 0's width, so all images
                // are taken to be equally wide.
                if (imgBonus[i].rectTransform.localPosition.x <= minx) {
                    if (i == 0) {
                        imgBonus[0].rectTransform.localPosition = new Vector3(imgBonus[imgBonus.Length - 1].rectTransform.localPosition.x + imgBonus[0].rectTransform.sizeDelta.x, imgBonus[0].rectTransform.localPosition.y, imgBonus[0].rectTransform.localPosition.z);
                    } else {
                        imgBonus[i].rectTransform.localPosition = new Vector3(imgBonus[i - 1].rectTransform.localPosition.x + imgBonus[0].rectTransform.sizeDelta.x, imgBonus[i - 1].rectTransform.localPosition.y, imgBonus[i - 1].rectTransform.localPosition.z);
                    }
                }
            }
        }
        Check();
    }

    public void Check() {
        int index = 0;
        for (int i = 0; i < imgBonus.Length; i++) {
            // The strict comparison keeps the lower index on a tie.
            if (Vector3.Distance(check.transform.position, imgBonus[i].transform.position) < Vector3.Distance(check.transform.position, imgBonus[index].transform.position)) {
                index = i;
            }
        }
        ShowAward(imgBonus[index].rectTransform);
    }

    public void ShowAward(RectTransform rct) {
        StartCoroutine(AwardAnimation(rct));
    }

    IEnumerator AwardAnimation(RectTransform rct) {
        check.gameObject.SetActive(false);
        rct.SetAsLastSibling();
        Vector3 oldPos = rct.position;
        Vector3 tempPos = check.transform.position;
        Vector3 tempScale = Vector3.one;
        float timer = 0;
        while (timer < 5f) {
            yield return 1f;
            timer += Time.deltaTime;
            if (timer <= 2) {
                if (timer < 0.5f) {
                    rct.position = Vector3.Lerp(oldPos, tempPos, timer * 2);
                }
                // Scale follows ac2 doubled over the first 2 s and keeps its last value until 4.5
                // s.
                tempScale.x = ac2.Evaluate(timer / 2) * 2f;
                tempScale.y = ac2.Evaluate(timer / 2) * 2f;
                rct.localScale = tempScale;
            }
            if (timer > 4.5) {
                // The fraction runs from 0 at 4.5 s to 1 at 5 s, so 4.75 s is halfway. The final
                // pass has timer at 5 or more, where Lerp clamps, so position and scale land
                // exactly back.
                rct.position = Vector3.Lerp(tempPos, oldPos, (timer - 4.5f) * 2);
                rct.localScale = Vector3.Lerp(rct.localScale, Vector3.one, (timer - 4.5f) * 2);
            }
        }
        isStart = false;
        check.gameObject.SetActive(true);
        btnBonusBack.interactable = true;
        btnBonusStart.interactable = true;
    }

}
