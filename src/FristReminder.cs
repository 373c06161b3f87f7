/*
 * Shows a two-step first-play reminder. The input image appears on Start, and its OK button swaps
 * it for the control image. That image's OK button destroys the reminder and resumes the game
 * through the pause presenter.
 */
using UnityEngine;
using UnityEngine.UI;

public class FristReminder : MonoBehaviour {

    public Button btnInputOk;
    public Button btnControlOk;

    public Image imgReminderInput;
    public Image imgReminderControl;


    private bool showInput = false;
    private bool showControl = false;
    private float timer = 0;
    private float i = 0.5f;

    // Use this for initialization
    void Awake () {
        btnInputOk.onClick.AddListener(ShowControl);
        btnControlOk.onClick.AddListener(CloseReminder);

    }

    void Start()
    {
        ShowInput();
    }

    private void ShowInput()
    {
        showInput = true;
        showControl = false;

        imgReminderInput.gameObject.SetActive(true);
        imgReminderControl.gameObject.SetActive(false);
    }

    private void ShowControl()
    {
        timer = 0.5f;
        showInput = false;
        showControl = true;

        imgReminderInput.gameObject.SetActive(false);
        imgReminderControl.gameObject.SetActive(true);
    }

    private void CloseReminder()
    {
        // Destroy only takes effect at the end of the frame, so the Resume call after it still
        // runs.
        Destroy(this.gameObject);
        PauseViewPresenter.Instance.Resume();
    }

}
