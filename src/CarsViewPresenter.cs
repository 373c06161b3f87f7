/*
 * Drives the garage screen where the player browses cars, unlocks them with coins or by watching
 * ads, upgrades four stats and repaints the body. One car model at a time is spawned under CarPos
 * from the GameContext prefabs. CarManager.Instance.CurrentCar supplies that car's data, and
 * UpdateInfo rewrites labels, fill bars and buttons from it after each spawn, purchase or upgrade.
 * The data view, the upgrade panel imgUp and the color panel imgColor share the screen, and each
 * toggle switches the visible buttons, DragCamera wandering and the CameraRotate target together.
 * Every paid action goes through PlayerManager.GetCoins, and a false result plays a sound and
 * opens the MessageWindow popup instead of changing the car.
 */
using DG.Tweening;
using PreviewLabs;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Other scripts reach this screen through the static Instance set in PanelBase.Awake, and the
/// presenter passes itself as an IGetCoinsUpdate to the ad and popup calls.
/// </summary>
public class CarsViewPresenter : PanelBase<CarsViewPresenter>, IGetCoinsUpdate
{
    //按钮
    #region 按钮
    public MessageWindow messageWindow;

    /// <summary>
    /// CanWander is turned off when the upgrade, color or settings panel opens, and back on when
    /// the upgrade or color panel closes or ShowPanel runs, so free camera dragging belongs to the
    /// plain data view.
    /// </summary>
    public DragCamera drage;
    //后退
    public Button btnBack;
    //下一个界面即	MAP
    public Button btnNext;
    public Button btnNextCar;
    public Button btnPreCar;
    public Button btnBuyCar;
    public Button btnGetFree;
    public Button btnUpSpeed;
    public Button btnUpBrake;
    public Button btnUpFuel;
    public Button btnUpAcc;
    public Button btnColor;
    public Button btnUp;
    public Button btnShare;
    public Button btnRate;
    public Button btnToMax;
    public Button btnSet;
    public Button btnApplyColor;

    public Image imgData;
    public Image imgColor;
    public Image imgUp;

    //点亮等级
    public Image imgSpeed;
    public Image imgBrake;
    public Image imgFuel;
    public Image imgAcc;

    //显示车辆属性达到上限
    public Image imgMaxAcc;
    public Image imgMaxFuel;
    public Image imgMaxBrake;
    public Image imgMaxSpeed;
    public Image imgbottomUnLocked;
    //动画
    public UpSuccessAni upAcc;
    public UpSuccessAni upFuel;
    public UpSuccessAni upBrake;
    public UpSuccessAni upSpeed;

    public Text txtPlayerCoin;
    /// <summary>
    /// txtCarCoinC and txtCarCoinA both receive the car price in UpdateInfo, and ShowCar makes
    /// visible only the parent of the one that matches the car's UnLockType.
    /// </summary>
    public Text txtCarCoinC;
    public Text txtCarCoinA;

    public Text txtAcc;
    public Text txtFuel;
    public Text txtBrake;
    public Text txtSpeed;

    /// <summary>
    /// Second set of stat labels, filled with the same current values as txtSpeed and the others.
    /// </summary>
    public Text txtSpeed2;
    public Text txtAcc2;
    public Text txtBrake2;
    public Text txtFuel2;

    //升级界面显示
    public Text txtNextSpeed;
    public Text txtNextAcc;
    public Text txtNextBrake;
    public Text txtNextFuel;

    public Text txtAccLevel;
    public Text txtFuelLevel;
    public Text txtBrakeLevel;
    public Text txtSpeedLevel;

    public Text txtSpeedUpCoins;
    public Text txtBrakeUpCoins;
    public Text txtFuelUpCoins;
    public Text txtAccUpCoins;
    public Text txtToMax;
    public Text txtUpToMaxCoins;

    private PlayShare playShare;
    #endregion 按钮
    /// <summary>
    /// The one spawned car model under CarPos; ShowCar(int) destroys the previous model before
    /// creating a new one, and DestroyCar clears this reference.
    /// </summary>
    private GameObject CurrCarObj;


    public GameObject objLock;
    public GameObject objNext;

    public GameObject CarPos;

    public UnLockAni unLockAni;

