using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The game inside this process, for the rules: the game booted once, then a map scene per call, its
// reminder and first-time tips already seen, run on to the end of the intro and count-in.
static class World
{
    public const float Frame = 1 / 40f;
    static bool booted;

    public static GameController Drive(ModeType mode, string map = "City")
    {
        if (!booted)
        {
            booted = true;
            Boot();
            Host.RegisterScene("Garage", Builder("GarageScene"));
            foreach (string scene in new[] { "City", "Desert", "Snow", "Hollywood" }) Host.RegisterScene(scene, Builder("MapScene"));
        }
        PlayerManager p = PlayerManager.Instance;
        p.PlayGameNum = 2;
        p.FristHS = p.FristCC = p.FristCCombo = p.FristErrorRoad = false;
        MapManager.Instance.currentMap = MapManager.Instance.mapList.First(m => m.MapName == map);
        MapManager.Instance.currentMap.type = mode;
        // An ad the last round asked for answers first, so its callback lands in that round.
        Step(1);
        Time.timeScale = 1;
        UnityEngine.Random.InitState(1);
        SceneManager.LoadScene(map);
        Step(0.1f);
        GameController gc = GameMgr.Instance.GameController;
        for (int i = 0; i < 400 && !gc.start; i++) Host.Step(Frame);
        Host.Step(Frame);
        return gc;
    }

    // The Start scene boots the game, as scene 0 on a fresh save folder with the game's own package
    // installed, unless another test has booted it already.
    public static void Boot()
    {
        if (SceneManager.GetActiveScene().buildIndex >= 0) return;
        Application.persistentDataPath = Game.NewData();
        Application.identifier = "com.real.traffic.racing.car.sun";
        Host.RegisterScene("Start", Builder("StartScene"));
        Host.LoadFirstScene();
    }

    public static void Step(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame); i++) Host.Step(Frame);
    }

    // Runs the controller's per-step rules alone for a while, one frame's time a call.
    public static void Update(GameController gc, float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame); i++) gc.GameUpdate();
    }

    static Action Builder(string type) =>
        (Action)Delegate.CreateDelegate(typeof(Action), Type.GetType(type + ", example").GetMethod("Build"));
}

// Jobs of the drive's world (JOBS.md 18-23, 29) and the rules they rest on.
public class DriveTests
{
    // Through the garage (after its own steps) to a map in a mode: 0 one way, 1 two way, 2 timer, 3 free ride.
    internal static string To(int map, int mode, string garage = "") =>
        $"tap btnPlay\nwait 3\n{garage}tap btnNext\ntap btnMap{map}\ntap btnNext\ntap btnType{mode}\ntap btnPlay\nwait 3\n";

    // The first play's reminder closed; the intro and the count-in run out.
    internal const string Begin = "tap btnInputOk\ntap btnControlOk\nwait 6\n";

    [Fact]
    public void StartBringsTheGarageCarThroughReminderIntroAndCountIn()
    {
        string[] s = Game.Shows(Game.Run(To(0, 0, "tap btnUp\ntap btnUpSpeed\ntap btnBack\n")
            + "show\ntap btnInputOk\ntap btnControlOk\nwait 2.5\nshow\nwait 3\nshow\ndown btnThrottleG\nwait 20\ntap btnOk\nwait 5\nshow\n"));
        Assert.StartsWith("City\n", s[0]);
        Assert.Contains("txtReminder:", s[0]);
        Assert.DoesNotContain("btnThrottleG", s[0]);
        Assert.Contains("txtNum: 3\n", s[1]);
        Assert.Contains("[button] btnThrottleG\n", s[2]);
        Assert.Contains("txtCurrentSpeed: 28\n", s[2]);
        // The speed upgraded in the garage (110 to 116) is the car's top speed.
        Assert.Contains("txtCurrentSpeed: 116\n", s[3]);
    }

