/*
 * Runs the garage's map and mode selection panel. One panel holds two views, the map grid
 * (imgScene) and the mode list (imgType). Next moves from maps to modes; Back goes from modes to
 * maps, and from maps back to the car panel. Choices are written straight onto
 * MapManager.Instance.currentMap, and highlight images are reparented under the selected map and
 * mode buttons to mark them. Locked maps show an overlay that unlocks them for coins or watched
 * ads. Play runs a color transition before AppManager loads the race, and button rest positions
 * cached in Start let ShowScene and ShowType slide the buttons in.
 */
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class MapViewPresenter : PanelBase<MapViewPresenter>, IGetCoinsUpdate
{
    public Button btnMap0;
    public Button btnMap1;
    public Button btnMap2;
    public Button btnMap3;

    /// <summary>
    /// Rest positions of the map and mode buttons, read in Start; the slide-in animations return
    /// the buttons to these.
    /// </summary>
    private Vector3 btnMap0RctPos;
    private Vector3 btnMap1RctPos;
    private Vector3 btnMap2RctPos;
    private Vector3 btnMap3RctPos;

    private Vector3 btnType0RctPos;
    private Vector3 btnType1RctPos;
    private Vector3 btnType2RctPos;
    private Vector3 btnType3RctPos;

    public Button btnType0;
    public Button btnType1;
    public Button btnType2;
    public Button btnType3;
    public Button btnPlay;
    public Button btnNext;
    public Button btnBack;

    public Button btnLocked0;
    public Button btnLocked1;
    public Button btnLocked2;
    public Button btnLocked3;

    public Button btnGetFree;

    /// <summary>
    /// Indexed like MapManager.Instance.mapList: entry i is the lock overlay for map i, and its
    /// parent holds that map's MapUnLockAni.
    /// </summary>
    public Button[] btnLockeds;


    public Image imgScene;
    public Image imgType;
    public Image imgMapbg;
    public Image imgMapbg2;

    public Text txtBiaoTi;
    public Text txtPlayerCoin;
    /// <summary>
    /// One price label per map for each unlock method; UpdateMapinfo hides the groups that don't
    /// match the map's unlock type.
    /// </summary>
    public Text[] txtMapPricesCoin;
    public Text[] txtMapPricesAd;
    public Text[] txtMapPricesIap;
    /// <summary>
    /// UpdateTextScore writes only the first three entries.
    /// </summary>
    public Text[] txtTypeScores;


    public GameObject carContatiner;
    public GameObject load;

    PositionAni positionAni;
    PositionAni positionPlayAni;

    public ColorAni colorAni;

    protected override void Awake()
    {
        base.Awake();
        // The index registered with each button picks the map, mode or lock it acts on, so button
        // order must match the map list and the mode order.
        RegisterBtn(btnMap0, SelectedMap, 0);
        RegisterBtn(btnMap1, SelectedMap, 1);
        RegisterBtn(btnMap2, SelectedMap, 2);
        RegisterBtn(btnMap3, SelectedMap, 3);
        RegisterBtn(btnType0, SelectedType, 0);
        RegisterBtn(btnType1, SelectedType, 1);
        RegisterBtn(btnType2, SelectedType, 2);
        RegisterBtn(btnType3, SelectedType, 3);
        RegisterBtn(btnPlay, OnBtnPlayClick);
        RegisterBtn(btnNext, OnBtnNextClick);
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnLocked0, UnLockedMap, 0);
        RegisterBtn(btnLocked1, UnLockedMap, 1);
        RegisterBtn(btnLocked2, UnLockedMap, 2);
        RegisterBtn(btnLocked3, UnLockedMap, 3);
        RegisterBtn(btnGetFree, OnBtnGetFreeClick);
    }

    void Start()
    {
        // Captured in Start, not Awake; an animated ShowScene or ShowType called before Start
        // would offset from zero vectors.
        btnMap0RctPos = btnMap0.transform.localPosition;
        btnMap1RctPos = btnMap1.transform.localPosition;
        btnMap2RctPos = btnMap2.transform.localPosition;
        btnMap3RctPos = btnMap3.transform.localPosition;

        btnType0RctPos = btnType0.transform.localPosition;
        btnType1RctPos = btnType1.transform.localPosition;
        btnType2RctPos = btnType2.transform.localPosition;
        btnType3RctPos = btnType3.transform.localPosition;


        // Both buttons must carry a PositionAni component, which is played after the slide-in.
        positionAni = btnNext.GetComponent<PositionAni>();
        positionAni.Init();

        positionPlayAni = btnPlay.GetComponent<PositionAni>();
        positionPlayAni.Init();

        UpdateMapinfo();
    }

    void OnBtnGetFreeClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");

        // No completion callback is given; the panel is passed as the IGetCoinsUpdate receiver
        // instead.
        GameContext.gameContext.WatchVedio(AdGetType.GetCoinInGrage, null, this);

    }

    void OnBtnPlayClick()
    {
        SoundManager.Instance.PlayAudio("PlayClick");
        // Disabling these Button components blocks their clicks while the transition and load run;
        // this code does not re-enable them.
        btnGetFree.enabled = false;
        btnBack.enabled = false;
        // The load starts only when the color animation finishes, and Load is handed to
        // AppManager.LoadGame as a callback.
        colorAni.Show(() => { AppManager.LoadGame(Load); });
    }

    void OnBtnNextClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        ShowType(true);
    }
    void OnBtnBackClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // From the mode view, Back returns to the map view. From the map view it leaves the panel,
        // and HidePanel itself already shows the car panel.
        if (imgType.gameObject.activeSelf)
        {
            imgScene.gameObject.SetActive(true);
            txtBiaoTi.text = "MAP SELECTION";
            imgType.gameObject.SetActive(false);
        }
        else
        {
            HidePanel();
            CarsViewPresenter.Instance.ShowPanel();
        }

    }


    void UnLockedMap(int i)
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // Only ad and coin unlocks are handled; clicking the lock of a map with any other unlock
        // type does nothing.
        switch (MapManager.Instance.mapList[i].unLockType)
        {
            case UnLockType.Ads:
                // Each watched ad raises AdNum, and the map unlocks once its Price reads zero or
                // below after that increment. Otherwise UpdateMapinfo refreshes the labels to show
                // the new Price.
                GameContext.gameContext.WatchVedio(AdGetType.GetMap, () => {
                    MapManager.Instance.mapList[i].AdNum++;
                    if (MapManager.Instance.mapList[i].Price <= 0)
                    {
                        MapManager.Instance.mapList[i].Locked = false;
                        MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
                        btnLockeds[i].transform.gameObject.SetActive(false);
                        // The unlock animation lives on the lock button's parent, the same object
                        // UpdateMapinfo collapses for unlocked maps.
                        btnLockeds[i].transform.parent.gameObject.GetComponent<MapUnLockAni>().Show();
                        UpdateMapbg();
                    }
                    else
                    {
                        UpdateMapinfo();
                    }
                }, null);
                break;
            case UnLockType.Coin:
                // Price is truncated to an int for the purchase. GetCoins reports whether the
                // player could pay, and only then is the map unlocked and selected.
                if (PlayerManager.Instance.GetCoins((int)MapManager.Instance.mapList[i].Price))
                {
                    MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
                    MapManager.Instance.currentMap.Locked = false;
                    btnLockeds[i].transform.gameObject.SetActive(false);
                    btnLockeds[i].transform.parent.gameObject.GetComponent<MapUnLockAni>().Show();
                    UpdateCoins(false);
                    UpdateMapbg();
                    SoundManager.Instance.PlayAudio("buy");
                }
                else
                {
                    // When there are not enough coins, a message window is shown and this panel is
                    // passed along to it.
                    MessageWindow.Instance.ShowMessageTangKuang(null, this);
                }
                break;
        }
    }

    void SelectedMap(int i)
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // Locked maps cannot be selected, though the click sound still plays.
        if (MapManager.Instance.mapList[i].Locked)
        {
            return;
        }
        else
        {
            MapManager.Instance.currentMap = MapManager.Instance.mapList[i];
            UpdateMapbg();
        }
    }

    void UpdateMapbg()
    {
        // Moves the highlight under the button for the current map's Id. Assigning
        // transform.parent keeps the world position, so localPosition is reset afterward to put
        // the highlight at the new parent's origin. An Id outside 0 to 3 leaves the parent
        // unchanged.
        switch (MapManager.Instance.currentMap.Id)
        {
            case 0:
                imgMapbg.transform.parent = btnMap0.transform;
                break;
            case 1:
                imgMapbg.transform.parent = btnMap1.transform;
                break;
            case 2:
                imgMapbg.transform.parent = btnMap2.transform;
                break;
            case 3:
                imgMapbg.transform.parent = btnMap3.transform;
                break;
        }
        imgMapbg.transform.localPosition = Vector3.zero;
    }

    void UpdateMapbg2()
    {
        // Same reparenting as UpdateMapbg, keyed by the current map's mode: One, Two, Timer and No
        // map to btnType0 through btnType3.
        switch (MapManager.Instance.currentMap.type)
        {
            case ModeType.One:
                imgMapbg2.transform.parent = btnType0.transform;
                break;
            case ModeType.Two:
                imgMapbg2.transform.parent = btnType1.transform;
                break;
            case ModeType.Timer:
                imgMapbg2.transform.parent = btnType2.transform;
                break;
            case ModeType.No:
                imgMapbg2.transform.parent = btnType3.transform;
                break;
        }
        imgMapbg2.transform.localPosition = Vector3.zero;
    }

    void SelectedType(int i)
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // The mode is stored on the current map object, so each map in mapList keeps its own mode
        // choice.
        switch (i)
        {
            case 0:
                MapManager.Instance.currentMap.type = ModeType.One;
                break;
            case 1:
                MapManager.Instance.currentMap.type = ModeType.Two;
                break;
            case 2:
                MapManager.Instance.currentMap.type = ModeType.Timer;
                break;
            case 3:
                MapManager.Instance.currentMap.type = ModeType.No;
                break;
        }
        UpdateMapbg2();
    }


    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        // The car container and the car panel are hidden while maps are shown; HidePanel restores
        // both.
        carContatiner.SetActive(false);
        CarsViewPresenter.Instance.HidePanel();
    }


    public void HidePanel()
    {
        UIGameObject.SetActive(false);
        carContatiner.SetActive(true);
        CarsViewPresenter.Instance.ShowPanel();
    }

    public void ShowScene(bool showAni)
    {
        txtBiaoTi.text = "MAP SELECTION";
        UpdateCoins(false);
        UpdateMapbg();
        imgScene.gameObject.SetActive(true);
        imgType.gameObject.SetActive(false);

        if (showAni)
        {
            // Screen.width / 2 is integer division, and offset.x is negative, so subtracting it
            // moves each button right by half the screen width. At 1280 wide, left is -640, and a
            // button resting at x 100 starts at 740, then slides back over 0.3 seconds.
            float left = -Screen.width / 2;
            Vector3 offset = new Vector3(left, 0, 0);
            btnMap0.transform.localPosition = btnMap0RctPos - offset;
            btnMap1.transform.localPosition = btnMap1RctPos - offset;
            btnMap2.transform.localPosition = btnMap2RctPos - offset;
            btnMap3.transform.localPosition = btnMap3RctPos - offset;

            UIAnimation.Instance.TransfromPosition(btnMap0.transform, btnMap0.transform.localPosition, btnMap0RctPos, 0.3f);
            // Delays of 0, 0.01, 0.03 and 0.05 seconds stagger the four buttons.
            UIAnimation.Instance.TransfromPosition(btnMap1.transform, btnMap1.transform.localPosition, btnMap1RctPos, 0.3f, 0.01f);
            UIAnimation.Instance.TransfromPosition(btnMap2.transform, btnMap2.transform.localPosition, btnMap2RctPos, 0.3f, 0.03f);
            UIAnimation.Instance.TransfromPosition(btnMap3.transform, btnMap3.transform.localPosition, btnMap3RctPos, 0.3f, 0.05f);
            positionAni.Show();
        }
    }

    public void ShowType(bool showAni)
    {

        txtBiaoTi.text = "MODE SELECTION";

        // Scores and the mode highlight are refreshed each time the mode view opens.
        UpdateTextScore();
        UpdateMapbg2();
        imgType.gameObject.SetActive(true);
        imgScene.gameObject.SetActive(false);

        if (showAni)
        {

            // Same half-screen slide-in as ShowScene, applied to the mode buttons and ending with
            // the Play button's PositionAni instead of Next's.
            float left = -Screen.width / 2;
            Vector3 offset = new Vector3(left, 0, 0);
            btnType0.transform.localPosition = btnType0RctPos - offset;
            btnType1.transform.localPosition = btnType1RctPos - offset;
            btnType2.transform.localPosition = btnType2RctPos - offset;
            btnType3.transform.localPosition = btnType3RctPos - offset;

            UIAnimation.Instance.TransfromPosition(btnType0.transform, btnType0.transform.localPosition, btnType0RctPos, 0.3f);
            UIAnimation.Instance.TransfromPosition(btnType1.transform, btnType1.transform.localPosition, btnType1RctPos, 0.3f, 0.01f);
            UIAnimation.Instance.TransfromPosition(btnType2.transform, btnType2.transform.localPosition, btnType2RctPos, 0.3f, 0.03f);
            UIAnimation.Instance.TransfromPosition(btnType3.transform, btnType3.transform.localPosition, btnType3RctPos, 0.3f, 0.05f);
            positionPlayAni.Show();
        }
    }

    public void UpdateCoins(bool showParticel)
    {
        txtPlayerCoin.text = PlayerManager.Instance.Coins.ToString();
        if (showParticel)
        {
            SoundManager.Instance.PlayAudio("FreeCoins");
        }
        // Closes any MessageWindow whose tanchang object is active on every coin update; the null
        // check lets this run when no MessageWindow exists.
        if (MessageWindow.Instance != null && MessageWindow.Instance.tanchang.gameObject.activeSelf)
        {
            MessageWindow.Instance.Hide();
        }
    }

    void UpdateTextScore()
    {
        // Covers modes 0 to 2 only; index 3 is never written.
        txtTypeScores[0].text = PlayerManager.Instance.Score0.ToString();
        txtTypeScores[1].text = PlayerManager.Instance.Score1.ToString();
        txtTypeScores[2].text = PlayerManager.Instance.Score2.ToString();
    }

    void Load()
    {
        Debug.Log(0);
        // Passed from OnBtnPlayClick to AppManager.LoadGame as its callback, and shows the loading
        // object.
        load.gameObject.SetActive(true);
    }

    void UpdateMapinfo()
    {
        // btnLockeds and the three price arrays need at least as many entries as mapList.
        for (int i = 0; i < MapManager.Instance.mapList.Count; i++)
        {
            if (MapManager.Instance.mapList[i].Locked)
            {
                btnLockeds[i].gameObject.SetActive(true);

                // All three labels show the same Price. The switch below hides the groups that
                // don't match the unlock type; any other unlock type leaves all three visible.
                txtMapPricesCoin[i].text = MapManager.Instance.mapList[i].Price.ToString();
                txtMapPricesAd[i].text = MapManager.Instance.mapList[i].Price.ToString();
                txtMapPricesIap[i].text = MapManager.Instance.mapList[i].Price.ToString();

                switch (MapManager.Instance.mapList[i].unLockType)
                {
                    case UnLockType.Coin:
                        txtMapPricesAd[i].transform.parent.gameObject.SetActive(false);
                        txtMapPricesIap[i].transform.parent.gameObject.SetActive(false);
                        break;
                    case UnLockType.Ads:
                        txtMapPricesCoin[i].transform.parent.gameObject.SetActive(false);
                        txtMapPricesIap[i].transform.parent.gameObject.SetActive(false);
                        break;
                }

            }
            else
            {
                btnLockeds[i].gameObject.SetActive(false);
                MapUnLockAni mua = btnLockeds[i].transform.parent.GetComponent<MapUnLockAni>();
                // For an unlocked map the unlock panel collapses: the upper part keeps its width
                // with its height set to 33.3, and the lower part is hidden.
                mua.UpRectTransform.sizeDelta = new Vector2(mua.UpRectTransform.sizeDelta.x, 33.3f);
                mua.DownRectTransform.gameObject.SetActive(false);
            }
        }
    }
}