    //新加的camerawander
    public CameraRotate cameraRotate;
    public GameObject ggo;
    public Cubemap cubeMap;
    /// <summary>
    /// Label texts used by UpdateInfo and UpdateBtnToMax for maxed stats and for the level prefix.
    /// </summary>
    private string Max = "Max";
    private string Lv = "Lv";
    #region 初始化 开始
    protected override void Awake()
    {
        base.Awake();
        // Resets the time scale to normal, since scaled-time waits such as the two-second
        // WaitForSeconds in AsyncLoading would never finish while it is zero.
        Time.timeScale = 1;
        #region 关联按钮
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnNext, OnBtnNextClick);
        RegisterBtn(btnNextCar, ShowNextCar);
        RegisterBtn(btnPreCar, ShowPreCar);
        RegisterBtn(btnBuyCar, OnBtnBuyCarClick);
        RegisterBtn(btnGetFree, OnBtnGetFreeClick);
        RegisterBtn(btnUpSpeed, OnBtnUpSpeedClick);
        RegisterBtn(btnUpBrake, OnBtnUpBrakeClick);
        RegisterBtn(btnUpFuel, OnBtnUpFuelClick);
        RegisterBtn(btnUpAcc, OnBtnUpAccClick);
        RegisterBtn(btnToMax, OnBtnToMaxClick);
        RegisterBtn(btnColor, ShowColor);
        RegisterBtn(btnUp, OnBtnShowUp);
        RegisterBtn(btnApplyColor, OnBtnApplyColorClick);
        RegisterBtn(btnSet, OnBtnSetClick);
        RegisterBtn(btnShare, OnBtnShareClick);
        RegisterBtn(btnRate, OnBtnRateClick);
        #endregion 关联按钮
        messageWindow.Init();


        //让独立屏幕还是正常显示

        float designW = 854;
        float designH = 480;

        float w = 0;
        float h = 0;
        float sf = 0;

        w = Screen.width;
        h = Screen.height;

        // With the 854 by 480 design size, the design aspect is about 1.779. A 1024 by 768 screen
        // (1.333) is narrower, so sf becomes about 1.33, while a 2340 by 1080 screen (2.167)
        // leaves sf at zero.
        float designAspect = designW / designH;
        float screenAspect = w / h;

        if (screenAspect < designAspect)
        {
            sf = designAspect / screenAspect;
        }


        // Requires a CanvasScaler on the parent of this panel; without one, cs is null and the
        // next assignment throws.
        CanvasScaler cs = transform.parent.GetComponent<CanvasScaler>();

