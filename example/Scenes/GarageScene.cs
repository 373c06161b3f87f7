/*
 * Builds the Garage scene in code: it calls StartScene.Context, then adds a camera on a pivot
 * driven by CameraRotate and DragCamera, the car container, and a canvas holding the cars, map,
 * settings and message views. Each view is a presenter component whose fields B.Put fills with
 * children named after those fields. B.Text adds the labels that Show prints. Labels backed by
 * Shown recompute their text every frame from a delegate; this is how the car colour and the
 * dropdown captions stay current. The cars view is built before the message window, which is then
 * given to it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The Garage scene: a GameContext copy (it removes itself when the game comes from the menu), the
// car stand and the garage camera, and the canvas with the cars, map, settings and message views.
static class GarageScene
{
    /// <summary>
    /// Name and colour pairs shared by the paint buttons and ColorName, so each entry yields both a
    /// swatch button and a readable colour name.
    /// </summary>
    static readonly (string name, Color color)[] swatches =
    {
        ("Red", new Color(0.8f, 0, 0)), ("Blue", new Color(0, 0.2f, 0.9f)),
        ("Silver", new Color(0.75f, 0.75f, 0.75f)), ("Black", new Color(0.05f, 0.05f, 0.05f)),
    };

    public static void Build()
    {
        StartScene.Context();

        // The camera orbits the car on its pivot: dragging turns it, the paint and upgrade views too.
        Transform pivot = B.Go("CameraPivot").transform;
        // CameraRotate sits on the pivot; the camera is a child at local offset (0, 1.5, -6), so
        // turning the pivot swings the camera around the car at that distance.
        CameraRotate rotate = pivot.gameObject.AddComponent<CameraRotate>();
        GameObject cam = B.Go("GarageCamera", pivot);
        cam.transform.localPosition = new Vector3(0, 1.5f, -6);
        cam.AddComponent<Camera>();
        DragCamera drag = cam.AddComponent<DragCamera>();
        // DragCamera turns the pivot, not its own object.
        drag.pivot = pivot;

        GameObject container = B.Go("CarContainer");
        GameObject carPos = B.Go("CarPos", container.transform);
        // Every frame, this label reads the last PlayShare under CarPos and names its material's
        // _Color; it shows an empty string while CarPos holds no car.
        Label(carPos.transform, "txtCarColor", () =>
        {
            PlayShare car = carPos.GetComponentsInChildren<PlayShare>().LastOrDefault();
            return car == null ? "" : ColorName(car.bodyMaterial.GetColor("_Color"));
        });

        Transform canvas = B.Go("Canvas").transform;
        canvas.gameObject.AddComponent<CanvasScaler>();
        // Cars returns its presenter so the message window, built last, can be handed to it.
        CarsViewPresenter cars = Cars(canvas, carPos, drag, rotate);
        Map(canvas, container);
        Settings(canvas);
        cars.messageWindow = Message(canvas);
    }

    static CarsViewPresenter Cars(Transform canvas, GameObject carPos, DragCamera drag, CameraRotate rotate)
    {
        CarsViewPresenter v = B.Add<CarsViewPresenter>("CarsView", canvas);
        Transform ui = B.Ui(v);
        v.CarPos = carPos;
        v.drage = drag;
        v.cameraRotate = rotate;
        v.cubeMap = new Cubemap();

        // The top bar hides while the camera wanders.
        B.Put(v, B.Go("Top", ui).transform, "btnBack", "txtPlayerCoin", "btnGetFree", "btnSet");
        B.Text("txtFree", v.btnGetFree.transform, "FREE +5000");
        B.Put(v, ui, "btnPreCar", "btnNextCar", "btnShare", "btnRate", "btnColor", "btnUp");
        // Put returns the last child it made, here imgData, and that child becomes the parent of
        // the stat rows.
        Transform data = B.Put(v, ui, "imgData");
        B.Put(v, data, "txtSpeed", "imgSpeed", "txtAcc", "imgAcc", "txtBrake", "imgBrake", "txtFuel", "imgFuel");
        // The OWNED caption goes under imgbottomUnLocked, the transform Put returns.
        B.Text("txtOwned", B.Put(v, ui, "imgbottomUnLocked"), "OWNED");

        // objLock holds the unlock button and both price forms, so hiding it hides them all
        // together.
        Transform locked = B.Put(v, ui, "objLock");
        B.Text("txtBuy", B.Put(v, locked, "btnBuyCar"), "UNLOCK");
        B.Put(v, B.Go("CoinPrice", locked).transform, "txtCarCoinC");
        // Put returns txtCarCoinA's transform; its parent is AdPrice, so the caption sits beside
        // the count, not inside it.
        B.Text("txtAdsToWatch", B.Put(v, B.Go("AdPrice", locked).transform, "txtCarCoinA").parent, "ADS TO WATCH");
        B.Put(v, B.Put(v, ui, "objNext"), "btnNext");

        Transform up = B.Put(v, ui, "imgUp");
        // The upgrade panel starts hidden.
        up.gameObject.SetActive(false);
        foreach (string s in new[] { "Speed", "Acc", "Brake", "Fuel" })
        {
            Transform row = B.Go(s + "Row", up).transform;
            // For s = "Speed", the inner Put makes txtSpeedLevel, txtSpeed2, imgMaxSpeed, upSpeed
            // and btnUpSpeed under the row and returns btnUpSpeed. txtNextSpeed and
            // txtSpeedUpCoins then go under that button. Every composed name must match a public
            // field of CarsViewPresenter.
            B.Put(v, B.Put(v, row, "txt" + s + "Level", "txt" + s + "2", "imgMax" + s, "up" + s, "btnUp" + s), "txtNext" + s, "txt" + s + "UpCoins");
            // Each row's up marker starts hidden.
            row.Find("up" + s).gameObject.SetActive(false);
        }
        B.Put(v, up, "txtToMax", "btnToMax");
        B.Put(v, v.btnToMax.transform, "txtUpToMaxCoins");

        // The paint panel: each swatch previews its colour and offers to apply it.
        Transform paint = B.Put(v, ui, "imgColor");
        paint.gameObject.SetActive(false);
        foreach (var (name, color) in swatches)
        {
            Button b = B.Button("btn" + name, paint);
            // Each swatch has two listeners, run in order: preview the colour, then show the apply
            // button. Each closure captures its own loop colour.
            b.onClick.AddListener(() => v.OnColorChange(color));
            b.onClick.AddListener(() => v.btnApplyColor.gameObject.SetActive(true));
        }
        B.Text("txtApply", B.Put(v, paint, "btnApplyColor"), "APPLY 1000");
        // The apply button stays hidden until a swatch is tapped.
        v.btnApplyColor.gameObject.SetActive(false);

        Transform unlock = B.Put(v, ui, "unLockAni");
        // Put has already added the unLockAni component, the field's type, so only its coins child
        // is assigned here.
        v.unLockAni.coins = B.Go("coins", unlock);
        B.Text("txtUnlocked", unlock, "UNLOCKED");
        unlock.gameObject.SetActive(false);

        // ggo hangs under the presenter itself, not under UIGameObject, so hiding the view's UI
        // does not hide it.
        B.Text("txtLoading", B.Put(v, v.transform, "ggo"), "LOADING...");
        v.ggo.SetActive(false);
        return v;
    }

    // The message over the garage: too few coins, with the free-coins offer.
    static MessageWindow Message(Transform canvas)
    {
        MessageWindow w = B.Add<MessageWindow>("MessageWindow", canvas);
        Transform box = B.Put(w, w.transform, "tanchang");
        B.Put(w, box, "txtMessageTanKuang", "btnFree", "btnCanel");
        // The message text is fixed here when the scene is built.
        w.txtMessageTanKuang.text = "NOT ENOUGH COINS! WATCH A VIDEO FOR 5000 FREE COINS?";
        B.Put(w, B.Put(w, w.transform, "tusi"), "txtMessageTuSi");
        // tusi starts hidden.
        w.tusi.SetActive(false);
        return w;
    }

    static void Map(Transform canvas, GameObject container)
    {
        MapViewPresenter m = B.Add<MapViewPresenter>("MapView", canvas);
        // The map view's UI starts inactive, while the cars view's is active, so the garage opens
        // on the cars.
        Transform ui = B.Ui(m, false);
        m.carContatiner = container;
        B.Put(m, ui, "txtBiaoTi", "txtPlayerCoin", "btnBack", "btnGetFree");
        B.Text("txtFree", m.btnGetFree.transform, "FREE +5000");

        // Each map: its button, and over it the lock with the price; the slot opens when unlocked.
        Transform scenes = B.Put(m, ui, "imgScene");
        // Slot i fills index i of each of the four arrays, and (MapType)i upper-cased labels its
        // map button; an enum value with no member name prints as its number.
        m.btnLockeds = new Button[4];
        m.txtMapPricesCoin = new Text[4];
        m.txtMapPricesAd = new Text[4];
        m.txtMapPricesIap = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            Transform slot = B.Go("Map" + i, scenes).transform;
            MapUnLockAni ani = slot.gameObject.AddComponent<MapUnLockAni>();
            B.Text("txtMap" + i, B.Put(m, slot, "btnMap" + i), ((MapType)i).ToString().ToUpper());
            ani.UpRectTransform = (RectTransform)B.Go("Up", slot).AddComponent(typeof(RectTransform));
            ani.UpRectTransform.sizeDelta = new Vector2(160, 20);
            ani.DownRectTransform = (RectTransform)B.Go("Down", slot).AddComponent(typeof(RectTransform));
            ani.DownRectTransform.sizeDelta = new Vector2(160, 13.3f);
            // Each slot's lock button keeps its Button in btnLockeds[i]; its three price texts
            // start empty.
            Transform lockT = B.Put(m, slot, "btnLocked" + i);
            m.btnLockeds[i] = lockT.GetComponent<Button>();
            m.txtMapPricesCoin[i] = B.Text("txtMapCoins" + i, B.Go("CoinPrice", lockT).transform, "");
            m.txtMapPricesAd[i] = B.Text("txtMapAds" + i, B.Go("AdPrice", lockT).transform, "");
            m.txtMapPricesIap[i] = B.Text("txtMapIap" + i, B.Go("IapPrice", lockT).transform, "");
        }
        B.Text("txtPicked", B.Put(m, scenes, "imgMapbg"), "PICKED");
        B.Put(m, scenes, "btnNext").gameObject.AddComponent<PositionAni>();

        // The modes, with the best score of each scored mode.
        Transform types = B.Put(m, ui, "imgType");
        string[] modes = { "ONE WAY", "TWO WAY", "TIMER", "FREE RIDE" };
        // Only three best-score texts for four modes: the i < 3 test leaves FREE RIDE without one.
        m.txtTypeScores = new Text[3];
        for (int i = 0; i < 4; i++)
        {
            Transform b = B.Put(m, types, "btnType" + i);
            B.Text("txtMode" + i, b, modes[i]);
            if (i < 3) m.txtTypeScores[i] = B.Text("txtBest" + i, b, "");
        }
        B.Text("txtPicked", B.Put(m, types, "imgMapbg2"), "PICKED");
        B.Put(m, types, "btnPlay").gameObject.AddComponent<PositionAni>();

        // load and colorAni sit under the canvas, outside the map view's UIGameObject, so they can
        // show while that UI is hidden.
        B.Text("txtLoading", B.Put(m, canvas, "load"), "LOADING...");
        m.load.SetActive(false);
        Transform fade = B.Put(m, canvas, "colorAni");
        m.colorAni.img = fade.gameObject.AddComponent<Image>();
        // The fade uses two colours: c is transparent black and b is opaque black.
        m.colorAni.c = new Color(0, 0, 0, 0);
        m.colorAni.b = new Color(0, 0, 0, 1);
        fade.gameObject.SetActive(false);
    }

    static void Settings(Transform canvas)
    {
        SetViewPresenter s = B.Add<SetViewPresenter>("SetView", canvas);
        // Settings start hidden.
        Transform ui = B.Ui(s, false);
        Transform set = B.Put(s, ui, "imgSet");
        B.Text("txtSetTitle", set, "SETTINGS");
        B.Put(s, set, "btnSound", "imgonsound", "imgoffsound", "btnMirrors", "imgonmirrors", "imgoffmirrors",
            "dropCamera", "dropControl", "dropGas", "btnClose");
        B.Text("txtSound", s.imgonsound.transform, "SOUND ON");
        B.Text("txtSound", s.imgoffsound.transform, "SOUND OFF");
        B.Text("txtMirrors", s.imgonmirrors.transform, "MIRRORS ON");
        B.Text("txtMirrors", s.imgoffmirrors.transform, "MIRRORS OFF");
        // Each caption indexes its options by the dropdown value, so the camera dropdown's value
        // must stay within 0 to 3, control within 0 to 2 and gas within 0 to 1.
        Caption(s.dropCamera, "txtCamera", "CAMERA 1", "CAMERA 2", "CAMERA 3", "CAMERA 4");
        Caption(s.dropControl, "txtControl", "TILT", "ARROWS", "WHEEL");
        Caption(s.dropGas, "txtGas", "AUTO GAS", "GAS PEDAL");
    }

    // A dropdown shows its chosen option.
    static void Caption(Dropdown drop, string name, params string[] options) =>
        Label(drop.transform, name, () => options[drop.value]);

    /// <summary>
    /// The Text starts empty; Shown overwrites it from read every frame.
    /// </summary>
    static void Label(Transform parent, string name, Func<string> read) =>
        B.Text(name, parent, "").gameObject.AddComponent<Shown>().read = read;

    /// <summary>
    /// A colour matches a swatch when the absolute R, G and B differences sum to under 0.01, e.g.
    /// (0.8, 0, 0) gives "RED". Any other colour is written as hex, e.g. (1, 0.5, 0) gives 255,
    /// Math.Round(127.5) = 128 and 0, so "#FF8000"; alpha is ignored.
    /// </summary>
    static string ColorName(Color c)
    {
        foreach (var (name, color) in swatches)
            if (Mathf.Abs(c.r - color.r) + Mathf.Abs(c.g - color.g) + Mathf.Abs(c.b - color.b) < 0.01f) return name.ToUpper();
        return "#" + string.Concat(new[] { c.r, c.g, c.b }.Select(x => ((int)Math.Round(x * 255)).ToString("X2")));
    }
}

// Writes what read says into its Text each frame, as a dropdown draws its caption and the screen
// shows the painted car.
class Shown : MonoBehaviour
{
    /// <summary>
    /// Set by Label; called once a frame.
    /// </summary>
    public Func<string> read;

    /// <summary>
    /// LateUpdate runs after every Update, so the text shows values changed earlier in the same
    /// frame.
    /// </summary>
    void LateUpdate() => GetComponent<Text>().text = read();
}
