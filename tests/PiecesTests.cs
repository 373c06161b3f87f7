using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VacuumShaders.CurvedWorld;
using VacuumShaders.CurvedWorld.Demo;
using Xunit;

// Pieces a scene hosts (JOBS.md 31-35), run in process: each test builds its pieces in the "Pieces"
// scene, as a scene would, then taps their buttons and steps frames at 40 a second.
public class PiecesTests
{
    static Action build;
    static bool registered;

    // Loads the Pieces scene made by b, once the game is booted, so the kept GameContext is the
    // game's own.
    static void Load(Action b)
    {
        if (!registered)
        {
            registered = true;
            World.Boot();
            Host.RegisterScene("Pieces", () => build());
        }
        // First an empty Pieces scene for 2 s, where what the last scene left pending (an ad's
        // callback that pauses the game) lands, unpaused.
        build = () => { };
        SceneManager.LoadScene("Pieces");
        for (int i = 0; i < 90; i++) { Time.timeScale = 1; Host.Step(0.025f); }
        build = b;
        SceneManager.LoadScene("Pieces");
        Host.Step(0.025f);
        UnityEngine.Random.InitState(1);
    }

    static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    static void Steps(int frames) { for (int i = 0; i < frames; i++) Host.Step(0.025f); }

    // As the host taps: only an interactable, active button.
    static void Tap(Button b) { if (b.interactable && b.isActiveAndEnabled) b.onClick.Invoke(); }

    static Bonus Strip(float[] xs)
    {
        Bonus bonus = Make<Bonus>("Bonus");
        Transform strip = new GameObject("Strip").transform;
        strip.SetParent(bonus.transform, false);
        bonus.imgBonus = xs.Select((x, i) => Make<Image>("Img" + i, strip)).ToArray();
        for (int i = 0; i < xs.Length; i++)
        {
            bonus.imgBonus[i].rectTransform.sizeDelta = new Vector2(200, 200);
            bonus.imgBonus[i].transform.localPosition = new Vector3(xs[i], 0, 0);
        }
        bonus.check = Make<Image>("Check", strip);
        bonus.btnBonusStart = Make<Button>("btnBonusStart", bonus.transform);
        bonus.btnBonusBack = Make<Button>("btnBonusBack", bonus.transform);
        bonus.btnBonusStart.onClick.AddListener(bonus.StartBonusGame);
        bonus.btnBonusBack.onClick.AddListener(bonus.BackBonusGame);
        bonus.ac = AnimationCurve.Linear(0, 2, 1, 1); // left at full speed, slowing to a stop
        bonus.ac2 = AnimationCurve.Linear(0, 1, 1, 1);
        return bonus;
    }

