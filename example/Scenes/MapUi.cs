/*
 * Builds a map scene's canvas in code; MapScene.Build calls it before creating GamePlay and the
 * roads. It makes four presenters: game, info, pause and over. Each is wired first with B.Put and
 * B.Text and then with B.Fill, which gives each still-empty serialized component field a
 * placeholder child. Game and info fill their placeholders under their own UIGameObject; pause and
 * over fill under a hidden "Unused" holder. The reminder, tips, rate panel and photo-mode rig are
 * built as top-level objects, marked by B.Prefab and handed to their presenters.
 */
using UnityEngine;
using UnityEngine.UI;

// A map scene's canvas: the drive controls (three sets that InputSystem switches), the speed and
// score readout, the pause panel with its count-in, reminder and tips, the over screen with the
// crash dialog and the rate prompt, and the photo-mode rig.
static class MapUi
{
    public static void Build()
    {
        Transform canvas = B.Go("Canvas").transform;
        canvas.gameObject.AddComponent<CanvasScaler>();
        // The views are built in this order, each as a child of the one canvas.
        GameView(canvas);
        InfoView(canvas);
        PauseView(canvas);
        OverView(canvas);
    }

    static void GameView(Transform canvas)
    {
        GameViewPresenter v = B.Add<GameViewPresenter>("GameView", canvas);
        Transform ui = B.Ui(v);
        // InputSystem is a top-level object, but its three control sets, gControll, aControll and
        // wControll, are children of the game view's UI and hold that view's buttons.
        InputSystem input = B.Add<InputSystem>("InputSystem", null);
        Transform g = (input.gControll = B.Go("gControll", ui)).transform;
        Transform a = (input.aControll = B.Go("aControll", ui)).transform;
        Transform w = (input.wControll = B.Go("wControll", ui)).transform;
        B.Put(v, g, "btnThrottleG", "btnBrakeG", "btnBrakeG_gas");
        B.Put(v, a, "btnSteerLeft", "btnSteerRight", "btnThrottleA");
        // The name GameViewPresenter.BtnAlways answers for the arrow set's brake.
        v.btnBrakeA = B.Button("btnBrakeA1", a);
        // The arrow set's gas-mode brake follows the directly assigned btnBrakeA1 in the same
        // group.
        B.Put(v, a, "btnBrakeA_gas");
        B.Put(v, w, "btnThrottleW", "btnBrakeW");
        input.steeringWheel = B.Add<SteeringWheel>("SteeringWheel", w);
        // The wheel gets an absolute position, not a local one.
        input.steeringWheel.transform.position = new Vector3(160, 120, 0);
        // The photo rig is a separate prefab, not a child of the game view.
        v.jieTuObj = PhotoMode();
        // Fill runs last, so it only adds placeholders for fields the code above left empty.
        B.Fill(v, ui);
    }

    static void InfoView(Transform canvas)
    {
        GameInfoViewPresenter v = B.Add<GameInfoViewPresenter>("GameInfoView", canvas);
        Transform ui = B.Ui(v);
        Transform speed = B.Put(v, ui, "imgSpeed");
        B.Put(v, speed, "imgIndic");
        // These starting texts ("00", "1", "0", "0.00", "60") are what Show prints until the
        // presenter first updates them.
        v.txtCurrentSpeed = B.Text("txtCurrentSpeed", speed, "00");
        v.txtCurrentGear = B.Text("txtCurrentGear", speed, "1");
        v.txtScore = B.Text("txtScore", ui, "0");
        v.txtDistance = B.Text("txtDistance", ui, "0.00");
        Transform time = B.Put(v, ui, "imgTime");
        v.txtTime = B.Text("txtTime", time, "60");
        v.uiMoveAni = time.gameObject.AddComponent<UIMoveAni>();
        // The high-speed and wrong-side badges start inactive, so their texts stay out of Show
        // until they are switched on.
        v.imgHighSpeed = B.Add<Image>("imgHighSpeed", ui, false);
        v.txtHighSpeed = B.Text("txtHighSpeed", v.imgHighSpeed.transform, "0.0");
        v.imgErrorRoad = B.Add<Image>("imgErrorRoad", ui, false);
        v.txtErrorRoadTime = B.Text("txtErrorRoadTime", v.imgErrorRoad.transform, "0.0");
        Transform overTake = B.Put(v, ui, "imgOverTake");
        v.txtCombo = B.Text("txtCombo", overTake, "X1");
        B.Put(v, overTake, "imgComboTime");
        // Both score animations start inactive, each with a Text added beside the ScoreAni.
        v.LeftScoreAni = B.Add<ScoreAni>("txtLeftScore", ui, false);
        v.RightScoreAni = B.Add<ScoreAni>("txtRightScore", ui, false);
        v.LeftScoreAni.gameObject.AddComponent<Text>();
        v.RightScoreAni.gameObject.AddComponent<Text>();
        B.Fill(v, ui);
    }