    [Fact]
    public void ThrottleBoostBrakeAndHornShowOnTheDashboard()
    {
        string[] s = Game.Shows(Game.Run(To(0, 0) + Begin + "down btnThrottleG\nwait 3\nshow\nwait 5\ntap btnOk\nwait 3.5\n"
            + "tap btnCamera\ndown btnFull\nwait 1\nshow\nup btnFull\ntap btnHorn\ndown btnBrakeG\nwait 1\nshow\n"));
        Assert.Contains("txtCurrentSpeed: 70\ntxtCurrentGear: 2\n", s[0]);
        Assert.DoesNotContain("txtScore: 0\n", s[0]);
        Assert.DoesNotContain("txtDistance: 0.00\n", s[0]);
        Assert.Contains("txtCurrentSpeed: 130\n", s[1]);
        Assert.Contains("[played] dq\n", s[1]);
        Assert.Contains("txtCurrentSpeed: 80\n", s[2]);
        Assert.Contains("[played] Car_Horn2\n", s[2]);
        Assert.Contains("[playing] Skid\n", s[2]);
    }

    [Fact]
    public void TrafficKeepsComingOnceCarsAreLeftBehind()
    {
        string o = Game.Run(To(0, 3) + Begin + "down btnThrottleG\nwait 8\ntap btnOk\nwait 8\ntap btnOk\nwait 8\ntap btnOk\nwait 60\nshow\n");
        // More cars are passed than the pool lets drive at once (10, one more each 6 s).
        Assert.True(o.Split("[played] CC\n").Length > 40);
    }

    [Fact]
    public void OvertakesScoreInCombosAndNearMissesCount()
    {
        string o = Game.Run(To(0, 0) + Begin + "down btnThrottleG\ntilt 0.2\nwait 0.25\ntilt 0\nwait 8\ntap btnOk\nwait 8\nshow\n"
            + "tap btnOk\nwait 8\nshow\ntap btnOk\nwait 8\ntap btnCancel\nwait 1\nshow\n", seed: 3);
        Assert.Contains("Score: +200\n", o);
        Assert.Contains("txtCombo: X3\ntxtRightScore: +300\n", o);
        Assert.Contains("txtMiss: ", Game.Shows(o).Last());
        Assert.DoesNotContain("txtMiss: 0\n", Game.Shows(o).Last());
    }

    [Fact]
    public void TwoWayShowsTheTimeOnTheWrongSide()
    {
        string[] s = Game.Shows(Game.Run(To(0, 1) + Begin + "tilt -0.2\nwait 1.5\ntilt 0\nshow\ntap btnOk\nwait 5\nshow\n"
            + "tilt 0.2\nwait 1.5\ntilt 0\nshow\n"));
        Assert.Contains("txtTip: WRONG SIDE", s[0]);
        Assert.Contains("txtErrorRoadTime: 2.1\n", s[1]);
        Assert.DoesNotContain("txtErrorRoadTime", s[2]);
    }

    [Fact]
    public void TimerRunsDownPickupsAddTimeAndZeroEndsTheRun()
    {
        string[] s = Game.Shows(Game.Run(To(0, 2) + Begin + string.Concat(Enumerable.Repeat("show\nwait 5\n", 16)) + "show\ntap btnMenu\nwait 1\nshow\n"));
        Assert.Contains("txtTime: 57\n", s[0]);
        // Shown every 5 s: more than 12 shows with the clock means a run longer than its 60 s.
        Assert.True(s.Count(x => x.Contains("txtTime:")) > 12);
        Assert.Contains("[button] btnRestart\n", s[^2]);
        Assert.DoesNotContain("txtCrashed", string.Concat(s));
        // The run's coins are added.
        Assert.Equal(2000 + DriveUiTests.N(s[^2], "txtTotalCoins"), DriveUiTests.N(s.Last(), "txtPlayerCoin"));
    }

    [Fact]
    public void ThePoliceCarDrivesInTheDesert()
    {
        Assert.Contains("[playing] Siren\n", Game.Shows(Game.Run(To(1, 0) + Begin + "show\n"))[0]);
    }