    // Job 31: start locks both buttons and scrolls the strip left, wrapping images so it stays
    // unbroken; once the award is over the buttons work again and back hides the strip.
    [Fact]
    public void PrizeStripScrollsAwardsAndGoesBack()
    {
        Bonus bonus = null;
        Load(() => bonus = Strip(new float[] { -400, -200, 0, 200, 400 }));
        Transform strip = bonus.check.transform.parent;
        Tap(bonus.btnBonusStart);
        Assert.False(bonus.btnBonusStart.interactable);
        Assert.False(bonus.btnBonusBack.interactable);
        Steps(40);
        Assert.True(bonus.imgBonus[2].transform.localPosition.x < -10);
        int frames = 40;
        while (bonus.check.gameObject.activeSelf && frames < 440) { Host.Step(0.025f); frames++; }
        Assert.InRange(frames, 280, 440); // 7 to 10 s of scrolling
        float[] xs = bonus.imgBonus.Select(i => i.transform.localPosition.x).OrderBy(x => x).ToArray();
        for (int i = 1; i < xs.Length; i++) Assert.Equal(200, xs[i] - xs[i - 1], 2);
        Assert.False(bonus.btnBonusBack.interactable || bonus.IsOK);
        Steps(204);
        Assert.True(bonus.btnBonusBack.interactable && bonus.btnBonusStart.interactable && bonus.IsOK);
        Tap(bonus.btnBonusBack);
        Assert.False(strip.gameObject.activeSelf);
    }

    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);

    // The award goes to the image nearest the marker; it flies there by 0.5 s, grows, stays, comes
    // back, and only after the full 5 s are the controls unlocked (start left them locked).
    [Fact]
    public void TheAwardGoesToTheNearestImageAndUnlocksAfterFiveSeconds()
    {
        Bonus bonus = null;
        Load(() =>
        {
            bonus = Strip(new float[] { -400, -200, 0, 240, 400 });
            bonus.check.transform.localPosition = new Vector3(150, 0, 0);
            bonus.btnBonusStart.interactable = bonus.btnBonusBack.interactable = false;
            bonus.isStart = true;
        });
        Host.Step(0.025f);
        Transform won = bonus.imgBonus[3].transform, check = bonus.check.transform;
        bonus.Check();
        Assert.Same(won, won.parent.GetChild(won.parent.childCount - 1));
        Assert.False(check.gameObject.activeSelf);
        Steps(10);
        Near(new Vector3(195, 0, 0), won.localPosition);
        Assert.Equal(2, won.localScale.x, 3);
        Near(new Vector3(0, 0, 0), bonus.imgBonus[2].transform.localPosition);
        Assert.Equal(1, bonus.imgBonus[2].transform.localScale.x);
        Steps(100); // held at the marker (its last step in, at 0.475 s, lands 95% of the way)
        Assert.InRange(won.localPosition.x, 150, 155);
        Steps(89);
        Assert.False(bonus.btnBonusStart.interactable || bonus.btnBonusBack.interactable || bonus.IsOK || check.gameObject.activeSelf);
        Steps(2);
        Near(new Vector3(240, 0, 0), won.localPosition);
        Near(Vector3.one, won.localScale);
        Assert.True(bonus.btnBonusStart.interactable && bonus.btnBonusBack.interactable && check.gameObject.activeSelf);
    }

    static OverTanKuang Offer(string name)
    {
        OverTanKuang offer = Make<OverTanKuang>(name);
        offer.btnBuy = Make<Button>("btnBuy", offer.transform);
        offer.btnCanel = Make<Button>("btnCanel", offer.transform);
        offer.carPrice = Make<Text>("carPrice", offer.transform);
        return offer;
    }

    // Job 32: each watched ad counts down the offered car's price (no coins for it); the third of
    // three unlocks the car and hides the offer. Cancel removes an offer.
    [Fact]
    public void CarOfferUnlocksItsCarByAds()
    {
        OverTanKuang offer = null, other = null;
        Load(() => { offer = Offer("OverTanKuang"); other = Offer("Other"); });
        Steps(10);
        Car car = CarManager.Instance.cars[2];
        car.AdNum = 0;
        car.Locked = true;
        int coins = PlayerManager.Instance.Coins;
        offer.Init(2);
        Assert.Equal("x 3", offer.carPrice.text);
        for (int left = 2; left >= 0; left--)
        {
            AdLog.shown.Clear();
            Tap(offer.btnBuy);
            Steps(20);
            Assert.Single(AdLog.shown);
            Assert.Equal(left > 0, car.Locked);
            Assert.Equal(left > 0, offer.gameObject.activeSelf);
            if (left > 0) Assert.Equal("x " + left, offer.carPrice.text);
        }
        Assert.Equal(coins, PlayerManager.Instance.Coins);
        other.Init(4);
        Tap(other.btnCanel);
        Host.Step(0.025f);
        Assert.True(other == null);
    }

    static PopularizeViewPresenter Promo()
    {
        PopularizeViewPresenter p = Make<PopularizeViewPresenter>("PopularizeView");
        p.UIGameObject = new GameObject("UIGameObject");
        p.UIGameObject.transform.SetParent(p.transform, false);
        p.UIGameObject.SetActive(false);
        p.btnClose = Make<Button>("btnClose", p.UIGameObject.transform);
        p.btnGame3 = Make<Button>("btnGame3", p.UIGameObject.transform);
        p.TGIcon = Make<Image>("TGIcon", p.UIGameObject.transform);
        p.TGXc = Make<Image>("TGXc", p.UIGameObject.transform);
        p.icons = new[] { new Sprite(), new Sprite() };
        p.xcs = new[] { new Sprite(), new Sprite() };
        p.tgNane = new[] { "com.promo.one", "com.promo.two" };
        return p;
    }

    // Job 33: the panel shows a promoted game; its button opens that game's store page; close hides it.
    [Fact]
    public void PromoPanelOpensThePromotedGamesPage()
    {
        PopularizeViewPresenter p = null;
        Load(() => p = Promo());
        GameMgr.Instance.tgcount = 0;
        p.ShowPanel();
        Assert.True(p.UIGameObject.activeSelf);
        Assert.Same(p.icons[p.index], p.TGIcon.sprite);
        Assert.Same(p.xcs[p.index], p.TGXc.sprite);
        Application.openedURLs.Clear();
        AudioSource.played.Clear();
        Tap(p.btnGame3);
        Assert.Equal(new[] { "market://details?id=" + p.tgNane[p.index] }, Application.openedURLs);
        Assert.Equal(new[] { "ButtonClick" }, AudioSource.played);
        Tap(p.btnClose);
        Assert.False(p.UIGameObject.activeSelf);
    }

    // The promo shows at most three times (the count is kept by GameMgr).
    [Fact]
    public void PromoPanelShowsAtMostThreeTimes()
    {
        PopularizeViewPresenter p = null;
        Load(() => p = Promo());
        GameMgr.Instance.tgcount = 0;
        for (int i = 0; i < 4; i++)
        {
            p.ShowPanel();
            Assert.Equal(i < 3, p.UIGameObject.activeSelf);
            p.HidePanel();
        }
    }

    // Job 34: the bend stays flat for the first 3 s, then swings within its limits; the tower's
    // chunks move and a chunk past the far end goes one chunk past the last; a car past it is
    // replaced by a new one.
    [Fact]
    public void CurvedWorldBendsAndTheTowerDemoRecyclesItsPieces()
    {
        CurvedWorld_Controller road = null;
        Load(() =>
        {
            road = Make<CurvedWorld_Controller>("Road");
            CurvedWorld bend = Make<CurvedWorld>("CurvedWorld");
            bend.curvedWorld_Controller = road;
            bend.maxX = 3;
            bend.maxY = 3;
            bend.speed = 100;
            CylindricalTower_SceneManager m = Make<CylindricalTower_SceneManager>("SceneManager");
            m.speed = 56;
            m.chunks = Enumerable.Range(0, 5).Select(i => Make<CylindricalTower_Chunk>("Chunk" + i).gameObject).ToArray();
            m.cars = new[] { Make<CylindricalTower_Car>("Car").gameObject };
            foreach (GameObject go in m.chunks.Concat(m.cars)) Host.MarkPrefab(go);
        });
        CylindricalTower_Chunk[] chunks = UnityEngine.Object.FindObjectsOfType<CylindricalTower_Chunk>();
        CylindricalTower_Car car = UnityEngine.Object.FindObjectOfType<CylindricalTower_Car>();
        Assert.Equal(new float[] { -120, -60, 0, 60, 120 }, chunks.Select(c => c.transform.position.x));
        Steps(42);
        float last = chunks[4].transform.position.x;
        Assert.Equal(61.2f, last, 3);
        Host.Step(0.025f); // chunk 0 passes -180
        Assert.Same(chunks[0].gameObject, CylindricalTower_SceneManager.lastChunk);
        Assert.Equal(last + 60, chunks[0].transform.position.x, 3);
        Assert.Equal(-120.2f, chunks[1].transform.position.x, 3);
        Steps(75);
        Assert.Equal(0, road._V_CW_Bend_X);
        Assert.Equal(0, road._V_CW_Bend_Y);
        Steps(80);
        Assert.True(car == null);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<CylindricalTower_Car>());
        Assert.Equal(5, UnityEngine.Object.FindObjectsOfType<CylindricalTower_Chunk>().Length);
        Steps(200);
        Assert.NotEqual(0, Mathf.Abs(road._V_CW_Bend_X) + Mathf.Abs(road._V_CW_Bend_Y));
        Assert.InRange(road._V_CW_Bend_X, -2.1f, 3.1f);
        Assert.InRange(road._V_CW_Bend_Y, -3.1f, 3.1f);
    }

    // Job 34: the 2D demo reloads scene 0 when the player enters its trigger, not for anything else.
    [Fact]
    public void The2DDemoRestartsOnThePlayersTrigger()
    {
        BoxCollider2D player = null, box = null;
        Perspective2D_Restarter goal = null;
        Load(() =>
        {
            goal = Make<Perspective2D_Restarter>("Goal");
            goal.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            box = Make<BoxCollider2D>("Box");
            player = Make<BoxCollider2D>("Player");
            player.tag = "Player";
            box.transform.position = player.transform.position = new Vector3(5, 0, 0);
        });
        Steps(2);
        box.transform.position = Vector3.zero;
        Steps(2);
        Assert.True(goal != null);
        Assert.Equal("Pieces", SceneManager.GetActiveScene().name);
        Perspective2D_Restarter first = goal;
        player.transform.position = Vector3.zero;
        Host.Step(0.025f);
        Assert.True(first == null);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    // Job 35: the looping and tweened effects, each on its own object.
    [Fact]
    public void SmallEffectsAnimate()
    {
        FrameAni frame = null; ColorAAni blink = null; FengCheAni mill = null; BlobShadowController shadow = null;
        MapUnLockAni map = null; UpSuccessAni up = null; UnLockAni unlock = null; PositionAni slide = null; Log log = null;
        Load(() =>
        {
            frame = Make<FrameAni>("Frame");
            frame.img = frame.gameObject.AddComponent<Image>();
            frame.sps = new[] { new Sprite(), new Sprite(), new Sprite() };
            frame.zouqi = 0.06f;
            blink = Make<ColorAAni>("Blink");
            blink.img = blink.gameObject.AddComponent<Image>();
            blink.min = new Color(0, 0, 0);
            blink.tomax = Color.white;
            mill = Make<FengCheAni>("Mill");
            mill.fengche = new[] { new GameObject("Blade").transform };
            Transform car = new GameObject("CarBody").transform;
            car.position = new Vector3(3, 0, 5);
            car.rotation = Quaternion.Euler(0, 90, 0);
            shadow = Make<BlobShadowController>("Shadow", car);
            map = Make<MapUnLockAni>("MapUnLock");
            map.UpRectTransform = Make<RectTransform>("Up", map.transform);
            map.DownRectTransform = Make<RectTransform>("Down", map.transform);
            map.UpRectTransform.sizeDelta = new Vector2(100, 10);
            map.DownRectTransform.sizeDelta = new Vector2(100, 50);
            up = Make<UpSuccessAni>("UpSuccess", null, false);
            unlock = Make<UnLockAni>("UnLock", null, false);
            unlock.coins = new GameObject("Coins");
            unlock.coins.transform.SetParent(unlock.transform, false);
            slide = Make<PositionAni>("Slide");
            slide.transform.localPosition = new Vector3(10, 20, 0);
            log = Make<Log>("Log");
            log.text = log.gameObject.AddComponent<Text>();
        });
        Assert.Same(frame.sps[0], frame.img.sprite);
        Time.timeScale = 0;
        Steps(6);
        Assert.Same(frame.sps[2], frame.img.sprite); // runs while the game is paused
        Assert.Equal(0, blink.img.color.r);
        Time.timeScale = 1;
        Steps(3);
        Assert.Same(frame.sps[0], frame.img.sprite);
        Assert.Equal(new Vector3(3, 8.246965f, 5), shadow.transform.position);
        Assert.Equal(-1, shadow.transform.forward.y, 3);
        Assert.Equal(1, shadow.transform.up.x, 3);

        map.Show();
        up.Show();
        unlock.Show(true);
        slide.Init();
        slide.Show();
        Near(new Vector3(310, 20, 0), slide.transform.localPosition);
        Assert.True(up.gameObject.activeSelf && unlock.gameObject.activeSelf && unlock.coins.activeSelf);
        Assert.Equal(0.5f, up.transform.localScale.x);
        Steps(17); // 0.5 s of blinking: at its brightest
        Assert.InRange(blink.img.color.r, 0.99f, 1);
        Near(new Vector3(10, 20, 0), slide.transform.localPosition);
        Assert.True(up.gameObject.activeSelf && map.enabled);
        Steps(5);
        Assert.Equal(new Vector2(100, 33.3f), map.UpRectTransform.sizeDelta);
        Assert.Equal(new Vector2(100, 0), map.DownRectTransform.sizeDelta);
        Assert.False(map.enabled);
        Assert.False(up.gameObject.activeSelf);
        Assert.Equal(1.2f, up.transform.localScale.x, 3);
        Assert.True(unlock.gameObject.activeSelf);
        Steps(5);
        Assert.False(unlock.gameObject.activeSelf);
        Steps(10); // 1 s of blinking and turning
        Assert.InRange(blink.img.color.r, 0, 0.11f);
        Assert.Equal(50, mill.fengche[0].localEulerAngles.z, 1);
        unlock.Show(false);
        Assert.False(unlock.coins.activeSelf);
        blink.StartShow(false);
        Assert.False(blink.gameObject.activeSelf);
        Assert.Equal(Color.white, blink.img.color);

        Log.Instance.BugLog("first");
        Log.Instance.BugLog("second");
        Assert.Equal("\nfirst\nsecond", log.text.text);
    }

    // The coin burst, the image fade and the colour fade each end after one second: the burst
    // hides (and lasts a full second again when shown again), the fade clears Showing, the colour
    // fade calls back once a show and stops.
    [Fact]
    public void CoinImageAndColourEffectsEndAfterASecond()
    {
        CoinPartic coin = null; IMGAni fade = null; ColorAni colour = null;
        Load(() =>
        {
            coin = Make<CoinPartic>("Coin", null, false);
            fade = Make<IMGAni>("Fade", null, false);
            fade.img = fade.gameObject.AddComponent<Image>();
            fade.alphaAc = AnimationCurve.Linear(0, 1, 1, 0);
            colour = Make<ColorAni>("Colour", null, false);
            colour.img = colour.gameObject.AddComponent<Image>();
            colour.c = new Color(1, 0, 0);
            colour.b = new Color(0, 0, 1);
        });
        int calls = 0;
        for (int round = 0; round < 2; round++)
        {
            coin.gameObject.SetActive(true);
            fade.ShowAni();
            colour.Show(() => calls++);
            Steps(20);
            Assert.Equal(0.525f, fade.img.color.a, 3);
            Assert.Equal(0.5f, colour.img.color.b, 3);
            Steps(19);
            Assert.True(coin.gameObject.activeSelf && fade.Showing);
            Assert.Equal(round, calls);
            Steps(2);
            Assert.False(coin.gameObject.activeSelf || fade.Showing);
            Assert.Equal(round + 1, calls);
            Assert.False(colour.enabled);
        }
    }
}