    static void PauseView(Transform canvas)
    {
        PauseViewPresenter v = B.Add<PauseViewPresenter>("PauseView", canvas);
        Transform ui = B.Ui(v, false);
        // The count-in sits under the presenter itself, outside UIGameObject, inactive and
        // starting at "3".
        v.pauseAni = B.Add<PauseAni>("PauseAni", v.transform, false);
        v.pauseAni.txtNum = B.Text("txtNum", v.pauseAni.transform, "3");
        Transform p = B.Put(v, ui, "imgPause");
        B.Text("txtPaused", p, "PAUSED");
        B.Put(v, p, "btnResume", "btnRestart", "btnQuit", "btnShowSet");
        Transform s = (v.imgSet = B.Add<Image>("imgSet", ui, false)).transform;
        // Put returns the last child, btnMirrors, so the mirror images become its children;
        // btnSound gets the sound images the same way.
        Transform mirrors = B.Put(v, s, "dropCamera", "dropControl", "dropGAS", "btnMirrors");
        v.imgonmirrors = Img("imgonmirrors", mirrors, "MIRRORS ON");
        v.imgoffmirrors = Img("imgoffmirrors", mirrors, "MIRRORS OFF");
        Transform sound = B.Put(v, s, "btnSound");
        v.imgonsound = Img("imgonsound", sound, "SOUND ON");
        v.imgoffsound = Img("imgoffsound", sound, "SOUND OFF");
        B.Put(v, s, "btnCloseSet");

        // A top-level object whose FristReminder fields Put fills; each panel's text and OK button
        // live under it.
        GameObject r = B.Go("Reminder");
        FristReminder fr = r.AddComponent<FristReminder>();
        Transform input = B.Put(fr, r.transform, "imgReminderInput");
        B.Text("txtReminder", input, "TILT, TAP THE ARROWS OR TURN THE WHEEL TO STEER");
        B.Put(fr, input, "btnInputOk");
        Transform control = B.Put(fr, r.transform, "imgReminderControl");
        B.Text("txtReminder", control, "HOLD THE PEDALS TO DRIVE AND BRAKE");
        B.Put(fr, control, "btnControlOk");
        v.Reminder = B.Prefab(r);
        v.tsHighSpeed = Tip("tsHighSpeed", "HIGH SPEED: OVER 100 KM/H SCORES 50 A SECOND");
        v.tsOverTake = Tip("tsOverTake", "OVERTAKE AT OVER 100 KM/H FOR POINTS");
        v.tsOverTakeCombo = Tip("tsOverTakeCombo", "COMBO: OVERTAKE AGAIN WITHIN 3 SECONDS");
        v.tsErrorRoad = Tip("tsErrorRoad", "WRONG SIDE: TIME HERE EARNS COINS");
        // Buttons nothing wires stay out of sight.
        B.Fill(v, B.Go("Unused", ui, false).transform);
    }

    /// <summary>
    /// Each tip is a top-level prefab holding its text and an OK button wired to FristTs.btnOk.
    /// </summary>
    static GameObject Tip(string name, string text)
    {
        GameObject go = B.Go(name);
        B.Text("txtTip", go.transform, text);
        go.AddComponent<FristTs>().btnOk = B.Button("btnOk", go.transform);
        return B.Prefab(go);
    }

