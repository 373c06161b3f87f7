/*
 * Hides its GameObject once its timer passes one second, then resets the timer so the next
 * activation waits a full second again.
 */
using UnityEngine;

public class CoinPartic : MonoBehaviour {

    float timer;
	void Update () {
        timer += Time.deltaTime;
        if (timer > 1)
        {
            timer = 0;
            gameObject.SetActive(false);
        }
    }
}