    [Fact]
    public void ScoreGrowsBySpeedBandAndOvertakesComboWithinThreeSeconds()
    {
        GameController gc = World.Drive(ModeType.One);
        LineCarControl car = gc.lineCarControl;
        foreach (var (kmh, perSecond) in new[] { (59.9f, 0), (60f, 30), (99.9f, 30), (100f, 50) })
        {
            car.CurrentSpeed = kmh;
            gc.score = 0;
            World.Update(gc, 1);
            Assert.Equal(perSecond, gc.score, 2);
        }
        float Overtake()
        {
            float before = gc.score;
            gc.OverTake(true);
            return gc.score - before;
        }
        car.CurrentSpeed = 99.9f;
        Assert.Equal(0, Overtake());
        car.CurrentSpeed = 100;
        Assert.Equal(200, Overtake());
        World.Update(gc, 2.9f);
        Assert.Equal(300, Overtake());
        World.Update(gc, 3.05f);
        Assert.Equal(200, Overtake());
    }

    [Fact]
    public void BoostBurnsFuelForTwentyKmhAndIdleRefillsUpToTheStart()
    {
        GameController gc = World.Drive(ModeType.One);
        LineCarControl car = gc.lineCarControl;
        float fuel = car.Fuel, max = car.MaxSpeed;
        gc.useFull = true;
        gc.CarFull(true);
        Assert.Equal(max + 20, car.MaxSpeed);
        Assert.True(car.flame.activeSelf);
        World.Update(gc, 1);
        Assert.Equal(fuel - 1, car.Fuel, 3);
        gc.useFull = false;
        gc.CarFull(false);
        Assert.Equal(max, car.MaxSpeed);
        World.Update(gc, 5);
        Assert.Equal(fuel - 0.5f, car.Fuel, 3);
        World.Update(gc, 10);
        Assert.Equal(fuel, car.Fuel, 3);
        // An empty tank refuses the boost.
        car.Fuel = 0;
        gc.CarFull(true);
        Assert.False(car.useFull);
        Assert.Equal(max, car.MaxSpeed);
    }

    [Fact]
    public void TheCameraButtonGoesOnFromASavedViewAndWrapsAfterTheLast()
    {
        SetManager.Instance.CameraType = 2;
        GameController gc = World.Drive(ModeType.One);
        SetManager.Instance.CameraType = 0;
        gc.SetCameraParent();
        Assert.Equal(3, gc.currentCameraParentIndex);
        gc.SetCameraParent();
        Assert.Equal(0, gc.currentCameraParentIndex);
    }

    [Fact]
    public void TimerLosesASecondEachSecondGainsFiveInAPickupAndEndsAtZero()
    {
        GameController gc = World.Drive(ModeType.Timer);
        // Taken from the moment a second has just gone.
        int time = gc.time;
        while (gc.time == time) gc.GameUpdate();
        World.Update(gc, 1.05f);
        Assert.Equal(time - 2, gc.time);
        gc.addTime = true;
        World.Update(gc, 1);
        Assert.Equal(time + 3, gc.time);
        gc.addTime = false;
        gc.time = 1;
        World.Update(gc, 1);
        Assert.Equal(0, gc.time);
        Assert.False(GamePlay.Instance.enabled);
    }

    // Puts a traffic car from the pool at x, z, at speed (m/s), turned by yaw degrees.
    static CarAI Place(float x, float z, float speed, float yaw = 0)
    {
        CarAI ai = PoolW.Instance.GetAICar();
        ai.BeforeGetObject(Way.One, new Vector3(x, 0, z), Quaternion.Euler(0, yaw, 0));
        ai.speed = speed;
        return ai;
    }

