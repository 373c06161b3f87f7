/*
 * Rate prompt: rate opens the rating, records that the prompt was shown and closes it, while
 * cancel closes it with a click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatePanel : MonoBehaviour {

    public Button btnRate;
    public Button btnCanel;

    private void Awake() {
        btnCanel.onClick.AddListener(() => {
            Destroy(gameObject);
            SoundManager.Instance.PlayAudio("ButtonClick");
        });
        btnRate.onClick.AddListener(() => {
            AppManager.RateGame();
            Destroy(gameObject);
            PlayerManager.Instance.RateShowed = true;
        });
    }
}
