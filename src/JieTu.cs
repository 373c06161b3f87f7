/*
 * Freezes the game for a snapshot view. On Awake it sets time scale to 0, detaches the parent rig
 * and copies the game camera's pose onto it, then hides that camera and the game view's canvas
 * root. The continue button undoes this: it restores the camera and view, destroys the panel, the
 * Move object and the rig, and sets time scale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class JieTu : MonoBehaviour {



    public Button btnContinue;
    public GameObject parent;

    public Move move;

    public void Awake () {
        parent.transform.parent = null;
        Time.timeScale = 0;
        parent.transform.position = GameMgr.Instance.GameController.lineCarControl.cameraTransform.position;
        parent.transform.rotation = GameMgr.Instance.GameController.lineCarControl.cameraTransform.rotation;
        GameMgr.Instance.GameController.lineCarControl.cameraTransform.gameObject.SetActive (false);
        PanelBase<GameViewPresenter>.Instance.transform.parent.gameObject.SetActive (false);
        btnContinue.onClick.AddListener (OnBtnContinue);
       
    }

    // Use this for initialization
    void Start() {
        parent.transform.parent = null;
        parent.gameObject.SetActive(true);
    }

    void OnBtnContinue() {
        // Destroy takes effect at the end of the frame, so the lines after it still run.
        Destroy(gameObject);
        GameMgr.Instance.GameController.lineCarControl.cameraTransform.gameObject.SetActive(true);
        PanelBase<GameViewPresenter>.Instance.transform.parent.gameObject.SetActive(true);
        Destroy(move.gameObject);
        Destroy(parent);
        Time.timeScale = 1;
    }

}
