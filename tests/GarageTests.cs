/*
 * Plays the garage through a separate launch each time. Run prefixes every script with tapping
 * play on the menu and waiting a second, then returns the shows in order. Tests that pass one save
 * folder to two runs check what the second launch reads back. A fresh save starts on the first car
 * with 2000 coins, and the coin sums in these tests build on that.
 */
using System.Linq;
using Xunit;

// Jobs of the Garage scene (JOBS.md 2 and 6-17), each through the example from the menu.
public class GarageTests
{
    const string Garage = "tap btnPlay\nwait 1\n";

    /// <summary>
    /// Without a folder, each call gets a new one, so unrelated tests never share coins or unlocks.
    /// </summary>
    static string[] Run(string script, string data = null) => Game.Shows(Game.Run(Garage + script, data));

    [Fact]
    public void PlayShowsTheLoadingScreenThenTheGarage()
    {
        // s[0] right after the tap shows the loading screen; one second later the garage shows the
        // first car at speed 110 with BGM1 playing.
        string[] s = Game.Shows(Game.Run("tap btnPlay\nshow\nwait 1\nshow\n"));
        Assert.Contains("txtLoading: LOADING...\n", s[0]);
        Assert.StartsWith("Garage\n", s[1]);
        Assert.Contains("txtSpeed: 110\n", s[1]);
        Assert.Contains("[playing] BGM1\n", s[1]);
    }

    [Fact]
    public void BrowsingWrapsShowsStatsAndLocksAndKeepsTheLastUnlockedCar()
    {
        string data = Game.NewData();
        // Going back from the first car wraps to the last (speed 180, 50000 coins), and forward
        // wraps again. Free coins raise 2000 to 7000, the next car is bought for 5000, and
        // browsing then stops on the ad car.
        string[] s = Run("tap btnPreCar\nshow\ntap btnNextCar\ntap btnGetFree\nwait 1\ntap btnNextCar\ntap btnBuyCar\n" +
            "tap btnNextCar\ntap btnPreCar\ntap btnNextCar\nshow\n", data);
        Assert.Contains("txtSpeed: 180\n", s[0]);
        Assert.Contains("txtCarCoinC: 50000\n", s[0]);
        Assert.Contains("[button] btnBuyCar\n", s[0]);
        // The ad-locked car shows three ads still to watch.
        Assert.Contains("txtCarCoinA: 3\n", s[1]);
        // The next launch on the same save opens on the bought car, the last unlocked one, not on
        // the locked car left in view.
        string next = Run("show\n", data)[0];
        Assert.Contains("txtSpeed: 120\n", next);
        Assert.Contains("txtOwned: OWNED\n", next);
    }

    [Fact]
    public void TooFewCoinsOfferFreeCoinsThenTheCarIsBought()
    {
        // With 2000 coins, the 5000 car is refused with an offer of coins; after the ad adds 5000,
        // the purchase leaves 2000.
        string[] s = Run("tap btnNextCar\ntap btnBuyCar\nshow\ntap btnFree\nwait 1\ntap btnBuyCar\nshow\ntap btnUp\nshow\n");
        Assert.Contains("txtMessageTanKuang: NOT ENOUGH COINS! WATCH A VIDEO FOR 5000 FREE COINS?\n", s[0]);
        Assert.Contains("[played] NoUse\n", s[0]);
        Assert.Contains("txtPlayerCoin: 2000\n", s[1]);
        Assert.Contains("txtOwned: OWNED\n", s[1]);
        Assert.Contains("[played] buy\n", s[1]);
        Assert.DoesNotContain("btnBuyCar", s[1]);
        // The upgrade view for the new car prices raising everything to max at 15000.
        Assert.Contains("txtUpToMaxCoins: 15000\n", s[2]);
    }

    [Fact]
    public void EachFinishedAdCountsUntilTheCarUnlocks()
    {
        // Each finished ad lowers the count by one: after one ad 2 remain, after two more the car
        // is owned, and the coins stay at 2000.
        string[] s = Run("tap btnNextCar\ntap btnNextCar\ntap btnBuyCar\nwait 1\nshow\n" +
            "tap btnBuyCar\nwait 1\ntap btnBuyCar\nwait 1\nshow\n");
        Assert.Contains("txtCarCoinA: 2\n", s[0]);
        Assert.Contains("txtOwned: OWNED\n", s[1]);
        Assert.Contains("txtPlayerCoin: 2000\n", s[1]);
        Assert.DoesNotContain("btnBuyCar", s[1]);
    }