    static void OverView(Transform canvas)
    {
        OverViewPresenter v = B.Add<OverViewPresenter>("OverView", canvas);
        // The over view's UI starts hidden.
        Transform ui = B.Ui(v, false);
        B.Put(v, ui, "imgBroken");
        // The crash dialog starts inactive, with its countdown at "5" and the btnFree and
        // btnCancel buttons under it.
        Transform c = (v.imgCrashed = B.Add<Image>("imgCrashed", ui, false)).transform;
        B.Text("txtCrashed", c, "CRASHED! WATCH AN AD TO GO ON?");
        v.tangkuangAni = c.gameObject.AddComponent<TangkuangAni>();
        v.tangkuangAni.txtTime = B.Text("txtCountdown", c, "5");
        B.Put(v, c, "btnFree", "btnCancel");
        // The run's figures stand from the crash on; the over screen adds its buttons.
        (v.txtScore, v.txtScoreCoins) = Row(ui, "txtScore", "txtScoreCoins");
        (v.txtDistance, v.txtDistanceCoins) = Row(ui, "txtDistance", "txtDistanceCoins");
        (v.txtMiss, v.txtMissCoins) = Row(ui, "txtMiss", "txtMissCoins");
        (v.txtHighSpeedTime, v.txtHighSpeedCoins) = Row(ui, "txtHighSpeedTime", "txtHighSpeedCoins");
        (v.txtErrorRoadTime, v.txtErrorRoadCoins) = Row(ui, "txtErrorRoadTime", "txtErrorRoadCoins");
        // The total gets a row of its own with a single text.
        v.txtTotalCoins = B.Text("txtTotalCoins", B.Go("row", ui).transform, "");
        // The over panel with restart and menu starts inactive.
        Transform o = (v.imgOver = B.Add<Image>("imgOver", ui, false)).transform;
        B.Put(v, o, "btnRestart", "btnMenu");

        GameObject r = B.Go("RatePanel");
        B.Text("txtRate", r.transform, "ENJOYING THE RIDE? RATE US!");
        // Put wires RatePanel's two buttons; its return value is not needed here.
        B.Put(r.AddComponent<RatePanel>(), r.transform, "btnRate", "btnCanel");
        v.rate = B.Prefab(r);
        B.Fill(v, B.Go("Unused", ui, false).transform);
    }

    /// <summary>
    /// Adds an image named name with a caption under it.
    /// </summary>
    static Image Img(string name, Transform parent, string text)
    {
        Image i = B.Add<Image>(name, parent);
        // Substring(3) drops "img", so "imgonmirrors" gets the caption "txtonmirrors".
        B.Text("txt" + name.Substring(3), i.transform, text);
        return i;
    }

    /// <summary>
    /// Every row is named "row" and holds two empty texts, which Show prints with nothing after the
    /// colon until they are set.
    /// </summary>
    static (Text, Text) Row(Transform parent, string a, string b)
    {
        Transform row = B.Go("row", parent).transform;
        return (B.Text(a, row, ""), B.Text(b, row, ""));
    }

    // Photo mode: Continue, the free camera on its rig (kept off until JieTu.Start), the pads that
    // move and turn it, and a wheel that rolls it.
    static GameObject PhotoMode()
    {
        GameObject go = B.Go("JieTu");
        JieTu j = go.AddComponent<JieTu>();
        B.Text("txtPhoto", go.transform, "PHOTO MODE: DRAG TO TURN, HOLD AND DRAG TO MOVE");
        j.btnContinue = B.Button("btnContinue", go.transform);
        j.parent = B.Go("PhotoRig", go.transform, false);
        j.move = B.Add<Move>("PhotoCamera", j.parent.transform);
        j.move.gameObject.AddComponent<Camera>();
        // The rotate sensitivity and move speed are both 0.2.
        j.move.sensitivityR = 0.2f;
        j.move.moveSpeed = 0.2f;
        j.move.steer = B.Add<SteeringWheel>("RollWheel", go.transform);
        TouchMove tm = B.Add<TouchMove>("TouchMove", go.transform);
        tm.cameraMove = j.move;
        // The joystick and its base are both created inactive.
        tm.moveJoys = B.Add<Joystick>("Joystick", B.Go("JoystickBase", tm.transform, false).transform, false);
        // TouchRotate and TouchMove drive the same Move component.
        B.Add<TouchRotate>("TouchRotate", go.transform).cameraMove = j.move;
        return B.Prefab(go);
    }
}
