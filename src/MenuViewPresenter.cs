/*
 * Runs the main menu: the play, more and exit buttons, the opening gift panel, and the async load
 * of the Garage scene. Awake also sets how the parent CanvasScaler matches the screen.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;

public class MenuViewPresenter : PanelBase<MenuViewPresenter>
{
    public Button btnMore;
    public Button btnPlay;
    public Button btnExit;


    public GameObject go;
    public BigGiftPanel bigGiftPanel;

    private AsyncOperation operation;

    protected override void Awake ()
    {
        base.Awake ();
        RegisterBtn (btnMore, OnBtnMoreClick);
        RegisterBtn (btnPlay, OnBtnPlayClick);
        RegisterBtn (btnExit, OnBtnExitClick);

        // Screens narrower than the 854x480 design aspect (about 1.78) match width (0), and all
        // others match height (1). For example, 1024x768 gives 1.33, so width is matched;
        // 2340x1080 gives about 2.17, so height is matched.
        float w = 854;
        float h = 480;
        float width = 0;
        float height = 0;
        float cha = 0;
        width = Screen.width;
        height = Screen.height;
        float designAspect = w / h;
        float screenAspect = width / height;
        if (screenAspect < designAspect)
        {
            cha = designAspect / screenAspect;
        }
        // Requires a CanvasScaler on the parent transform.
        var CanvasScaler = transform.parent.GetComponent<CanvasScaler> ();
        if (cha == 0)
        {
            CanvasScaler.matchWidthOrHeight = 1;
        }
        else
        {
            CanvasScaler.matchWidthOrHeight = 0;
        }

    }

    void Start ()
    {
        AppManager.GameStart ();
        ShowPanel ();
        // Restores normal speed in case an earlier scene left the time scale at another value.
        Time.timeScale = 1;
        // The daily offer shows once per launch at most.
        bigGiftPanel.gameObject.SetActive (PlayerManager.Instance.showOpenGift);
        PlayerManager.Instance.showOpenGift = false;
    }

    void OnBtnMoreClick ()
    {
        ShareViewPresenter.Instance.ShowPanelAndMore ();
    }

    void OnBtnPlayClick ()
    {
        SoundManager.Instance.PlayAudio ("ButtonClick");
        // go is shown, while the menu and the exit button are hidden during the load.
        go.SetActive (true);
        UIGameObject.SetActive (false);
        btnExit.gameObject.SetActive(false);
        StartCoroutine (AsyncLoading ());

    }



    IEnumerator AsyncLoading ()
    {
        operation = SceneManager.LoadSceneAsync ("Garage");
        // With activation allowed, the Garage scene switches in as soon as it finishes loading;
        // the two-second wait holds only this coroutine, not the scene switch.
        operation.allowSceneActivation = true;
        yield return new WaitForSeconds (2);
        yield return operation;
    }

    void OnBtnExitClick ()
    {
        SoundManager.Instance.PlayAudio ("ButtonClick");
        // The share panel's ShowPanel is passed as the callback for AppManager.ExitGame.
        AppManager.ExitGame (ShareViewPresenter.Instance.ShowPanel);
    }

    void OnBtnRankClick ()
    {
        SoundManager.Instance.PlayAudio ("ButtonClick");
    }

    void OnBtnLevelClick ()
    {
        SoundManager.Instance.PlayAudio ("ButtonClick");
    }

    public void ShowPanel ()
    {
        UIGameObject.SetActive (true);
        SoundManager.Instance.PlayBGM ("BGM0");
    }
}
