/*
 * Checks the in-round screens in two ways. Most tests feed a command script to a separate launch
 * of the example and compare the text that each "show" printed, read in order from Game.Shows. The
 * last three tests drive the game inside the test process through World, GameController and the
 * managers' shared instances. N pulls a whole-number field out of a printed show, so scores,
 * speeds and coins can be compared across moments of one run. Runs that share a save folder carry
 * what was seen or bought into the next launch.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Jobs of the drive's screens (JOBS.md 24-28, 30) and the rules they rest on.
public class DriveUiTests
{
    // Through the garage to the City in a mode (0 one way, 1 two way), past the first play's
    // reminder, the intro and the count-in.
    static string To(int mode) => DriveTests.To(0, mode) + DriveTests.Begin;

    // Drives on for whole seconds, closing any first-time tip as it comes.
    static string Drive(int seconds) => string.Concat(Enumerable.Repeat("wait 1\ntap btnOk\n", seconds));

    /// <summary>
    /// The pattern needs a newline before the name, so it matches only a field that starts a line,
    /// and it takes the first such field. Only the leading digits are read, so "txtDistance: 0.01"
    /// would give 0.
    /// </summary>
    internal static int N(string show, string name) => int.Parse(Regex.Match(show, "\n" + name + ": (\\d+)").Groups[1].Value);

    [Fact]
    public void CrashShowsTheDialogRevivesByAnAdThenEndsWithTheCoins()
    {
        // This run prints five shows: s[0] the crash dialog, s[1] just after the rewarded ad
        // revives the car, s[2] driving again, s[3] the round's end twenty seconds later, and s[4]
        // back in the garage past the map and mode views.
        string[] s = Game.Shows(Game.Run(To(0) + "down btnThrottleG\n" + Drive(16) + "wait 2\nshow\ntap btnFree\nwait 1\nshow\n"
            + "wait 4\nshow\nwait 20\nshow\ntap btnMenu\nwait 1\ntap btnNext\ntap btnNext\nshow\n"));
        Assert.Contains("txtCrashed:", s[0]);
        Assert.Contains("[button] btnFree\n", s[0]);
        Assert.Contains("[ad] unity rewardedVideo\n", s[1]);
        Assert.Contains("txtNum: ", s[1]);
        Assert.Contains("[button] btnThrottleG\n", s[2]);
        // The score is kept through the revive rather than reset.
        Assert.True(N(s[2], "txtScore") >= N(s[0], "txtScore"));
        Assert.Contains("[button] btnRestart\n", s[3]);
        Assert.DoesNotContain("txtCrashed", s[3]);
        Assert.StartsWith("Garage\n", s[4]);
        // The garage's best for mode 0 equals the round's final score.
        Assert.Equal(N(s[3], "txtScore"), N(s[4], "txtBest0"));
        // Coins are paid at both crashes: starting from a fresh save's 2000, the garage total is
        // 2000 plus the coin totals shown on the crash dialog and on the end screen.
        Assert.Equal(2000 + N(s[0], "txtTotalCoins") + N(s[3], "txtTotalCoins"), N(s[4], "txtPlayerCoin"));
    }

    [Fact]
    public void PauseSettingsTakeEffectResumeAfterTheCountInRestartAndQuit()
    {
        // This run prints eight shows: paused, settings changed, resumed in the count-in, driving
        // with the arrow buttons, braking, just after a restart with auto gas, eight seconds into
        // that round, and back in the garage after quitting.
        string[] s = Game.Shows(Game.Run(To(0) + "tap btnPause\nwait 1\nshow\ntap btnShowSet\npick dropControl 1\ntap btnSound\nshow\n"
            + "tap btnCloseSet\ntap btnResume\nshow\nwait 3.5\ndown btnThrottleA\nwait 3\nshow\ndown btnBrakeA1\nwait 1\nshow\n"
            + "tap btnPause\nwait 1\ntap btnShowSet\npick dropGAS 0\ntap btnCloseSet\ntap btnRestart\nwait 1\nshow\nwait 8\nshow\n"
            + "tap btnPause\nwait 1\ntap btnQuit\nwait 1\nshow\n"));
        Assert.Contains("txtPaused: PAUSED\n", s[0]);
        // Pausing shows an interstitial ad and hides the gas pedal.
        Assert.Contains("[ad] admob interstitial\n", s[0]);
        Assert.DoesNotContain("btnThrottleG", s[0]);
        Assert.Contains("txtoffsound: SOUND OFF\n", s[1]);
        Assert.Contains("txtNum: 3\n", s[2]);
        // With the sound just switched off, tapping resume plays no click.
        Assert.DoesNotContain("[played] ButtonClick", s[2]);
        // The arrow buttons steer, speed up and brake.
        Assert.Contains("[button] btnSteerLeft\n[button] btnSteerRight\n[button] btnThrottleA\n[button] btnBrakeA1\n", s[3]);
        // One second on the brake takes more than 10 off the speed read after three seconds on the
        // gas.
        Assert.True(N(s[4], "txtCurrentSpeed") < N(s[3], "txtCurrentSpeed") - 10);
        // Restarted with the gas always on: only the brake pedal, and the car speeds up alone.
        Assert.Contains("txtScore: 0\ntxtDistance: 0.01\n", s[5]);
        Assert.Contains("[button] btnSteerLeft\n[button] btnSteerRight\n[button] btnBrakeA_gas\n", s[6]);
        // Eight seconds without touching any pedal still reach more than 50, so the gas setting
        // picked before the restart carried over.
        Assert.True(N(s[6], "txtCurrentSpeed") > 50);
        Assert.StartsWith("Garage\n", s[7]);
    }

    [Fact]
    public void FirstTimeTipsShowOncePausingTheGame()
    {
        // Both runs share this save folder, which is how the second run knows which tips were
        // already seen; each run is given the same seed 3.
        string data = Game.NewData();
        // Forty half-second steps give twenty seconds of driving, each with a show before the tip
        // is closed, so any tip that opens is printed.
        string o = Game.Run(To(0) + "down btnThrottleG\n" + string.Concat(Enumerable.Repeat("wait 0.5\nshow\ntap btnOk\n", 40)), data, seed: 3);
        string[] tips = { "HIGH SPEED", "OVERTAKE AT", "COMBO" };
        foreach (string t in tips) Assert.Contains("txtTip: " + t, o);
        // While a tip is open, its OK button shows and the pause button does not.
        string tip = Game.Shows(o).First(x => x.Contains("txtTip: HIGH"));
        Assert.Contains("[button] btnOk\n", tip);
        Assert.DoesNotContain("btnPause", tip);
        // The second run is in two way mode and steers with a tilt of -0.1, which brings the
        // wrong-side tip that the first run never showed.
        o = Game.Run(To(1) + "down btnThrottleG\ntilt -0.1\n" + string.Concat(Enumerable.Repeat("wait 0.5\nshow\ntap btnOk\n", 40)), data, seed: 3);
        Assert.Contains("txtTip: WRONG SIDE", o);
        // The high-speed readout still appears, so the high-speed tip is missing because it was
        // already seen, not because high speed never came.
        Assert.Contains("txtHighSpeed:", o);
        foreach (string t in tips) Assert.DoesNotContain("txtTip: " + t, o);
    }

    [Fact]
    public void TheThirdLongRoundOffersRatingOnce()
    {
        // A round idles past 45 s, then drives into the traffic; the crash dialog is declined.
        string round = "wait 52\ndown btnThrottleG\n" + string.Concat(Enumerable.Repeat("wait 1\ntap btnOk\ntap btnCancel\n", 20)) + "show\n";
        // Each round prints one show, and s[3] is taken right after tapping rate, so s[1], s[2]
        // and s[4] are the ends of the second, third and fourth rounds.
        string[] s = Game.Shows(Game.Run(To(0) + round + "tap btnRestart\n" + round + "tap btnRestart\n" + round
            + "tap btnRate\nshow\ntap btnRestart\n" + round));
        Assert.Contains("[button] btnRestart\n", s[1]);
        Assert.DoesNotContain("txtRate", s[1]);
        // The rating prompt appears first at the third round's end.
        Assert.Contains("txtRate:", s[2]);
        Assert.Contains("[opened] market://details?id=com.real.traffic.racing.car.sun\n", s[3]);
        // Rating opens the store page and closes the prompt, and the fourth round does not offer
        // it again.
        Assert.DoesNotContain("txtRate", s[3]);
        Assert.Contains("[button] btnRestart\n", s[4]);
        Assert.DoesNotContain("txtRate", s[4]);
    }

    [Fact]
    public void LeavingTheAppPausesAndReturningShowsAnAd()
    {
        // s[0] is before losing focus, s[1] while away, and s[2] a second after coming back.
        string[] s = Game.Shows(Game.Run(To(0) + "wait 1\nshow\nfocus off\nwait 1\nshow\nfocus on\nwait 1\nshow\n"));
        Assert.Contains("[button] btnPause\n", s[0]);
        Assert.Contains("txtPaused: PAUSED\n", s[1]);
        // The pause on leaving comes with no ad; the interstitial shows only on return, over the
        // paused screen with its resume button.
        Assert.DoesNotContain("[ad]", s[1]);
        Assert.Contains("[ad] admob interstitial\n", s[2]);
        Assert.Contains("[button] btnResume\n", s[2]);
    }

    [Fact]
    public void ReturningShowsNoAdOnceAdsAreRemoved()
    {
        World.Drive(ModeType.One);
        // Buys ad removal through the process GameContext, with the purchase answered as paid.
        GarageRules.BuyPaid(GameContext.gameContext, "remove.ads", null);
        World.Step(3);
        // Ads shown before the focus change are cleared, so only an ad caused by returning would
        // count.
        AdLog.shown.Clear();
        Host.Focus(false);
        Host.Focus(true);
        World.Step(1);
        // The shared flag is set back before the assertion, so it is false for later tests even
        // when the assertion fails.
        PlayerManager.Instance.RemoveAds = false;
        Assert.Empty(AdLog.shown);
    }

    [Fact]
    public void PhotoModeFreezesTheGameUntilContinue()
    {
        // Launched with "--test": s[0] is four seconds into driving, s[1] in photo mode, s[2]
        // right after continuing, and s[3] one second later.
        string[] s = Game.Shows(Game.Run(To(0) + "down btnThrottleG\nwait 4\nshow\ntap btnJietu\nshow\ndown TouchRotate\ndrag TouchRotate 50 20\n"
            + "up TouchRotate\nwait 3\ntap btnContinue\nshow\nwait 1\nshow\n", args: "--test"));
        Assert.Contains("[button] btnJietu\n", s[0]);
        Assert.Contains("txtPhoto:", s[1]);
        Assert.DoesNotContain("btnPause", s[1]);
        Assert.Contains("[button] btnPause\n", s[2]);
        // Three seconds in photo mode, with the view rotated by dragging, add less than 3 to the
        // score, while one second of driving afterwards adds more than 20.
        Assert.True(N(s[2], "txtScore") - N(s[0], "txtScore") < 3);
        Assert.True(N(s[3], "txtScore") - N(s[2], "txtScore") > 20);
        // Without the "--test" argument the round shows no photo button.
        Assert.DoesNotContain("btnJietu", Game.Run(To(0) + "show\n"));
    }

    [Fact]
    public void OverArgsCoinsTruncateEachPartThenAddUp()
    {
        OverArgs a = new OverArgs(ModeType.Two, 450, 1.23f, 3, 3.9f, 3.9f);
        // Each part of the payout is cut to whole coins on its own.
        Assert.Equal(new[] { 2, 61, 30, 15, 9 }, new[] { a.scoreCoins, a.distanceCoins, a.missCoins, a.highSppedTimeCoins, a.errorRoadTimeCoins });
        // 117 is the sum of the five parts, 2 + 61 + 30 + 15 + 9, so the cut parts are added
        // rather than the total being cut once.
        Assert.Equal(117, a.totalCoins);
    }

    [Fact]
    public void RatePromptCountsHighScoringRoundsUntilRated()
    {
        GameController gc = World.Drive(ModeType.One);
        // The count and the rated flag live on shared singletons, so they are reset first.
        GameMgr.Instance.showOverRateNum = 0;
        PlayerManager.Instance.RateShowed = false;
        gc.score = 1999;
        // A score of 1999 does not count toward the prompt, while 2000 does, so the threshold
        // includes 2000.
        gc.CarCollisionOver(null);
        Assert.Equal(0, GameMgr.Instance.showOverRateNum);
        gc.score = 2000;
        for (int i = 0; i < 3; i++) gc.CarCollisionOver(null);
        Assert.Equal(3, GameMgr.Instance.showOverRateNum);
        // Eight seconds after the third counted round, the rating panel exists.
        World.Step(8);
        Assert.NotNull(Object.FindObjectOfType<RatePanel>());

        // Once rated, high-scoring rounds still raise the count (to 4 here), but no panel opens.
        PlayerManager.Instance.RateShowed = true;
        gc = World.Drive(ModeType.One);
        gc.score = 2000;
        gc.CarCollisionOver(null);
        World.Step(8);
        Assert.Equal(4, GameMgr.Instance.showOverRateNum);
        Assert.Null(Object.FindObjectOfType<RatePanel>());
    }
}