        // sf stays zero only when the screen is at least as wide as the design aspect; such
        // screens match height (1), and narrower ones match width (0).
        if (sf == 0)
        {
            cs.matchWidthOrHeight = 1;
        }
        else
        {
            cs.matchWidthOrHeight = 0;
        }
    }
    void Start()
    {
        // Builds the garage view once Awake has registered the buttons and set the canvas scaling.
        ShowPanel();
    }

    #endregion 初始化 结束
    #region 按钮处理 开始
    /// <summary>
    /// 退出游客模式
    /// </summary>
    public void ExitCameraWander()
    {
        // Shows again what EnterCameraWander hides. The bottom bar appears only for an unlocked
        // car, and either the lock object or the next button returns, depending on the lock state.
        btnShare.gameObject.SetActive(true);
        btnRate.gameObject.SetActive(true);
        imgbottomUnLocked.gameObject.SetActive(!CarManager.Instance.CurrentCar.Locked);
        imgData.gameObject.SetActive(true);
        btnPreCar.gameObject.SetActive(true);
        btnNextCar.gameObject.SetActive(true);
        btnBack.transform.parent.gameObject.SetActive(true);
        if (CarManager.Instance.CurrentCar.Locked)
        {
            objLock.SetActive(true);
        }
        else
            btnNext.gameObject.SetActive(true);

    }
    /// <summary>
    /// 进入游客模式
    /// </summary>
    public void EnterCameraWander()
    {


        // Hides the sharing, rating, data and navigation controls so only the car stays on screen.
        // Of objLock and btnNext, only the one matching the current lock state is hidden,
        // mirroring ExitCameraWander.
        btnShare.gameObject.SetActive(false);
        btnRate.gameObject.SetActive(false);
        imgbottomUnLocked.gameObject.SetActive(false);
        imgData.gameObject.SetActive(false);
        btnPreCar.gameObject.SetActive(false);
        btnNextCar.gameObject.SetActive(false);
        btnBack.transform.parent.gameObject.SetActive(false);
        if (CarManager.Instance.CurrentCar.Locked)
        {
            objLock.SetActive(false);
        }
        else
            btnNext.gameObject.SetActive(false);
    }
    /// <summary>
    /// 评价游戏
    /// </summary>
    void OnBtnRateClick()
    {
        AppManager.RateGame();
    }
    /// <summary>
    /// 朋友分享
    /// </summary>
    void OnBtnShareClick()
    {
        AppManager.ShareOther();
    }

    /// <summary>
    /// 购买车辆金币不足时
    /// </summary>
    void OnBtnGetFreeClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // Asks for an ad with no callback and hands this presenter over as the IGetCoinsUpdate
        // target.
        GameContext.gameContext.WatchVedio(AdGetType.GetCoinInGrage, null, this);
    }
    /// <summary>
    /// 点击返回按钮
    /// </summary>
    void OnBtnBackClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        //如果当前界面是车辆升级界面，那么显示车辆数据界面
        if (imgUp.gameObject.activeSelf)
        {
            imgData.gameObject.SetActive(true);
            btnNextCar.gameObject.SetActive(true);
            btnPreCar.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(true);
            imgbottomUnLocked.gameObject.SetActive(true);
            imgUp.gameObject.SetActive(false);
            drage.CanWander = true;
            // Releases the camera from the target that the upgrade panel set with SetTarget(1).
            cameraRotate.ClearTarget();
        }
        else if (imgColor.gameObject.activeSelf)
        {
            // ShowCarColor puts the car's saved color back on the model, dropping any unapplied
            // preview, before ShowOrHideColor closes the color panel.
            ShowCarColor();
            ShowOrHideColor();
            drage.CanWander = true;
        }
        else
        {          
            // Leaving the garage: the car model is destroyed and CarPos and the panel are hidden
            // before ggo is activated and the Start scene load begins.
            DestroyCar();
            CarPos.SetActive(false);
            UIGameObject.SetActive(false);
            ggo.SetActive(true);
            StartCoroutine(AsyncLoading());
            
        }

    }

    AsyncOperation operation;
    IEnumerator AsyncLoading()
    {
        // Activation is allowed from the start, so the scene switches as soon as loading finishes,
        // whether or not the two-second wait has run out.
        operation = SceneManager.LoadSceneAsync("Start");
        operation.allowSceneActivation = true;
        yield return new WaitForSeconds(2.0f);
        yield return operation;
    }
    /// <summary>
    /// 点击进入地图按钮
    /// </summary>
    void OnBtnNextClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // Opens the map panel and its scene; nothing on this garage panel is changed here.
        PanelBase<MapViewPresenter>.Instance.ShowPanel();
        PanelBase<MapViewPresenter>.Instance.ShowScene(true);
    }
    /// <summary>
    /// 显示下一辆车
    /// </summary>
    void ShowNextCar()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // GetNextCar supplies the id to spawn, while the labels and price shown come from
        // CurrentCar.
        ShowCar(CarManager.Instance.GetNextCar().id, CarManager.Instance.CurrentCar);
        CarManager.Instance.currentColor=CarManager.Instance.CurrentCar.color;
    }
    /// <summary>
    /// 显示上一辆车
    /// </summary>
    void ShowPreCar()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        ShowCar(CarManager.Instance.GetPreCar().id, CarManager.Instance.CurrentCar);
        CarManager.Instance.currentColor=CarManager.Instance.CurrentCar.color;
    }

    /// <summary>
    /// 购买车辆
    /// </summary>
    void OnBtnBuyCarClick()
    {
        // Ads and Coin are the only unlock types handled; any other value goes straight to the
        // achievement check.
        switch (CarManager.Instance.CurrentCar.UnLockType)
        {
            case UnLockType.Ads:
					GameContext.gameContext.WatchVedio(AdGetType.GetCar, () => {
                    // Each completed ad raises AdNum, and the car unlocks only if Price then reads
                    // zero or less; either way the labels are refreshed.
                    CarManager.Instance.CurrentCar.AdNum++;
                    if (CarManager.Instance.CurrentCar.Price <= 0)
                    {
                        CarManager.Instance.CurrentCar.Locked = false;
                        unLockAni.Show(false);

                    }

                    UpdateInfo(CarManager.Instance.CurrentCar);
                }, null);
                break;
            case UnLockType.Coin:
                // GetCoins returns whether the player could pay, and the price is cast to int
                // before charging.
                bool b = PlayerManager.Instance.GetCoins((int)CarManager.Instance.CurrentCar.Price);
                if (b)
                {
                    CarManager.Instance.CurrentCar.Locked = false;
                    unLockAni.Show(true);
                    UpdateInfo(CarManager.Instance.CurrentCar);
                    UpdateCoins(false);
                    SoundManager.Instance.PlayAudio("buy");
                }
                else
                {
                    SoundManager.Instance.PlayAudio("NoUse");
                    MessageWindow.Instance.ShowMessageTangKuang(null, this);
                    // Returning here skips the achievement check when payment fails.
                    return;
                }

                break;

        }
        // Achievement flags depend on the total number of unlocked cars: 3 sets the first, 5 the
        // second and 8 the third. No flag is ever cleared here, so with 5 unlocked cars both the
        // first and the second are true.
        int unlockedNum = CarManager.Instance.UnLockedCarNum();
        if (!CarManager.Instance.CurrentCar.Locked)
        {
            if (!Player.B_Richie_Rich_Bronze)
            {
                if (unlockedNum>=3)
                Player.B_Richie_Rich_Bronze = true;
            }
            if (!Player.B_Richie_Rich_Bronze2)
            {
                if (unlockedNum >= 5)
                    Player.B_Richie_Rich_Bronze2 = true;
            }
            if (!Player.B_Richie_Rich_Bronze3)
            {
                if (unlockedNum >= 8)
                    Player.B_Richie_Rich_Bronze3 = true;
            }
        }
    }
    /// <summary>
    /// 车辆升级至最大化
    /// </summary>
    void OnBtnToMaxClick()
    {
        // Maxing all stats needs an unlocked car that is not already AllMax; each refusal only
        // plays the NoUse sound.
        if (CarManager.Instance.CurrentCar.Locked)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }


        if (CarManager.Instance.CurrentCar.AllMax)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }

        // One payment of ToMaxPrice covers the whole jump; UpToMax then changes the car data and
        // UpdateInfo redraws it.
        bool b = PlayerManager.Instance.GetCoins(CarManager.Instance.CurrentCar.ToMaxPrice);
        if (b)
        {
            CarManager.Instance.CurrentCar.UpToMax();
            UpdateInfo(CarManager.Instance.CurrentCar);
            UpdateCoins(false);

            // All four success animations play, one per stat.
            upSpeed.Show();
            upAcc.Show();
            upBrake.Show();
            upFuel.Show();
            SoundManager.Instance.PlayAudio("CarUp");
        }
        else
        {
            MessageWindow.Instance.ShowMessageTangKuang(null, this);
            SoundManager.Instance.PlayAudio("NoUse");
        }
    }
    /// <summary>
    /// 点击 升级车辆速度
    /// </summary>
    void OnBtnUpSpeedClick()
    {
        if (CarManager.Instance.CurrentCar.Locked)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }
        if (CarManager.Instance.CurrentCar.SpeedMax)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }
        // Only a Coin price is handled; for any other NextSpeedCoinOrDiamond value, the click does
        // nothing and no sound plays.
        switch (CarManager.Instance.CurrentCar.NextSpeedCoinOrDiamond)
        {
            case CoinDiamond.Coin:
                bool b = PlayerManager.Instance.GetCoins(CarManager.Instance.CurrentCar.NextSpeedPrice);
                if (b)
                {
                    // The level is raised only after GetCoins succeeds, and UpdateInfo then shows
                    // the new value and the next level's price.
                    CarManager.Instance.CurrentCar.SpeedLevel++;
                    UpdateInfo(CarManager.Instance.CurrentCar);
                    UpdateCoins(false);
                }
                else
                {
                    MessageWindow.Instance.ShowMessageTangKuang(null, this);
                    SoundManager.Instance.PlayAudio("NoUse");
                    return;
                }
                //显示获得成功动画
                upSpeed.Show();
                // Reached only after a successful payment, since the failure branch returns.
                SoundManager.Instance.PlayAudio("CarUp");
                break;
        }
    }
    /// <summary>
    /// 点击 升级车辆刹车
    /// </summary>
    void OnBtnUpBrakeClick()
    {
        if (CarManager.Instance.CurrentCar.Locked)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }
        if (CarManager.Instance.CurrentCar.BrakeMax)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }
        // As with speed, only the Coin price type is acted on.
        switch (CarManager.Instance.CurrentCar.NextBrakeCoinsOrDiamond)
        {
            case CoinDiamond.Coin:
                bool b = PlayerManager.Instance.GetCoins(CarManager.Instance.CurrentCar.NextBrakePrice);
                if (b)
                {
                    // Same flow as speed: pay, raise BrakeLevel, redraw, then play the animation.
                    CarManager.Instance.CurrentCar.BrakeLevel++;
                    UpdateInfo(CarManager.Instance.CurrentCar);
                    UpdateCoins(false);
                    //完成后调用成功动画
                    upBrake.Show();
                    SoundManager.Instance.PlayAudio("CarUp");
                }
                else
                {
                    SoundManager.Instance.PlayAudio("NoUse");
                    MessageWindow.Instance.ShowMessageTangKuang(null, this);
                    return;
                }
                break;
        }
	
    }
    /// <summary>
    /// 点击 升级车辆油箱
    /// </summary>
    void OnBtnUpFuelClick()
    {
        if (CarManager.Instance.CurrentCar.Locked)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }
        if (CarManager.Instance.CurrentCar.FuelMax)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }
        // As with speed, only the Coin price type is acted on.
        switch (CarManager.Instance.CurrentCar.NextFuelCoinsOrDiamond)
        {
            case CoinDiamond.Coin:
                bool b = PlayerManager.Instance.GetCoins(CarManager.Instance.CurrentCar.NextFuelPrice);
                if (b)
                {
                    CarManager.Instance.CurrentCar.FuelLevel++;
                    UpdateInfo(CarManager.Instance.CurrentCar);
                    UpdateCoins(false);
                    //完成后调用成功动画
                    upFuel.Show();
                    SoundManager.Instance.PlayAudio("CarUp");
                }
                else
                {
                    SoundManager.Instance.PlayAudio("NoUse");
                    MessageWindow.Instance.ShowMessageTangKuang(null, this);
                    return;
                }
                break;
        }
    }
    /// <summary>
    /// 点击 升级车辆加速
    /// </summary>
    void OnBtnUpAccClick()
    {
        if (CarManager.Instance.CurrentCar.Locked)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }
        if (CarManager.Instance.CurrentCar.AccMax)
        {
            SoundManager.Instance.PlayAudio("NoUse");
            return;
        }

        // As with speed, only the Coin price type is acted on.
        switch (CarManager.Instance.CurrentCar.NextAccCoinsOrDiamond)
        {
            case CoinDiamond.Coin:
                bool b = PlayerManager.Instance.GetCoins(CarManager.Instance.CurrentCar.NextAccCoins);
                if (b)
                {
                    CarManager.Instance.CurrentCar.AccLevel++;
                    UpdateInfo(CarManager.Instance.CurrentCar);
                    UpdateCoins(false);	
                    upAcc.Show();
                    SoundManager.Instance.PlayAudio("CarUp");
                }
                else
                {
                    SoundManager.Instance.PlayAudio("NoUse");
                    MessageWindow.Instance.ShowMessageTangKuang(null, this);
                    return;
                }

                break;
        }
    }
    /// <summary>
    /// 点击显示颜色紫砂
    /// </summary>
    void ShowColor()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // A locked car cannot be repainted; the buy button is shaken instead of the color panel
        // opening.
        if (CarManager.Instance.CurrentCar.Locked)
        {
            SoundManager.Instance.PlayAudio("error");
            UIAnimation.Instance.ShakeRotation(btnBuyCar.transform);
            return;
        }
        ShowOrHideColor();
    }
    /// <summary>
    /// 点击显示属性界面
    /// </summary>
    void OnBtnShowUp()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        //如果是锁住的车那么不能升级
        if (CarManager.Instance.CurrentCar.Locked)
        {
            SoundManager.Instance.PlayAudio("error");
            UIAnimation.Instance.ShakeRotation(btnBuyCar.transform);
            return;
        }
        // Toggles the upgrade panel. Closing it restores the data view and frees the camera.
        // Opening it hides the data view and the color panel, freezes dragging and turns the
        // camera to target 1.
        if (imgUp.gameObject.activeSelf)
        {
            imgbottomUnLocked.gameObject.SetActive(true);
            imgData.gameObject.SetActive(true);
            btnNextCar.gameObject.SetActive(true);
            btnPreCar.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(true);
            imgUp.gameObject.SetActive(false);
            cameraRotate.ClearTarget();
            drage.CanWander = true;
        }
        else
        {
            imgbottomUnLocked.gameObject.SetActive(false);
            imgData.gameObject.SetActive(false);
            btnNextCar.gameObject.SetActive(false);
            btnPreCar.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(false);
            imgUp.gameObject.SetActive(true);
            imgColor.gameObject.SetActive(false);
            drage.CanWander = false;
            cameraRotate.SetTarget(1);
		
        }
    }
    /// <summary>
    /// 应用颜色方案
    /// </summary>
    void OnBtnApplyColorClick()
    {
        // Repainting costs a fixed 1000 coins, charged only here when the chosen color is applied,
        // not while previewing in OnColorChange.
        bool b = PlayerManager.Instance.GetCoins(1000);
        if (b)
        {
            // The applied color is saved under a key made from CarOK and the car id, e.g. CarOK4
            // for id 4, and is then copied into the car data.
            PreviewLabs.PlayerPrefs.SetColor("CarOK" + CarManager.Instance.CurrentCar.id, CarManager.Instance.currentColor);
            UpdateCoins(false);
            CarManager.Instance.CurrentCar.color = CarManager.Instance.currentColor;
            // The color panel is open at this point, so ShowOrHideColor closes it and restores the
            // data view.
            ShowOrHideColor();
            SoundManager.Instance.PlayAudio("CarColor");
        }
        else
        {
            MessageWindow.Instance.ShowMessageTangKuang(null, this);
            SoundManager.Instance.PlayAudio("NoUse");
        }
    }
    /// <summary>
    /// 设置
    /// </summary>
    void OnBtnSetClick()
    {
        SoundManager.Instance.PlayAudio("ButtonClick");
        // Dragging stops and the color panel closes before the settings panel opens; neither is
        // restored here.
        drage.CanWander = false;
        if (imgColor.gameObject.activeSelf)
        {
            imgColor.gameObject.SetActive(false);
        }
        PanelBase<SetViewPresenter>.Instance.ShowSeting();
    }
    #endregion 按钮处理 结束

    /// <summary>
    /// 颜色的显示当改变时显示车子的颜色
    /// </summary>
    /// <param name="color">颜色信息</param>
    public void OnColorChange(Color color)
    {
        // Previews a color on the body material and stores it as currentColor, which
        // OnBtnApplyColorClick later charges for and saves. The car's own color stays unchanged
        // until then. This needs playShare, which ShowCar sets.
        playShare.SetBodyMaterialColor(color);
        CarManager.Instance.currentColor = color;
    }

    /// <summary>
    /// 显示车辆时锁车的锁的显示状态
    /// </summary>
    /// <value><c>true</c> if lock; otherwise, <c>false</c>.</value>
    bool Lock {
        // Write-only: true shows the lock and hides objNext and the bottom bar, and false does the
        // reverse.
        set {
            if (value) {
                objLock.SetActive (value);
                objNext.SetActive (!value);
                imgbottomUnLocked.gameObject.SetActive (!value);
            } else {
                objLock.SetActive (false);
                objNext.SetActive (!value);
                imgbottomUnLocked.gameObject.SetActive (!value);
            }
        }
    }
    /// <summary>
    /// 显示当前的车辆
    /// </summary>
    void ShowCurrCar()
    {
        // Spawns whichever car CarManager marks as current; ShowPanel uses this.
        ShowCar(CarManager.Instance.CurrentCar.id, CarManager.Instance.CurrentCar);
        CarManager.Instance.currentColor=CarManager.Instance.CurrentCar.color;
    }
    /// <summary>
    /// 根据车辆信息显示车辆
    /// </summary>
    /// <param name="id">车辆的唯一id.</param>
    /// <param name="carInfo">车辆的信息类.</param>
    void ShowCar(int id, Car carInfo)
    {
        // Order matters: the model must be spawned before its PlayShare is fetched, and playShare
        // must be set before ShowCarColor uses it.
        ShowCar(id);
        playShare = CurrCarObj.GetComponent<PlayShare>();
        playShare.SetCubeMap(cubeMap);
        ShowCarColor();

        // Both price tags are hidden first, so only the one matching UnLockType, if any, is shown.
        txtCarCoinA.transform.parent.gameObject.SetActive(false);
        txtCarCoinC.transform.parent.gameObject.SetActive(false);
        switch (carInfo.UnLockType)
        {

            case UnLockType.Ads:
                txtCarCoinA.transform.parent.gameObject.SetActive(true);
                break;
            case UnLockType.Coin:
                txtCarCoinC.transform.parent.gameObject.SetActive(true);
                break;

        }
        UpdateInfo(carInfo);
    }
    /// <summary>
    /// 显示当前车辆颜色
    /// </summary>
    void ShowCarColor()
    {
        playShare.SetBodyMaterialColor(CarManager.Instance.CurrentCar.color);
        CarManager.Instance.currentColor=CarManager.Instance.CurrentCar.color;
    }
    /// <summary>
    /// 实例化车辆 并且重置其位置信息
    /// </summary>
    /// <param name="id">车辆的唯一ID.</param>
    void ShowCar(int id)
    {
        DestroyCar();
        CurrCarObj = Instantiate(GameContext.gameContext.prefabs[id].gameObject);
        // The copy's AudioListener is disabled and its Rigidbody is made kinematic so physics does
        // not move it on the stand. The prefab must carry both components, or these lines throw.
        CurrCarObj.GetComponent<AudioListener>().enabled = false;
        Rigidbody rig = CurrCarObj.GetComponent<Rigidbody>();
        rig.isKinematic = true;
        // Parenting with worldPositionStays false, then resetting scale and position, places the
        // car exactly at CarPos.
        CurrCarObj.transform.SetParent(CarPos.transform, false);
        CurrCarObj.transform.localScale = Vector3.one;
        CurrCarObj.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// 更新车辆的属性信息显示闲置
    /// </summary>
    /// <param name="car">车辆信息类.</param>
    void UpdateInfo(Car car)
    {
        // Rewrites every label, button and bar from the car data; this is the common refresh after
        // spawning, buying and upgrading.
        txtCarCoinC.text = car.Price.ToString();
        txtCarCoinA.text = car.Price.ToString();

        txtSpeed.text = car.CurrentMaxSpeed.ToString();
        txtFuel.text = car.CurrentFuel.ToString();
        txtBrake.text = car.CurrentBrake.ToString();
        txtAcc.text = car.CurrentAcc.ToString();

        txtSpeed2.text = car.CurrentMaxSpeed.ToString();
        txtFuel2.text = car.CurrentFuel.ToString();
        txtBrake2.text = car.CurrentBrake.ToString();
        txtAcc2.text = car.CurrentAcc.ToString();
        // For each stat, a maxed value hides its upgrade button and shows Max; otherwise the
        // button, the next value and the price are shown.
        if (car.SpeedMax)
        {
            btnUpSpeed.gameObject.SetActive(false);
            txtSpeedLevel.text = Max;
        }
        else
        {
            btnUpSpeed.gameObject.SetActive(true);
            // The label shows the level plus one, e.g. a SpeedLevel of 0 reads Lv1 and 2 reads
            // Lv3.
            txtSpeedLevel.text = Lv + (car.SpeedLevel + 1);
            txtNextSpeed.text = car.NextMaxSpeed.ToString();
            txtSpeedUpCoins.text = car.NextSpeedPrice.ToString();
        }
        if (car.BrakeMax)
        {
            txtBrakeLevel.text = Max;
            btnUpBrake.gameObject.SetActive(false);
        }
        else
        {
            btnUpBrake.gameObject.SetActive(true);
            txtBrakeLevel.text = Lv + (car.BrakeLevel + 1);
            txtNextBrake.text = car.NextBrake.ToString();
            txtBrakeUpCoins.text = car.NextBrakePrice.ToString();
        }
        if (car.FuelMax)
        {
            txtFuelLevel.text = Max;
            btnUpFuel.gameObject.SetActive(false);
        }
        else
        {
            btnUpFuel.gameObject.SetActive(true);
            txtFuelLevel.text = Lv + (car.FuelLevel + 1);
            txtNextFuel.text = car.NextFuel.ToString();
            txtFuelUpCoins.text = car.NextFuelPrice.ToString();
        }
        if (car.AccMax)
        {
            txtAccLevel.text = Max;
            btnUpAcc.gameObject.SetActive(false);
        }
        else
        {
            btnUpAcc.gameObject.SetActive(true);
            txtAccLevel.text = Lv + (car.AccLevel + 1);
            txtNextAcc.text = car.NextAcc.ToString();
            txtAccUpCoins.text = car.NextAccCoins.ToString();
        }
        // Each bar scales a stat against a fixed divisor: a top speed of 150 gives 150 / 200 =
        // 0.75, and a fuel value of 4 gives 0.4. Image.fillAmount clamps to 0 to 1, so larger
        // values show a full bar.
        imgSpeed.fillAmount = car.CurrentMaxSpeed / 200.0f;
        imgBrake.fillAmount = car.CurrentBrake / 20.0f;
        imgFuel.fillAmount = car.CurrentFuel / 10.0f;
        imgAcc.fillAmount = car.CurrentAcc / 10.0f;

        // The to-max button is refreshed only for unlocked cars.
        if (car.Locked)
        {
            Lock = true;
        }
        else
        {
            Lock = false;
            UpdateBtnToMax(car);
        }
    }
    /// <summary>
    /// 销毁车辆
    /// </summary>
    void DestroyCar()
    {
        // Clearing the reference marks that no car is shown until ShowCar creates another.
        if (null != CurrCarObj)
        {
            Destroy(CurrCarObj);
            CurrCarObj = null;
        }
    }
    /// <summary>
    /// 隐藏或者显示颜色
    /// </summary>
    void ShowOrHideColor()
    {
        // Toggles the color panel. Closing it restores the data view, allows dragging and clears
        // the camera target. Opening it hides the data view and arrows, stops dragging and turns
        // the camera to target 0. The apply button is hidden in both branches.
        if (imgColor.gameObject.activeSelf)
        {
            btnPreCar.gameObject.SetActive(true);
            btnNextCar.gameObject.SetActive(true);
            imgColor.gameObject.SetActive(false);
            imgData.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(true);
            imgbottomUnLocked.gameObject.SetActive(true);
            btnApplyColor.gameObject.SetActive(false);
            drage.CanWander = true;
            cameraRotate.ClearTarget();
        }
        else
        {
            btnPreCar.gameObject.SetActive(false);
            btnNextCar.gameObject.SetActive(false);
            imgColor.gameObject.SetActive(true);
            imgData.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(false);
            imgbottomUnLocked.gameObject.SetActive(false);
            btnApplyColor.gameObject.SetActive(false);
            drage.CanWander = false;
            cameraRotate.SetTarget(0);
        }
    }
    /// <summary>
    /// 显示当前界面
    /// </summary>
    public void ShowPanel()
    {
        // Shows the panel and the car stand, respawns the current car and refreshes the coin
        // label.
        UIGameObject.SetActive(true);
        CarPos.SetActive(true);
        ShowCurrCar();
        UpdateCoins(false);
        if (null != SoundManager.Instance)
        {
            SoundManager.Instance.musicAudioCSource.enabled = true;
            // The background music is restarted only if BGM1 is not already playing, so returning
            // to the garage does not cut it off.
            if (!(SoundManager.Instance.musicAudioCSource.isPlaying && SoundManager.Instance.musicAudioCSource.clip.name == "BGM1"))
            {
                SoundManager.Instance.PlayBGM("BGM1");
            }
        }
        // Resets to the data view with the arrows shown and the color panel hidden; the upgrade
        // panel is not touched.
        if (imgData.gameObject.activeSelf == false)
        {
            imgData.gameObject.SetActive(true);
        }
        if (imgColor.gameObject.activeSelf == true)
        {
            imgColor.gameObject.SetActive(false);
        }
        if (btnNextCar.gameObject.activeSelf == false)
        {
            btnNextCar.gameObject.SetActive(true);
        }
        if (btnPreCar.gameObject.activeSelf == false)
        {
            btnPreCar.gameObject.SetActive(true);
        }
        drage.CanWander = true;
    }
    /// <summary>
    /// 隐藏当前界面
    /// </summary>
    public void HidePanel()
    {

        UIGameObject.SetActive(false);
    }
    /// <summary>
    /// 更新Canvas上金币的数量
    /// </summary>
    public void UpdateCoins(bool showParticel)
    {
        // Coins are read back from PlayerManager each time, and showParticel only adds the
        // FreeCoins sound.
        txtPlayerCoin.text = PlayerManager.Instance.Coins.ToString();
        if (showParticel)
        {
            SoundManager.Instance.PlayAudio("FreeCoins");
        }
        // If MessageWindow's tanchang object is active, refreshing the coins also hides the
        // window.
        if (null != MessageWindow.Instance)
        {
            if (MessageWindow.Instance.tanchang.gameObject.activeSelf)
            {
                MessageWindow.Instance.Hide();
            }
        }
    }

    /// <summary>
    /// Hides the to-max button and shows Max when AllMax is set; otherwise it shows TO MAX with
    /// ToMaxPrice.
    /// </summary>
    private void UpdateBtnToMax(Car car)
    {
        if (car.AllMax)
        {
            btnToMax.gameObject.SetActive(false);
            txtToMax.text = Max;
        }
        else
        {
            btnToMax.gameObject.SetActive(true);
            txtToMax.text = "TO MAX";
            txtUpToMaxCoins.text = car.ToMaxPrice.ToString();
        }
    }

}
