/*
 * Checks the garage rules directly on the managers rather than through a launch. The constructor
 * points the save path at a new folder, builds an inactive GameContext whose eight cars each get a
 * body material, makes it the process context and calls Launch. Tests then change values and call
 * Launch again, so a value read afterwards from the new instances is what was saved. BuyPaid makes
 * one purchase succeed whatever the usual purchase answer is, and Dispose puts the process context
 * back.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the garage jobs rest on, in process: each test starts a fresh save with the managers a
// launch builds, over a GameContext (not awakened) that holds eight car prefabs; the GameContext of
// the process is handed back afterwards.
public class GarageRules : IDisposable
{
    /// <summary>
    /// Captured when the field initialisers run, before the constructor replaces the process
    /// context.
    /// </summary>
    readonly GameContext kept = GameContext.gameContext;
    readonly GameContext gc;

    public GarageRules()
    {
        // Each test gets a new temporary folder, so no test starts from another test's save.
        Application.persistentDataPath = Game.NewData();
        GameObject go = new GameObject("GameContext");
        // The object is made inactive before the component is added, so the component's Awake does
        // not run.
        go.SetActive(false);
        gc = go.AddComponent<GameContext>();
        gc.prefabs = new PlayShare[8];
        for (int i = 0; i < gc.prefabs.Length; i++)
        {
            gc.prefabs[i] = new GameObject("Car" + i).AddComponent<PlayShare>();
            gc.prefabs[i].bodyMaterial = new Material(Shader.Find("Standard"));
            Host.MarkPrefab(gc.prefabs[i].gameObject);
        }
        GameContext.gameContext = gc;
        Launch();
    }

    // Buys pid with the billing stand-in answering paid for this purchase alone.
    internal static void BuyPaid(GameContext context, string pid, Action action)
    {
        Func<string, bool> answer = Billing.answer;
        // The replacement answers true for every product id; finally restores the saved answer
        // even when the purchase throws.
        Billing.answer = p => true;
        try { context.DoIapPurchase(pid, action); }
        finally { Billing.answer = answer; }
    }

    /// <summary>
    /// Only the context is restored; the managers and the save path stay as the test left them.
    /// </summary>
    public void Dispose() => GameContext.gameContext = kept;

    // The managers as a launch builds them from the save.
    static void Launch()
    {
        // Each construction reads the save afresh, and tests read the Instance properties after
        // calling this, so a value that survives was written to the save. The count of eight cars
        // matches the eight prefabs.
        new GameDataGet();
        new CarManager(8);
        new PlayerManager();
        new MapManager();
    }

    [Fact]
    public void APurchaseRefusedForTooFewCoinsLeavesTheCoins()
    {
        PlayerManager p = PlayerManager.Instance;
        // A fresh save holds 2000 coins: asking for 2001 fails and leaves them, while asking for
        // exactly 2000 succeeds and leaves 0.
        Assert.False(p.GetCoins(2001));
        Assert.Equal(2000, p.Coins);
        Assert.True(p.GetCoins(2000));
        Assert.Equal(0, p.Coins);
    }

    [Fact]
    public void ACarPriceIsItsCoinsOrTheAdsStillToWatch()
    {
        Car coins = CarManager.Instance.cars[1], ads = CarManager.Instance.cars[2];
        Assert.Equal(UnLockType.Coin, coins.UnLockType);
        coins.AdNum = 2;
        // A coin-priced car's price ignores AdNum.
        Assert.Equal(5000, coins.Price);
        Assert.Equal(UnLockType.Ads, ads.UnLockType);
        ads.AdNum = 2;
        Launch();
        // The ad car needs three ads, as the garage test that watches them shows; with two
        // recorded and the save reloaded, 1 remains.
        Assert.Equal(1, CarManager.Instance.cars[2].Price);
    }

    [Fact]
    public void AMapPriceIsItsCoinsOrTheAdsStillToWatch()
    {
        Map coins = MapManager.Instance.mapList[2], ads = MapManager.Instance.mapList[3];
        coins.AdNum = 2;
        Assert.Equal(20000, coins.Price);
        ads.AdNum = 4;
        Launch();
        // Map 3 needs five ads in the garage test, so four recorded leaves 1 after the reload.
        Assert.Equal(1, MapManager.Instance.mapList[3].Price);
    }

    [Fact]
    public void AStatAtMaxReadsTheLastRowAndToMaxRaisesOnlyWhatIsBelow()
    {
        Car car = CarManager.Instance.cars[0];
        car.SpeedLevel = 3;
        Assert.False(car.SpeedMax);
        car.SpeedLevel = 4;
        Assert.True(car.SpeedMax);
        Assert.False(car.AllMax);
        // At level 4 speed reads 128, the next value equals the current one because there is no
        // further row, and the next price still reads 1500.
        Assert.Equal(128, car.CurrentMaxSpeed);
        Assert.Equal(car.CurrentMaxSpeed, car.NextMaxSpeed);
        Assert.Equal(1500, car.NextSpeedPrice);
        car.BrakeLevel = 2;
        // UpToMax lifts brake from 2 and the other stats to 4, and leaves speed at 4.
        car.UpToMax();
        Assert.True(car.AllMax);
        Assert.Equal(new[] { 4, 4, 4, 4 }, new[] { car.SpeedLevel, car.BrakeLevel, car.FuelLevel, car.AccLevel });
    }

    [Fact]
    public void GameDataGetPastTheLastRowReadsTheLastRow()
    {
        GameDataGet d = GameDataGet.Instance;
        // Car 7 has four rows and car 8 has none.
        Assert.Equal(4, d.GetCarInfos(7).Count);
        Assert.Empty(d.GetCarInfos(8));
        Func<int, float>[] stats =
        {
            l => d.GetCarInfoSpeed(7, l).theValue, l => d.GetCarInfoAcc(7, l).theValue,
            l => d.GetCarInfoBrake(7, l).theValue, l => d.GetCarInfoNos(7, l).theValue,
        };
        // Level 9 reads the last row, and levels 2 and 3 show each stat rising.
        Assert.Equal(new float[] { 198, 9, 18, 8 }, stats.Select(s => s(9)).ToArray());
        Assert.All(stats, s => Assert.True(s(2) < s(3)));
        Assert.Equal(6750, d.GetCarInfoBrake(7, 4).price);
    }

    [Fact]
    public void BestScoresOnlyRise()
    {
        PlayerManager p = PlayerManager.Instance;
        p.Score0 = 300;
        // A lower or equal write leaves the best unchanged; after the reload the bests are 300, 80
        // and 10.
        p.Score0 = 200;
        p.Score1 = 50;
        p.Score1 = 80;
        p.Score2 = 10;
        p.Score2 = 10;
        Launch();
        p = PlayerManager.Instance;
        Assert.Equal(new[] { 300, 80, 10 }, new[] { p.Score0, p.Score1, p.Score2 });
    }

    [Fact]
    public void TheOfferPaidUnlocksEveryCarAndRemovesAdsUnpaidGrantsNothing()
    {
        bool done = false;
        gc.DoIapPurchase("special.offer", () => done = true);
        // The usual purchase answer here is unpaid: the callback does not run, one car stays
        // unlocked and neither flag is set.
        Assert.False(done);
        Assert.Equal(1, CarManager.Instance.UnLockedCarNum());
        Assert.False(PlayerManager.Instance.BigGift || PlayerManager.Instance.RemoveAds);

        BuyPaid(gc, "special.offer", () => done = true);
        Assert.True(done);
        Launch();
        Assert.Equal(8, CarManager.Instance.UnLockedCarNum());
        Assert.True(PlayerManager.Instance.BigGift && PlayerManager.Instance.RemoveAds);
        Assert.True(Player.B_Richie_Rich_Bronze3);
    }
}
