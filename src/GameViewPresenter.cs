/*
 * Runs the in-race control panel. The steering, throttle, brake and btnFull buttons report both
 * press and release, while horn, pause and camera act on a single click. Held buttons get an
 * EventTriggerListener in Awake. Every press or release reaches BtnAlways, which chooses the
 * action by the pressed GameObject's name and forwards it to InputSystem or GameController. SetGAS
 * swaps between a single combined button and a separate brake and throttle pair for two button
 * groups. Pausing silences scene audio and hands off to AppManager, with the pause panel as its
 * callback.
 */
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class GameViewPresenter : PanelBase<GameViewPresenter> {

    public Button btnJietu;

    public Button btnSteerLeft;
    public Button btnSteerRight;
    public Button btnFull;
    public Button btnBrakeW;
    public Button btnThrottleW;
    public Button btnBrakeG_gas;
    public Button btnBrakeG;
    public Button btnThrottleG;
    public Button btnThrottleA;
    public Button btnBrakeA;
    public Button btnBrakeA_gas;
    public Button btnHorn;
    public Button btnCamera;
    public Button btnPause;

    public Image imgFull;

    public GameObject jieTuObj;

    protected override void Awake()
    {
        base.Awake();
        // BtnAlways matches these buttons by GameObject name, so renaming one in the scene stops
        // its input without any error.
        AddEventAlways(btnSteerLeft);
        AddEventAlways(btnSteerRight);
        AddEventAlways(btnFull);
        AddEventAlways(btnBrakeW);
        AddEventAlways(btnThrottleW);
        AddEventAlways(btnBrakeG);
        AddEventAlways(btnBrakeG_gas);
        AddEventAlways(btnThrottleG);
        AddEventAlways(btnThrottleA);
        AddEventAlways(btnBrakeA_gas);
        AddEventAlways(btnBrakeA);
        RegisterBtn(btnHorn, OnBtnHornClick);
        RegisterBtn(btnPause, OnBtnPauseClick);
        RegisterBtn(btnCamera, OnBtnCameraClick);
    }

    void Start()
    {
        // btnJietu is wired up only when GameContext's isTest flag is set; otherwise it is hidden.
        if (GameContext.gameContext.isTest)
        {
            RegisterBtn(btnJietu, OnBtnJietuClick);
        }
        else
        {
            btnJietu.gameObject.SetActive(false);
        }
    }

    private void OnBtnJietuClick()
    {
        // The object is spawned under the UI root so it starts at that transform, then detached to
        // the scene root while keeping its world placement.
        Instantiate(jieTuObj, UIGameObject.transform).transform.parent = null;
    }

    void OnBtnHornClick()
    {
        GameMgr.Instance.GameController.CarHorn();
    }

    void OnBtnPauseClick()
    {
        UIGameObject.SetActive(false);
        SoundManager.Instance.PlayAudio("ButtonClick");
        HidePanel();
        // Disables every active AudioSource found in the scene except SoundManager's
        // btnAudioSource.
        AudioSource[] audios = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            if (audios[i] == SoundManager.Instance.btnAudioSource)
            {
                audios[i].enabled = true;
            }
            else
            {
                audios[i].enabled = false;
            }
        }
        // The pause panel is not shown here; its ShowPanel is passed as the callback for
        // AppManager.GamePause to invoke.
        AppManager.GamePause(PauseViewPresenter.Instance.ShowPanel);
    }

    void OnBtnCameraClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        GameMgr.Instance.GameController.SetCameraParent();
    }

    void AddEventAlways(Button btn)
    {
        // Each call adds another listener component, so calling it twice on one button would
        // attach two listeners.
        EventTriggerListener etl = btn.gameObject.AddComponent<EventTriggerListener>();
        etl.onDown = new EventTriggerListener.VoidDelegate(OnDownAlways);
        etl.onUp = new EventTriggerListener.VoidDelegate(OnUpAlways);
    }

    void AddEventDown(Button btn)
    {
        EventTriggerListener etl = btn.gameObject.AddComponent<EventTriggerListener>();
        etl.onDown = new EventTriggerListener.VoidDelegate(OnDownOnly);
    }

    public void UpdateImgFull(float f)
    {
        // The value is scaled by a tenth, so an f of 10 fills the gauge and 5 fills half;
        // Image.fillAmount clamps anything above 10 to full.
        imgFull.fillAmount = f * 0.10f;
    }

    public void SetGAS(int i, bool gas)
    {
        // Index 0 handles the G buttons and index 1 the A buttons; any other index changes
        // nothing. With gas set, the single combined _gas button replaces the separate brake and
        // throttle pair, and clearing gas restores the pair.
        switch (i)
        {
            case 0:
                if (gas)
                {
                    btnBrakeG_gas.gameObject.SetActive(true);
                    btnBrakeG.gameObject.SetActive(false);
                    btnThrottleG.gameObject.SetActive(false);
                }
                else
                {
                    btnBrakeG_gas.gameObject.SetActive(false);
                    btnBrakeG.gameObject.SetActive(true);
                    btnThrottleG.gameObject.SetActive(true);
                }
                break;
            case 1:
                if (gas)
                {
                    btnBrakeA_gas.gameObject.SetActive(true);
                    btnThrottleA.gameObject.SetActive(false);
                    btnBrakeA.gameObject.SetActive(false);
                }
                else
                {
                    btnBrakeA_gas.gameObject.SetActive(false);
                    btnThrottleA.gameObject.SetActive(true);
                    btnBrakeA.gameObject.SetActive(true);
                }
                break;
        }
    }

    void UseFull(bool flag)
    {
        // The flag is stored on the controller before CarFull is called with the same value.
        GameMgr.Instance.GameController.useFull = flag;
        GameMgr.Instance.GameController.CarFull(flag);
    }

    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
    }

    public void HidePanel()
    {
        UIGameObject.SetActive(false);
    }

    void BtnAlways(GameObject go, bool b)
    {
        // b is true on press and false on release, so each action stays on only while its button
        // is held. Names that are not listed are ignored.
        switch (go.name)
        {
            case "btnSteerLeft":
                // Steering writes the InputSystem flags directly, while brake and throttle go
                // through InputSystem methods.
                InputSystem.Instance.left = b;
                break;
            case "btnSteerRight":
                InputSystem.Instance.right = b;
                break;
            case "btnBrakeW":
                InputSystem.Instance.Brake(b);
                break;
            case "btnBrakeG":
                InputSystem.Instance.Brake(b);
                break;
            case "btnBrakeG_gas":
                InputSystem.Instance.Brake(b);
                break;
            case "btnBrakeA_gas":
                InputSystem.Instance.Brake(b);
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(b);
                break;
            case "btnBrakeA2":
                InputSystem.Instance.Brake(b);
                break;
            case "btnThrottleG":
                InputSystem.Instance.Accel(b);
                break;
            case "btnThrottleW":
                InputSystem.Instance.Accel(b);
                break;
            case "btnThrottleA":
                InputSystem.Instance.Accel(b);
                break;
            case "btnFull":
                UseFull(b);
                break;
        }
    }

    void OnUpAlways(GameObject go)
    {
        BtnAlways(go, false);
    }

    void OnDownAlways(GameObject go)
    {
        BtnAlways(go, true);
    }

    void OnDownOnly(GameObject go)
    {
        switch (go.name)
        {
            case "":
                break;

        }
    }



}
