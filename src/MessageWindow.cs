/*
 * A single message window with two modes: a dialog whose free button plays an ad that grants
 * coins, and a plain text message. Init must run before the other methods. It sets Instance, hides
 * the window and wires both buttons. The free button hands the ad call the IGetCoinsUpdate stored
 * by the latest ShowMessageTangKuang call, so the coin refresh reaches whoever opened the dialog.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MessageWindow : MonoBehaviour {

    public static MessageWindow Instance;

    [Header("弹窗")]
    public GameObject tanchang;
    public Text txtMessageTanKuang;
    public Button btnFree;
    public Button btnCanel;

    [Header("吐丝")]
    public GameObject tusi;
    public Text txtMessageTuSi;
    IGetCoinsUpdate iGetCoinsUpdate;
    public void Init() {
        Instance = this;
        gameObject.SetActive(false);
        btnCanel.onClick.AddListener(Hide);
        // The lambda reads the field when the button is clicked, not when it is registered, so it
        // uses the latest receiver, or null if the dialog was never opened.
        btnFree.onClick.AddListener(() => {
            GameContext.gameContext.WatchVedio(AdGetType.GetCoinInGrage, null, iGetCoinsUpdate);
        });
    }

    public void ShowMessageTangKuang(UnityAction action, IGetCoinsUpdate iGetCoinsUpdate) {
        this.iGetCoinsUpdate = iGetCoinsUpdate;
        gameObject.SetActive(true);

        tusi.gameObject.SetActive(false);
        tanchang.gameObject.SetActive(true);

        // The action runs only after the dialog is visible, so it can update the dialog's
        // contents.
        if (action != null) {
            action();
        }
    }

    public void ShowMessageTusi(string mes) {
        gameObject.SetActive(true);

        tusi.gameObject.SetActive(true);
        tanchang.gameObject.SetActive(false);

        txtMessageTuSi.text = mes;

        gameObject.SetActive(true);

    }

    /// <summary>
    /// Turns the dialog part off as well, so the next ShowMessageTusi starts with only the text
    /// message showing.
    /// </summary>
    public void Hide(){
        tanchang.SetActive(false);
        gameObject.SetActive(false);
    }
}
