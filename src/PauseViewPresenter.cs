/*
 * Pauses and resumes gameplay and edits settings mid-run. Pause freezes time and silences every
 * audio source except the button one. ShowPanel then fills the view from SetManager. Resuming is
 * two steps: HidePanel hides the view and gives Resume to pauseAni, which calls it back to restore
 * time and audio. Setting changes are written to SetManager and applied to the running game at
 * once. Quit and restart turn audio back on and reset time before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseViewPresenter : PanelBase<PauseViewPresenter> {

    #region

    public PauseAni pauseAni;

    public Button btnResume;
    public Button btnQuit;

    public Button btnShowSet;

    public Button btnGame1;
    public Button btnGame2;

    public Button btnRestart;

    public Button btnMirrors;
    public Button btnLevel;
    public Button btnRank;

    public Button btnSound;
    public Button btnCloseSet;

    public Image imgSet;
    public Image imgPause;

    public Image imgonmirrors;
    public Image imgoffmirrors;

    public Image imgoffsound;
    public Image imgonsound;

    public Dropdown dropCamera;
    public Dropdown dropControl;
    public Dropdown dropGAS;

    public GameObject Reminder;

    public GameObject tsHighSpeed;
    public GameObject tsOverTake;
    public GameObject tsOverTakeCombo;
    public GameObject tsErrorRoad;


    #endregion

    protected override void Awake() {
        base.Awake();

        // Replacing each event drops any listeners set in the Inspector, so only these handlers
        // run. Assigning value in ShowPanel raises them whenever the value changes, which
        // reapplies the stored settings.
        dropCamera.onValueChanged = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged.AddListener(DropCameraChange);
        dropControl.onValueChanged = new Dropdown.DropdownEvent();
        dropControl.onValueChanged.AddListener(DropControlChange);
        dropGAS.onValueChanged = new Dropdown.DropdownEvent();
        dropGAS.onValueChanged.AddListener(DropGAS);

        RegisterBtn(btnResume, ResumeGame);
        RegisterBtn(btnQuit, OnBtnQuitClick);
        RegisterBtn(btnShowSet, OnBtnShowSetClick);
        RegisterBtn(btnRestart, OnBtnRestartClick);
        RegisterBtn(btnMirrors, OnBtnMirrorsClick);
        RegisterBtn(btnSound, OnBtnSoundClick);
        RegisterBtn(btnCloseSet, OnBtnCloseSetClick);

        // 适配
        float width = 854;
        float height = 480;
        float x = 0f;
        float y = 0f;
        // The design resolution is 854x480, an aspect of about 1.779. A 4:3 screen (1.333) is
        // narrower, so value becomes about 1.33 and the scaler matches width (0). An equal or
        // wider screen leaves value at 0 and matches height (1).
        x = Screen.width ;
        y = Screen.height ;
        float designAspect = width / height;
        float screenAspect = x / y;

        float value = 0f;
        if (screenAspect < designAspect) {
            value = designAspect / screenAspect;
        }
        // The panel's parent must carry a CanvasScaler, because cs is used without a check.
        CanvasScaler cs = transform.parent.GetComponent<CanvasScaler>();
        if (value == 0) {
            cs.matchWidthOrHeight = 1;
        } else {
            cs.matchWidthOrHeight = 0f;
        }
    }

    /// <summary>
    /// Resets timeScale first because pausing set it to 0, and that value survives scene loads.
    /// True opens the garage scene; false reloads the current scene.
    /// </summary>
    private void LoadScene(bool b) {
        Time.timeScale = 1;
        if (b) {
            SceneManager.LoadScene(GameMgr.Instance.garageName);
        } else {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    /// <summary>
    /// Leaving settings returns to the pause view and reapplies the chosen control scheme.
    /// </summary>
    private void OnBtnCloseSetClick() {
        SoundManager.Instance.PlayAudio("ButtonClick");
        imgSet.gameObject.SetActive(false);
        imgPause.gameObject.SetActive(true);
        SetDefController();
    }

    private void OnBtnMirrorsClick() {
        SoundManager.Instance.PlayAudio("ButtonClick");
        SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;
        UpdateMirrors(SetManager.Instance.UseMirrors);

    }

    /// <summary>
    /// Only hides the view. Time and audio come back when pauseAni calls Resume.
    /// </summary>
    private void ResumeGame() {
        HidePanel();
    }

    /// <summary>
    /// Turns back on the audio sources that Pause disabled before leaving for the garage.
    /// </summary>
    private void OnBtnQuitClick() {
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++) {
            audios[i].enabled = true;
        }
        LoadScene(true);
    }

    private void OnBtnShowSetClick() {
        SoundManager.Instance.PlayAudio("ButtonClick");
        imgSet.gameObject.SetActive(true);
        imgPause.gameObject.SetActive(false);
    }

    private void OnBtnRestartClick() {
        SoundManager.Instance.PlayAudio("ButtonClick");
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++) {
            audios[i].enabled = true;
        }
        LoadScene(false);
    }

    private void OnBtnSoundClick() {
        SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
        UpdateSound(SetManager.Instance.SoundMute);
    }

    /// <summary>
    /// True means muted: the off icon is shown and the on icon is hidden.
    /// </summary>
    private void UpdateSound(bool b) {
        if (b) {
            imgoffsound.gameObject.SetActive(true);
            imgonsound.gameObject.SetActive(false);

        } else {
            imgoffsound.gameObject.SetActive(false);
            imgonsound.gameObject.SetActive(true);
        }
    }

    private void UpdateMirrors(bool b) {
        if (b) {
            imgonmirrors.gameObject.SetActive(true);
            imgoffmirrors.gameObject.SetActive(false);
        } else {
            imgonmirrors.gameObject.SetActive(false);
            imgoffmirrors.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Maps ControlType to an input scheme: 0 is tilt, 1 is buttons, 2 is wheel. Any other value
    /// leaves the current scheme. Only the wheel scheme sets wheelControl to true.
    /// </summary>
    public void SetDefController() {
        switch (SetManager.Instance.ControlType) {
            case 0:
                SetTiltController();
                break;
            case 1:
                SetButtonController();
                break;
            case 2:
                SetWheelController();
                break;
        }
    }

    private void SetMirrorsAndSound() {
        UpdateSound(SetManager.Instance.SoundMute);
        UpdateMirrors(SetManager.Instance.UseMirrors);
    }

    private void SetTiltController() {
        GameMgr.Instance.GameController.lineCarControl.wheelControl = false;
        InputSystem.Instance.SwitchController(0);

    }

    private void SetWheelController() {
        GameMgr.Instance.GameController.lineCarControl.wheelControl = true;
        InputSystem.Instance.SwitchController(2);
    }

    private void SetButtonController() {
        GameMgr.Instance.GameController.lineCarControl.wheelControl = false;
        InputSystem.Instance.SwitchController(1);
    }

    /// <summary>
    /// Freezes time and fills the view from SetManager. Audio is silenced separately by Pause,
    /// which OnApplicationFocus runs first.
    /// </summary>
    public void ShowPanel() {
        Time.timeScale = 0.0F;
        UIGameObject.SetActive(true);
        imgPause.gameObject.SetActive(true);
        SetDefController();
        SetMirrorsAndSound();
        UpdatePauseInfo((int)GameMgr.Instance.GameController.score, GameMgr.Instance.GameController.distance, GameMgr.Instance.GameController.miss, GameMgr.Instance.GameController.highSpeedAll);

        dropCamera.value = SetManager.Instance.CameraType;
        dropControl.value = SetManager.Instance.ControlType;
        // GAS on maps to option 0 and off to option 1, the same mapping DropGAS reads back.
        if (SetManager.Instance.GAS) {
            dropGAS.value = 0;
        } else {
            dropGAS.value = 1;
        }
    }

    /// <summary>
    /// Keeps SoundManager's button source enabled so that clicks on the pause view still make a
    /// sound.
    /// </summary>
    public void Pause() {
        PanelBase<GameViewPresenter>.Instance.HidePanel();
        Time.timeScale = 0.0F;
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++) {
            if (audios[i] == SoundManager.Instance.btnAudioSource) {
                audios[i].enabled = true;
            } else {
                audios[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// Disabling a source stopped its playback, so looping sources are started again with Play.
    /// One-shot sources are only re-enabled.
    /// </summary>
    public void Resume() {
        PanelBase<GameViewPresenter>.Instance.ShowPanel();

        Time.timeScale = 1.0F;
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++) {
            audios[i].enabled = true;
            if (audios[i].loop) {
                audios[i].Play();
            }
        }
    }

    public void HidePanel() {
        UIGameObject.SetActive(false);
        // Resume runs only when pauseAni invokes this callback, so the game stays frozen until
        // then.
        pauseAni.Show(Resume);
    }

    public void DropControlChange(int i) {
        SetManager.Instance.ControlType = i;
        SetDefController();
    }

    private void DropGAS(int i) {
        if (i == 0) {
            SetManager.Instance.GAS = true;
        } else {
            SetManager.Instance.GAS = false;

        }

    }

    /// <summary>
    /// Stores the choice, and indices 0 to 3 move the camera to the parent with the same number.
    /// Any other index is still saved to CameraType and currentCameraParentIndex but leaves the
    /// camera where it is.
    /// </summary>
    public void DropCameraChange(int i) {
        SetManager.Instance.CameraType = i;

        switch (i) {
            case 0:
                GameMgr.Instance.GameController.SetCameraParent(0);
                break;
            case 1:
                GameMgr.Instance.GameController.SetCameraParent(1);
                break;
            case 2:
                GameMgr.Instance.GameController.SetCameraParent(2);
                break;
            case 3:
                GameMgr.Instance.GameController.SetCameraParent(3);
                break;
        }


        GameMgr.Instance.GameController.currentCameraParentIndex = i;
    }

    public void UpdatePauseInfo(int score, float dis, int miss, float high) {
    }

    /// <summary>
    /// Spawns the reminder under the panel's parent, so it shows while this view stays hidden, then
    /// pauses the game behind it.
    /// </summary>
    public void CreateReminder() {

        GameObject go = Instantiate(Reminder, UIGameObject.transform.parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        Pause();
    }

    /// <summary>
    /// Picks the tip prefab by kind, spawns it at the origin under the panel's parent, then pauses
    /// the game.
    /// </summary>
    public void CreateFristTs(TStype ts) {

        GameObject prefab = null;

        switch (ts) {
            case TStype.HighSpeed:
                prefab = tsHighSpeed;
                break;
            case TStype.OverTake:
                prefab = tsOverTake;

                break;
            case TStype.OverTakeCombo:
                prefab = tsOverTakeCombo;
                break;
            case TStype.ErrorRoad:
                prefab = tsErrorRoad;
                break;
        }

        GameObject go = Instantiate(prefab, UIGameObject.transform.parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;

        Pause();
    }

    void OnApplicationFocus() {
        // Pauses only during a run that has started and not ended, while the game-over panel is
        // hidden. GameController is checked for null first, since it is read in the same
        // condition.
        if (GameMgr.Instance.GameController != null && !GameMgr.Instance.GameController.over && GameMgr.Instance.GameController.start && !PanelBase<OverViewPresenter>.Instance.UIGameObject.activeSelf) {
            Pause();
            ShowPanel();

        }

    }
}
