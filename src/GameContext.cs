/*
 * Bootstrap object that survives scene loads. The first instance sets screen and frame-rate
 * options and constructs the game's singleton managers, while any later instance destroys itself.
 * It also starts rewarded-ad requests and in-app purchases, keeping the caller's callbacks in
 * fields, and grants purchase rewards by product id.
 */
using UnityEngine;
using System;
using PreviewLabs;
public class GameContext : MonoBehaviour
{
    public static GameContext gameContext; // 游戏实体
    public AdGetType adGetType;       // 操作广告类型,根据广告类型执行不同的回调
    public bool isTest;
    public bool deleteData;

    public PlayShare[] prefabs;  // 换车使用的
    public GameObject[] ais;     // 游戏开始后ai出场使用
    public static Action OnRewardAdsCompleteAction;  //回调函数

    public IGetCoinsUpdate getCoinsUpdate;//在游戏里收集大过关时回调

    public Action purchaseAction;

    void Awake()
    {
        if (gameContext != null)
        {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 40;
        // gameContext must be set before the managers below, because building a Car reads
        // gameContext.prefabs.
        gameContext = this;

        AppManager.SetPackage("com.real.traffic.racing.car.sun");


        GameInterface gameImpl = new GameImpWj();
        gameImpl.SetInterface(gameImpl);

        // GameDataGet comes first, since CarManager and MapManager build Cars and Maps that read
        // it in their constructors.
        new GameDataGet();
        // One car per prefab, so car ids match prefab indexes.
        new CarManager(gameContext.prefabs.Length);
        new PlayerManager();
        new SetManager();
        new MapManager();
        new GameMgr();
        new ResManager();

        GameInterface imp = new GameImpWj();
        imp.SetInterface(imp);

        //初始化音效管理器
        GetComponent<SoundManager>().Init();
    }
    /// <summary>
    /// 调用广告
    /// </summary>
    /// <param name="agt">广告类型</param>
    /// <param name="action">回调函数</param>
    /// <param name="getCoinsUpdate">游戏中收集大逗号回调函数</param>
    public void WatchVedio(AdGetType agt, Action action, IGetCoinsUpdate getCoinsUpdate)
    {
        adGetType = agt;
        // A null action keeps whatever callback was stored before.
        if (action != null)
        {
            OnRewardAdsCompleteAction = action;
        }
        if (getCoinsUpdate != null)
        {
            // The coin-update receiver is stored only for the garage coin ad type; other types
            // keep the old one.
            if (agt == AdGetType.GetCoinInGrage)
            {
                this.getCoinsUpdate = getCoinsUpdate;
            }
        }
        AdsManager.GetFreeCoins();
    }

    public void DoIapPurchase(string pid, Action action)
    {
        purchaseAction = action;
        // GetDiaEvent is handed to Billing.Purchase together with the product id.
        Billing.Purchase(pid, GetDiaEvent);
    }
    /// <summary>
    /// 获取通过内购购买的数据
    /// </summary>
    /// <param name="str">内购Id</param>
    public void GetDiaEvent(string str)
    {
        switch (str)
        {
            case "special.offer":
                CarManager.Instance.UnLockedAllCar();
                PlayerManager.Instance.BigGift = true;
                // The count is taken after unlocking everything, so it equals the number of cars.
                // With 6 cars, the 3- and 5-car flags are set but not the 8-car one.
                int num = CarManager.Instance.UnLockedCarNum();
                if (!Player.B_Richie_Rich_Bronze && num >= 3)
                {
                    Player.B_Richie_Rich_Bronze = true;
                }
                if (!Player.B_Richie_Rich_Bronze2 && num >= 5)
                {
                    Player.B_Richie_Rich_Bronze2 = true;
                }
                if (!Player.B_Richie_Rich_Bronze3 && num >= 8)
                {
                    Player.B_Richie_Rich_Bronze3 = true;
                }
                break;
            case "remove.ads":
                PlayerManager.Instance.RemoveAds = true;
                break;
        }
        // The purchase callback runs at most once and is then cleared, for any product id, unknown
        // ones included.
        if (purchaseAction != null)
        {
            purchaseAction();
            purchaseAction = null;
        }
    }
}