    [Fact]
    public void HardHitEndsTheRunSoftHitOnTheCarAheadSlows()
    {
        LineCarControl car = World.Drive(ModeType.One).lineCarControl;
        car.speed = 25;
        Place(1.75f, car.transform.position.z + 6, 20);
        World.Step(0.5f);
        Assert.False(GameMgr.Instance.over);
        Assert.True(car.speed < 12);

        foreach (var (speed, aiSpeed, facing) in new[] { (30f, 15f, false), (10f, 5f, true) })
        {
            car = World.Drive(ModeType.One).lineCarControl;
            car.speed = speed;
            Place(1.75f, car.transform.position.z + 6, aiSpeed, facing ? 180 : 0);
            World.Step(0.5f);
            Assert.True(GameMgr.Instance.over);
        }
        // Crashing again after a revive slides the body back from the car as the first crash did.
        float slide = car.Body.localPosition.z;
        GameMgr.Instance.GameController.GetLife();
        World.Step(4);
        car.speed = 10;
        Place(1.75f, car.transform.position.z + 6, 5, 180);
        World.Step(0.5f);
        Assert.True(GameMgr.Instance.over);
        Assert.Equal(slide, car.Body.localPosition.z, 0);
    }

    [Fact]
    public void WrongSideIsLeftOfMinusOneAndOnlyInTwoWay()
    {
        GameController gc = World.Drive(ModeType.Two);
        Transform car = gc.lineCarControl.transform;
        Vector3 p = car.position;
        car.position = new Vector3(-1.01f, p.y, p.z);
        World.Update(gc, 1);
        Assert.Equal(1, gc.onErrorRoadOnceTime, 3);
        car.position = new Vector3(-0.99f, p.y, p.z);
        World.Update(gc, 1);
        Assert.Equal(0, gc.onErrorRoadOnceTime);
        Assert.Equal(1, gc.onErrorRoadAllTime, 3);
        // The traffic of the wrong side comes against the player.
        Assert.Equal(-1, Place(-1.75f, p.z + 100, 10).transform.forward.z, 3);

        gc = World.Drive(ModeType.One);
        car = gc.lineCarControl.transform;
        car.position = new Vector3(-3, p.y, p.z);
        World.Update(gc, 1);
        Assert.Equal(0, gc.onErrorRoadAllTime);
        Assert.Equal(1, Place(-1.75f, p.z + 100, 10).transform.forward.z, 3);
    }

    [Fact]
    public void ThePoolKeepsTheTrafficUnderItsCapAndReusesCarsHandedBack()
    {
        World.Drive(ModeType.One);
        PoolW pool = PoolW.Instance;
        pool.Init(GameContext.gameContext.ais, 2);
        for (int i = 0; i < 200; i++)
        {
            Host.Step(World.Frame);
            Assert.True(pool.caraiActive.Count <= pool.aiNum);
        }
        Assert.NotEmpty(pool.caraiActive);
        CarAI a = pool.caraiActive[0];
        int active = pool.caraiActive.Count;
        pool.HideAICar(a.gameObject);
        pool.HideAICar(a.gameObject);
        Assert.Equal(active - 1, pool.caraiActive.Count);
        Assert.False(a.gameObject.activeSelf);
        Assert.Same(a, pool.GetAICar());
        Assert.NotSame(a, pool.GetAICar());
    }

    [Fact]
    public void PoliceCarTakesTheFreestLaneBehindAndThePlayersLaneAhead()
    {
        LineCarControl car = World.Drive(ModeType.One, "Desert").lineCarControl;
        PoliceCar police = Object.FindObjectOfType<PoliceCar>();
        Vector3 p = car.transform.position;
        police.transform.position = new Vector3(5.25f, 0, p.z - 30);
        police.speed = 10;
        // Traffic stands in every lane but the second, 60 m ahead of the police car.
        foreach (CarAI ai in PoolW.Instance.caraiActive) ai.speed = 0;
        foreach (float x in new[] { -5.25f, 1.75f, 5.25f }) Place(x, p.z + 30, 0);
        World.Step(1);
        Assert.Equal(1, police.roadId);
        Assert.True(police.transform.position.x < 5);

        police.transform.position = new Vector3(-5.25f, 0, car.transform.position.z + 20);
        World.Step(1);
        Assert.True(police.transform.position.x > -5);
    }
}
