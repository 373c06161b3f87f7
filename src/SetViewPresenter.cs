/*
 * A garage settings panel. ShowSeting opens it and syncs the sound and mirror icons and the three
 * dropdowns from SetManager. Each change is written straight to SetManager, with no controller or
 * camera switch at this point. Closing the panel plays a click and reopens the cars panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetViewPresenter : PanelBase<SetViewPresenter> {

    public Button btnSound;
    public Button btnMirrors;
    public Button btnClose;

    public Image imgSet;

    public Image imgoffsound;
    public Image imgonsound;
    public Image imgonmirrors;
    public Image imgoffmirrors;

    public Dropdown dropCamera;
    public Dropdown dropControl;
    public Dropdown dropGas;

    public GameObject carContiner;

    protected override void Awake() {
        base.Awake();

        // Fresh events drop any listeners set in the Inspector. The value assignments in
        // ShowSeting raise these handlers when a value changes, which writes the same setting
        // back.
        dropCamera.onValueChanged = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged.AddListener(DropCameraChange);
        dropControl.onValueChanged = new Dropdown.DropdownEvent();
        dropControl.onValueChanged.AddListener(DropControlChange);
        dropGas.onValueChanged = new Dropdown.DropdownEvent();
        dropGas.onValueChanged.AddListener(DropGas);

        RegisterBtn(btnSound, OnBtnSoundClick);
        RegisterBtn(btnMirrors, OnBtnMirrorsClick);
        RegisterBtn(btnClose, HidePanel);
    }

    private void OnBtnSoundClick() {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // The mute flag flips before PlayBGM is called, so PlayBGM runs with the new state.
        SetManager.Instance.SoundMute = !SetManager.Instance.SoundMute;
        UpdateSound(SetManager.Instance.SoundMute);
        SoundManager.Instance.PlayBGM();
    }

    private void OnBtnMirrorsClick() {
        SoundManager.Instance.PlayAudio("ButtonClick");
        SetManager.Instance.UseMirrors = !SetManager.Instance.UseMirrors;
        UpdateMirrors(SetManager.Instance.UseMirrors);

    }

    private void DropControlChange(int i) {
        SetManager.Instance.ControlType = i;
    }

    private void DropCameraChange(int i) {
        SetManager.Instance.CameraType = i;
    }

    /// <summary>
    /// Option 0 turns GAS on and any other option turns it off, matching how ShowSeting picks the
    /// value.
    /// </summary>
    private void DropGas(int i) {
        if (i == 0) {
            SetManager.Instance.GAS = true;
        } else {
            SetManager.Instance.GAS = false;

        }
    }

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

    private void ShowSetWindow() {

        UIGameObject.SetActive(true);
        imgSet.gameObject.SetActive(true);
    }

    /// <summary>
    /// Leaving settings always returns to the cars panel.
    /// </summary>
    private void HidePanel() {
        SoundManager.Instance.PlayAudio("ButtonClick");
        UIGameObject.SetActive(false);
        PanelBase<CarsViewPresenter>.Instance.ShowPanel();
    }

    /// <summary>
    /// Opens the window first, then fills the controls from the stored settings.
    /// </summary>
    public void ShowSeting() {
        ShowSetWindow();
        UpdateSound(SetManager.Instance.SoundMute);
        UpdateMirrors(SetManager.Instance.UseMirrors);

        dropCamera.value = SetManager.Instance.CameraType;
        dropControl.value = SetManager.Instance.ControlType;
        if (SetManager.Instance.GAS) {
            dropGas.value = 0;
        } else {
            dropGas.value = 1;
        }
    }
}
