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
        GameView(canvas);
        InfoView(canvas);
        PauseView(canvas);
        OverView(canvas);
    }

    static Transform Ui<T>(PanelBase<T> p, bool active = true) => (p.UIGameObject = B.Go("UIGameObject", p.transform, active)).transform;

    static void GameView(Transform canvas)
    {
        GameViewPresenter v = B.Add<GameViewPresenter>("GameView", canvas);
        Transform ui = Ui(v);
        InputSystem input = B.Add<InputSystem>("InputSystem", null);
        Transform g = (input.gControll = B.Go("gControll", ui)).transform;
        Transform a = (input.aControll = B.Go("aControll", ui)).transform;
        Transform w = (input.wControll = B.Go("wControll", ui)).transform;
        v.btnThrottleG = B.Button("btnThrottleG", g);
        v.btnBrakeG = B.Button("btnBrakeG", g);
        v.btnBrakeG_gas = B.Button("btnBrakeG_gas", g);
        v.btnSteerLeft = B.Button("btnSteerLeft", a);
        v.btnSteerRight = B.Button("btnSteerRight", a);
        v.btnThrottleA = B.Button("btnThrottleA", a);
        // The name GameViewPresenter.BtnAlways answers for the arrow set's brake.
        v.btnBrakeA = B.Button("btnBrakeA1", a);
        v.btnBrakeA_gas = B.Button("btnBrakeA_gas", a);
        v.btnThrottleW = B.Button("btnThrottleW", w);
        v.btnBrakeW = B.Button("btnBrakeW", w);
        input.steeringWheel = B.Add<SteeringWheel>("SteeringWheel", w);
        input.steeringWheel.transform.position = new Vector3(160, 120, 0);
        v.jieTuObj = PhotoMode();
        B.Fill(v, ui);
    }

    static void InfoView(Transform canvas)
    {
        GameInfoViewPresenter v = B.Add<GameInfoViewPresenter>("GameInfoView", canvas);
        Transform ui = Ui(v);
        v.imgSpeed = B.Add<Image>("imgSpeed", ui);
        v.imgIndic = B.Add<Image>("imgIndic", v.imgSpeed.transform);
        v.txtCurrentSpeed = B.Text("txtCurrentSpeed", v.imgSpeed.transform, "00");
        v.txtCurrentGear = B.Text("txtCurrentGear", v.imgSpeed.transform, "1");
        v.txtScore = B.Text("txtScore", ui, "0");
        v.txtDistance = B.Text("txtDistance", ui, "0.00");
        v.imgTime = B.Add<Image>("imgTime", ui);
        v.txtTime = B.Text("txtTime", v.imgTime.transform, "60");
        v.uiMoveAni = v.imgTime.gameObject.AddComponent<UIMoveAni>();
        v.imgHighSpeed = B.Add<Image>("imgHighSpeed", ui, false);
        v.txtHighSpeed = B.Text("txtHighSpeed", v.imgHighSpeed.transform, "0.0");
        v.imgErrorRoad = B.Add<Image>("imgErrorRoad", ui, false);
        v.txtErrorRoadTime = B.Text("txtErrorRoadTime", v.imgErrorRoad.transform, "0.0");
        v.imgOverTake = B.Add<Image>("imgOverTake", ui);
        v.txtCombo = B.Text("txtCombo", v.imgOverTake.transform, "X1");
        v.imgComboTime = B.Add<Image>("imgComboTime", v.imgOverTake.transform);
        v.LeftScoreAni = B.Add<ScoreAni>("txtLeftScore", ui, false);
        v.RightScoreAni = B.Add<ScoreAni>("txtRightScore", ui, false);
        v.LeftScoreAni.gameObject.AddComponent<Text>();
        v.RightScoreAni.gameObject.AddComponent<Text>();
        B.Fill(v, ui);
    }

    static void PauseView(Transform canvas)
    {
        PauseViewPresenter v = B.Add<PauseViewPresenter>("PauseView", canvas);
        Transform ui = Ui(v, false);
        v.pauseAni = B.Add<PauseAni>("PauseAni", v.transform, false);
        v.pauseAni.txtNum = B.Text("txtNum", v.pauseAni.transform, "3");
        Transform p = (v.imgPause = B.Add<Image>("imgPause", ui)).transform;
        B.Text("txtPaused", p, "PAUSED");
        v.btnResume = B.Button("btnResume", p);
        v.btnRestart = B.Button("btnRestart", p);
        v.btnQuit = B.Button("btnQuit", p);
        v.btnShowSet = B.Button("btnShowSet", p);
        Transform s = (v.imgSet = B.Add<Image>("imgSet", ui, false)).transform;
        v.dropCamera = B.Add<Dropdown>("dropCamera", s);
        v.dropControl = B.Add<Dropdown>("dropControl", s);
        v.dropGAS = B.Add<Dropdown>("dropGAS", s);
        v.btnMirrors = B.Button("btnMirrors", s);
        v.imgonmirrors = Img("imgonmirrors", v.btnMirrors.transform, "MIRRORS ON");
        v.imgoffmirrors = Img("imgoffmirrors", v.btnMirrors.transform, "MIRRORS OFF");
        v.btnSound = B.Button("btnSound", s);
        v.imgonsound = Img("imgonsound", v.btnSound.transform, "SOUND ON");
        v.imgoffsound = Img("imgoffsound", v.btnSound.transform, "SOUND OFF");
        v.btnCloseSet = B.Button("btnCloseSet", s);

        GameObject r = B.Go("Reminder");
        FristReminder fr = r.AddComponent<FristReminder>();
        fr.imgReminderInput = B.Add<Image>("imgReminderInput", r.transform);
        B.Text("txtReminder", fr.imgReminderInput.transform, "TILT, TAP THE ARROWS OR TURN THE WHEEL TO STEER");
        fr.btnInputOk = B.Button("btnInputOk", fr.imgReminderInput.transform);
        fr.imgReminderControl = B.Add<Image>("imgReminderControl", r.transform);
        B.Text("txtReminder", fr.imgReminderControl.transform, "HOLD THE PEDALS TO DRIVE AND BRAKE");
        fr.btnControlOk = B.Button("btnControlOk", fr.imgReminderControl.transform);
        v.Reminder = B.Prefab(r);
        v.tsHighSpeed = Tip("tsHighSpeed", "HIGH SPEED: OVER 100 KM/H SCORES 50 A SECOND");
        v.tsOverTake = Tip("tsOverTake", "OVERTAKE AT OVER 100 KM/H FOR POINTS");
        v.tsOverTakeCombo = Tip("tsOverTakeCombo", "COMBO: OVERTAKE AGAIN WITHIN 3 SECONDS");
        v.tsErrorRoad = Tip("tsErrorRoad", "WRONG SIDE: TIME HERE EARNS COINS");
        // Buttons nothing wires stay out of sight.
        B.Fill(v, B.Go("Unused", ui, false).transform);
    }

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
        Transform ui = Ui(v, false);
        v.imgBroken = B.Add<Image>("imgBroken", ui);
        Transform c = (v.imgCrashed = B.Add<Image>("imgCrashed", ui, false)).transform;
        B.Text("txtCrashed", c, "CRASHED! WATCH AN AD TO GO ON?");
        v.tangkuangAni = c.gameObject.AddComponent<TangkuangAni>();
        v.tangkuangAni.txtTime = B.Text("txtCountdown", c, "5");
        v.btnFree = B.Button("btnFree", c);
        v.btnCancel = B.Button("btnCancel", c);
        // The run's figures stand from the crash on; the over screen adds its buttons.
        (v.txtScore, v.txtScoreCoins) = Row(ui, "txtScore", "txtScoreCoins");
        (v.txtDistance, v.txtDistanceCoins) = Row(ui, "txtDistance", "txtDistanceCoins");
        (v.txtMiss, v.txtMissCoins) = Row(ui, "txtMiss", "txtMissCoins");
        (v.txtHighSpeedTime, v.txtHighSpeedCoins) = Row(ui, "txtHighSpeedTime", "txtHighSpeedCoins");
        (v.txtErrorRoadTime, v.txtErrorRoadCoins) = Row(ui, "txtErrorRoadTime", "txtErrorRoadCoins");
        v.txtTotalCoins = B.Text("txtTotalCoins", B.Go("row", ui).transform, "");
        Transform o = (v.imgOver = B.Add<Image>("imgOver", ui, false)).transform;
        v.btnRestart = B.Button("btnRestart", o);
        v.btnMenu = B.Button("btnMenu", o);

        GameObject r = B.Go("RatePanel");
        B.Text("txtRate", r.transform, "ENJOYING THE RIDE? RATE US!");
        RatePanel rate = r.AddComponent<RatePanel>();
        rate.btnRate = B.Button("btnRate", r.transform);
        rate.btnCanel = B.Button("btnCanel", r.transform);
        v.rate = B.Prefab(r);
        B.Fill(v, B.Go("Unused", ui, false).transform);
    }

    static Image Img(string name, Transform parent, string text)
    {
        Image i = B.Add<Image>(name, parent);
        B.Text("txt" + name.Substring(3), i.transform, text);
        return i;
    }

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
        j.move.sensitivityR = 0.2f;
        j.move.moveSpeed = 0.2f;
        j.move.steer = B.Add<SteeringWheel>("RollWheel", go.transform);
        TouchMove tm = B.Add<TouchMove>("TouchMove", go.transform);
        tm.cameraMove = j.move;
        tm.moveJoys = B.Add<Joystick>("Joystick", B.Go("JoystickBase", tm.transform, false).transform, false);
        B.Add<TouchRotate>("TouchRotate", go.transform).cameraMove = j.move;
        return B.Prefab(go);
    }
}
