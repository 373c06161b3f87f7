/*
 * A cross-promotion panel. One random index selects the icon, the picture and the store name that
 * the download button opens, so icons, xcs and tgNane must match in length and order.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopularizeViewPresenter : PanelBase<PopularizeViewPresenter> {

    public Button btnClose;
    public Button btnGame3;

    public Image TGIcon;
    public Image TGXc;
    public int index;

    public Sprite[] icons;
    public Sprite[] xcs;

    public string[] tgNane;

    protected override void Awake() {
        base.Awake();

        RegisterBtn(btnClose, () => {
            SoundManager.Instance.PlayAudio("ButtonClick");
            HidePanel();
        });

        RegisterBtn(btnGame3, OpenDownLoad);

    }

    public void ShowPanel(){

        // The counter rises on every call, so the panel appears on the first three calls only;
        // later calls return without showing it.
        GameMgr.Instance.tgcount++;
        if (  GameMgr.Instance.tgcount > 3){
            return;
        }
        index = Random.Range(0, icons.Length);
        TGIcon.sprite = icons[index];
        TGXc.sprite = xcs[index];
        UIGameObject.SetActive(true);
    }

    private void OpenDownLoad() {

        SoundManager.Instance.PlayAudio("ButtonClick");
        AppManager.OpenStorePage(tgNane[index]);
    }

    public void HidePanel() {
        UIGameObject.SetActive(false);
    }

}