    [Fact]
    public void UpgradesGoALevelAtATimeOrToMaxAndRefuseLockedCarsAndTooFewCoins()
    {
        // s[0] tries to upgrade a locked car, s[1] follows three acceleration taps on the first
        // car, s[2] follows free coins and two more taps, and s[3] follows two more free-coin ads
        // and to max.
        string[] s = Run("tap btnNextCar\ntap btnUp\nshow\ntap btnPreCar\ntap btnUp\n" +
            "tap btnUpAcc\ntap btnUpAcc\ntap btnUpAcc\nshow\ntap btnFree\nwait 1\ntap btnUpAcc\ntap btnUpAcc\nshow\n" +
            "tap btnGetFree\nwait 1\ntap btnGetFree\nwait 1\ntap btnToMax\nshow\n");
        // The locked car gets the error sound, and the upgrade view does not open.
        Assert.Contains("[played] error\n", s[0]);
        Assert.DoesNotContain("txtSpeedLevel", s[0]);
        // Levels start at Lv1, as brake still shows later, so two taps succeeded and spent 1500 of
        // the 2000 coins, and the third tap was refused with the coins message.
        Assert.Contains("txtAccLevel: Lv3\ntxtAcc2: 5\ntxtNextAcc: 5.5\n", s[1]);
        Assert.Contains("txtPlayerCoin: 500\n", s[1]);
        Assert.Contains("txtMessageTanKuang", s[1]);
        Assert.Contains("txtAccLevel: Max\ntxtAcc2: 5.5\ntxtBrakeLevel: Lv1\n", s[2]);
        Assert.Contains("txtPlayerCoin: 2500\n", s[3]);
        // To max raises every stat below max, leaving 2500 coins and no upgrade prices or speed
        // upgrade button.
        Assert.Contains("txtSpeedLevel: Max\ntxtSpeed2: 128\ntxtAccLevel", s[3]);
        Assert.Contains("txtFuelLevel: Max\n", s[3]);
        Assert.DoesNotContain("UpCoins", s[3]);
        Assert.DoesNotContain("[button] btnUpSpeed", s[3]);
    }

    [Fact]
    public void APaintedColourCostsItsCoinsAndStaysAfterARestart()
    {
        string data = Game.NewData();
        string[] s = Run("tap btnColor\ntap btnBlue\ntap btnApplyColor\ntap btnColor\ntap btnRed\ntap btnApplyColor\n" +
            "tap btnColor\ntap btnSilver\ntap btnApplyColor\nshow\n", data);
        // Blue and red use up the 2000 coins, and silver is refused with the coins message even
        // though the view shows it.
        Assert.Contains("txtCarColor: SILVER\n", s[0]);
        Assert.Contains("txtPlayerCoin: 0\n", s[0]);
        Assert.Contains("txtMessageTanKuang", s[0]);
        // The next launch shows red, so only the last paid colour was saved.
        Assert.Contains("txtCarColor: RED\n", Run("show\n", data)[0]);
    }

    [Fact]
    public void FreeCoinsFromTheGarageAndTheMapViewGive5000Each()
    {
        string[] s = Run("tap btnGetFree\nwait 1\nshow\ntap btnNext\ntap btnGetFree\nwait 1\nshow\n");
        // Each ad adds 5000: 2000 becomes 7000 in the garage and 12000 in the map view.
        Assert.Contains("txtPlayerCoin: 7000\n", s[0]);
        Assert.Contains("[ad] unity rewardedVideo\n", s[0]);
        Assert.Contains("txtPlayerCoin: 12000\n", s[1]);
    }

    [Fact]
    public void SettingsAreKeptAcrossLaunches()
    {
        string data = Game.NewData();
        // Sets sound and mirrors off, camera 2 (shown as CAMERA 3), arrow control and gas 0 (shown
        // as AUTO GAS), then closes so they are saved.
        Run("tap btnSet\ntap btnSound\ntap btnMirrors\npick dropCamera 2\npick dropControl 1\npick dropGas 0\ntap btnClose\n", data);
        string s = Run("tap btnSet\nshow\n", data)[0];
        Assert.Contains("txtSound: SOUND OFF\ntxtMirrors: MIRRORS OFF\n", s);
        Assert.Contains("txtCamera: CAMERA 3\ntxtControl: ARROWS\ntxtGas: AUTO GAS\n", s);
        // "[play" matches both played and playing lines, so with sound off nothing sounds, music
        // included.
        Assert.DoesNotContain("[play", s);
    }

