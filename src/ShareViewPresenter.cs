/*
 * One panel serves two uses. ShowPanel shows a QUIT prompt whose yes button closes the
 * application. ShowPanelAndMore shows the same panel, then hides yes and no and retitles it MORE.
 * The close and no buttons both hide it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareViewPresenter : PanelBase<ShareViewPresenter> {

    public Button btnGame1;
    public Button btnGame2;

    public Button btnClose;

    public Button btnYes;
    public Button btnNo;

    public Text txtTitle;

    private static RegisterNull sh;

    protected override void Awake() {
        base.Awake();

        RegisterBtn(btnNo, HidePanel);
        RegisterBtn(btnClose, HidePanel);

        RegisterBtn(btnYes, Application.Quit);
    }

    /// <summary>
    /// ShowPanel turns yes and no on, so HideYesNo must come after it for the MORE view to stick.
    /// </summary>
    public void ShowPanelAndMore() {
        ShowPanel();
        HideYesNo();
    }

    public void ShowPanel() {
        UIGameObject.SetActive(true);
        ShowYesNo();
    }

    public void ShowYesNo() {
        btnYes.gameObject.SetActive(true);
        btnNo.gameObject.SetActive(true);
        txtTitle.text = "QUIT";
    }

    public void HideYesNo() {
        btnYes.gameObject.SetActive(false);
        btnNo.gameObject.SetActive(false);
        txtTitle.text = "MORE";
    }

	public void HidePanel() {
        UIGameObject.SetActive(false);

    }
}