    [Fact]
    public void RateAndShareOpenTheStorePage()
    {
        string s = Run("tap btnRate\ntap btnShare\nshow\n")[0];
        Assert.Contains("[opened] market://details?id=com.real.traffic.racing.car.sun\n", s);
        Assert.Contains("[opened] https://play.google.com/store/apps/details?id=com.real.traffic.racing.car.sun\n", s);
    }

    [Fact]
    public void DraggingTheViewHidesTheControlsUntilLetGo()
    {
        // While the view is dragged, the browsing buttons and stats are hidden; letting go brings
        // them back on the second car, still locked.
        string[] s = Run("tap btnNextCar\ndrag GarageCamera 40 0\nshow\nup GarageCamera\nshow\n");
        Assert.DoesNotContain("btnNextCar", s[0]);
        Assert.DoesNotContain("txtSpeed", s[0]);
        Assert.Contains("[button] btnNextCar\n", s[1]);
        Assert.Contains("txtBuy: UNLOCK\n", s[1]);
        Assert.DoesNotContain("OWNED", s[1]);
    }

    [Fact]
    public void MapsArePickedAndUnlockedAndModesShowTheirBestScores()
    {
        // Map 3 unlocks after five ads.
        string ads = string.Concat(Enumerable.Repeat("tap btnLocked3\nwait 1\n", 5));
        // s[0] is the map view after picking map 1 and trying coin map 2, s[1] follows the five
        // ads, s[2] is the mode view, and s[3] and s[4] follow each back.
        string[] s = Run("tap btnNext\ntap btnMap1\ntap btnLocked2\nshow\n" + ads + "show\ntap btnNext\nshow\ntap btnBack\nshow\ntap btnBack\nshow\n");
        Assert.Contains("txtMap1: DESERT\ntxtPicked: PICKED\n", s[0]);
        Assert.Contains("txtMapCoins2: 20000\n", s[0]);
        // Map 2 costs 20000, so with 2000 coins the coins message opens.
        Assert.Contains("txtMessageTanKuang", s[0]);
        Assert.Contains("txtMap3: HOLLYWOOD\ntxtPicked: PICKED\n", s[1]);
        Assert.DoesNotContain("btnLocked3", s[1]);
        Assert.Contains("txtBiaoTi: MODE SELECTION\n", s[2]);
        // A fresh save's best is 0 in each mode.
        Assert.Contains("txtMode0: ONE WAY\ntxtBest0: 0\ntxtPicked: PICKED\n", s[2]);
        Assert.Contains("txtBest2: 0\n", s[2]);
        Assert.Contains("txtBiaoTi: MAP SELECTION\n", s[3]);
        Assert.Contains("txtSpeed: 110\n", s[4]);
    }

    [Fact]
    public void PlayLoadsTheChosenMapInTheChosenMode()
    {
        // With map 1 and mode 2 chosen, s[0] just after play shows loading, and two seconds later
        // the Desert scene runs with a time readout.
        string[] s = Run("tap btnNext\ntap btnMap1\ntap btnNext\ntap btnType2\ntap btnPlay\nwait 1.05\nshow\nwait 2\nshow\n");
        Assert.Contains("txtLoading: LOADING...\n", s[0]);
        Assert.StartsWith("Desert\n", s[1]);
        Assert.Contains("txtTime: ", s[1]);
    }

    [Fact]
    public void BackShowsTheLoadingScreenThenTheMenu()
    {
        // Back from the garage goes through loading to the start menu, where BGM0 plays and BGM1
        // does not.
        string[] s = Run("tap btnBack\nshow\nwait 1\nshow\n");
        Assert.Contains("txtLoading: LOADING...\n", s[0]);
        Assert.StartsWith("Start\n", s[1]);
        Assert.Contains("[button] btnPlay\n", s[1]);
        Assert.Contains("[playing] BGM0\n", s[1]);
        Assert.DoesNotContain("BGM1", s[1]);
    }
}
