/*
 * Drives a player car or motorcycle along a track, with its dials, camera, body sway, automatic
 * gears and crash handling. Awake wires up components, splits setup between the "Garage" scene and
 * play scenes, and disables the component, so Update runs only during the crash slide that
 * CollisionOver starts and GetLife ends. Move takes steering, throttle and brake from its caller;
 * it updates speed, moves the transform and eases the camera and body toward targets. It then
 * computes revs, picks a gear, runs the gear-change bob and sets the dials. Gear raises
 * changeGear, and once changeGearing is set, ChangeGear plays the bob and calls GearChange, which
 * applies that gear's acceleration and camera kick.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class LineCarControl : MonoBehaviour {
    public bool isMoto;
    public Transform cameraTransform;
    public Transform cameraFollow1;
    public Transform cameraFollow2;
    public Transform cameraFollow3;
    public Transform cameraContnier;
    public SimpleColorCorrection simpleColorCorrection;
    [HideInInspector]
    public Camera carCamera;
    public StartCameraAni startCameraAni;
    GameObject light;
    public GameObject backCamera;
    public Transform shadowTran;
    public TriggerStar[] ts;
    [HideInInspector]
    public TriggerStarFont tsf;
    [HideInInspector]
    public LineCarAudio lineCarAudio;
    public HandAniController handAniController;
    [HideInInspector]
    public Rigidbody rigi;
    [HideInInspector]
    public Collider collider;
    public Transform Body;
    [SerializeField]
    GameObject hand;
    public GameObject rearLight;
    [HideInInspector]
    public GameObject fontLight;
    public LineWheel leftSkid;
    public LineWheel rightSkid;
    public Transform[] wheelMesh;
    public Transform steeringWheel;
    private float steeringRotationX;
    public Transform speedPointer;
    public Transform gearPointer;
    /// <summary>
    /// Rest angle of the speed needle, read in Awake; SetPointerAngle turns the needle away from it
    /// by up to 180 degrees at MaxSpeed.
    /// </summary>
    float speedPointerAngleZ;
    [HideInInspector]
    public AudioSource fullAudioSource;
    public GameObject flame;
    /// <summary>
    /// speed times 3.6, the same scale as MaxSpeed, the gear bands and the speed dial.
    /// </summary>
    public float CurrentSpeed;
    /// <summary>
    /// 1 while boost fuel burns and 0 otherwise; Move adds it into the pitch weight, so boosting
    /// keeps the body pitch at full strength.
    /// </summary>
    int full;
    /// <summary>
    /// Forward speed used by Translate per second; Move holds it between 7.77778 and MaxSpeed /
    /// 3.6.
    /// </summary>
    [HideInInspector]
    public float speed;
    [HideInInspector]
    public float Brake;
    [HideInInspector]
    public float Acc;
    [HideInInspector]
    public float Fuel;
    /// <summary>
    /// Top speed on the CurrentSpeed scale; running out of boost fuel takes 20 off it.
    /// </summary>
    [HideInInspector]
    public float MaxSpeed;
    [HideInInspector]
    public bool start;
    /// <summary>
    /// Throttle acceleration per second that Move actually uses; GearChange sets it to a fraction
    /// of Acc for the current gear.
    /// </summary>
    [HideInInspector]
    public float acc;
    public int m_GearNum;
    /// <summary>
    /// The speed ratio CurrentSpeed / MaxSpeed is split into this many equal bands, one per gear.
    /// </summary>
    static int NoOfGears = 5;
    /// <summary>
    /// Smoothed 0..1 position of the speed ratio inside the current gear's band, driving revs and
    /// the gear dial.
    /// </summary>
    float m_GearFactor;
    public float Revs;
    /// <summary>
    /// Distance the body has slid back during the crash slide; GetLife resets it.
    /// </summary>
    float overZ = 0;
    [HideInInspector]
    public bool useFull;
    public int bodyRotationY;
    public int bodyRotationX;
    public float bodyRotationZ;
    /// <summary>
    /// Camera local z while accelerating or boosting, chosen by SetCarConfig.
    /// </summary>
    private float cameraMaxZ;
    public float pitch;
    Quaternion target;
    Quaternion wheelTarget;
    public bool wheelControl;
    /// <summary>
    /// Sideways angle in degrees reached at full steer, used by the drift term in Move.
    /// </summary>
    public int Xspeed;
    float timer;

    void Awake() {
        lineCarAudio = GetComponent<LineCarAudio>();
        // Only the car takes the hand controller from this object; the motorcycle keeps the
        // reference assigned in the inspector.
        if (!isMoto)
        {
            handAniController = GetComponent<HandAniController>();
        }
        speedPointerAngleZ = speedPointer.localEulerAngles.z;
        // Separate source for the boost sound, so Move can stop it on its own when fuel runs out.
        fullAudioSource = gameObject.AddComponent<AudioSource>();
        fullAudioSource.playOnAwake = false;
        rigi = GetComponent<Rigidbody>();
        collider = GetComponent<Collider>();
        light = transform.FindChild("Light").gameObject;
        light.SetActive(false);
        // Play scenes get lights, audio, skid marks and the camera; the Garage scene removes the
        // cameras, intro animation and hands instead.
        if (SceneManager.GetActiveScene().name != "Garage") {
            if (isMoto)
            {
                fontLight = transform.FindChild("Body/CarLight").gameObject;
                fontLight.SetActive(false);
            }
            else {
                fontLight = transform.FindChild("Body/Light").gameObject;
                fontLight.SetActive(false);
            }
            lineCarAudio.enabled = true;
            lineCarAudio.source.enabled = true;
            // Both wheels get the same Skidmarks instance, so one wheel's StopAuido halts the
            // shared skid sound.
            Skidmarks skidmarks = FindObjectOfType(typeof(Skidmarks)) as Skidmarks;
            if (leftSkid && rightSkid) {
                rightSkid.Init(skidmarks);
                leftSkid.Init(skidmarks);
            }
            carCamera = simpleColorCorrection.GetComponent<Camera>();
        } else {
            backCamera.gameObject.SetActive(false);
            Destroy(startCameraAni.gameObject);
            Destroy(cameraContnier.gameObject);
            if (isMoto)
            {
                handAniController.gameObject.SetActive(false);
            }
            else {
                hand.SetActive(false);
            }
        }
        Xspeed = isMoto ? 25: 15;
        
        steeringRotationX = steeringWheel.eulerAngles.x;
        // The boost clip is loaded only when the resource manager exists.
        if (ResManager.Instance != null)
        {
            fullAudioSource.clip = ResManager.Instance.LoadPrefab(SoundManager.Instance.ResDir + "dq") as AudioClip;
        }
        if (rearLight)
        {
            rearLight.SetActive(false);
        }
        Body.transform.localPosition = Vector3.zero;
        // Starts disabled, so Update (the crash slide) stays off until CollisionOver;
        // OnCollisionEnter tests enabled == false to ignore walls during the slide.
        enabled = false;
    }

    public float maxSteerAngle = 45;
    /// <summary>
    /// Scratch vector shared by Move, SetPointerAngle, ChangeGear and Update; every use writes all
    /// three components before reading it.
    /// </summary>
    Vector3 temp = Vector3.zero;
    /// <summary>
    /// steer is clamped to -1..1 and accel to 0..1, but the pedal branches match only exact 0 or 1,
    /// so a partial accel such as 0.5 changes speed only through the clamp below.
    /// </summary>
    public void Move(float steer, float accel, int brake) {
        steer = Mathf.Clamp(steer, -1, 1);
        accel = Mathf.Clamp(accel, 0, 1);
        // Smoothed steer kept in the public steerInput; the rest of Move uses the raw value.
        steerInput = Mathf.Lerp(steerInput, steer, Time.deltaTime * 10);
        if (!wheelControl) {
            if (isMoto)
            {
                // The handlebar turns relative to the body with the inspector offset added,
                // rolling up to maxSteerAngle degrees on z at full steer.
                steeringWheel.rotation = Quaternion.Lerp(steeringWheel.rotation, Body.transform.rotation * Quaternion.Euler(motoSteeringWheeAngleBC.x, motoSteeringWheeAngleBC.y, steer * maxSteerAngle + motoSteeringWheeAngleBC.z), Time.deltaTime * 3);

                // In camera view 0 the camera slides up to 0.3 sideways toward the turn and rolls
                // up to 8 degrees against it.
                if (GameMgr.Instance.GameController.currentCameraParentIndex == 0)
                {
                    temp.y = 0;
                    temp.z = 0;
                    temp.x = Mathf.Lerp(cameraTransform.localPosition.x, steer * 0.3f, Time.deltaTime * 5);
                    cameraTransform.localPosition = temp;
                    cameraTransform.localRotation = Quaternion.Lerp(cameraTransform.localRotation, Quaternion.Euler(cameraTransform.localEulerAngles.x, cameraTransform.localEulerAngles.y, -steer * 8), Time.deltaTime * 5);
                }
            }
        }
        else {
            // The wheel is tilted 21 degrees on x and rolled against steer, e.g. steer 0.5 with
            // maxSteerAngle 45 targets -22.5 on z.
            wheelTarget = transform.rotation * Quaternion.Euler(21, 0, steer * maxSteerAngle * -1);
            steeringWheel.rotation = Quaternion.Lerp(steeringWheel.rotation, wheelTarget, Time.deltaTime * 3);
        }
        // Boost overrides the pedals: speed rises 10 per second and Fuel falls 1 per second until
        // it reaches zero.
        if (useFull)
        {
            speed += Time.deltaTime * 10;
            Fuel -= Time.deltaTime;
            // Forces bodyRotationX negative whatever its sign; the branches set the pitch
            // direction this way, and only accel plus brake or running out of fuel make it
            // positive.
            bodyRotationX = -(bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
            targetCameraZ = cameraMaxZ;
            full = 1;
            targetAngleCameraX = 0;
            if (Fuel <= 0)
            {
                // Ending boost takes 20 off MaxSpeed, stops its sound and flame, and restores the
                // positive pitch sign.
                MaxSpeed -= 20;
                useFull = false;
                fullAudioSource.Stop();
                full = 0;
                bodyRotationX = bodyRotationX > 0 ? bodyRotationX : -bodyRotationX;
                flame.SetActive(false);
            }
        }
        else if (accel == 1 && brake==0)
        {
            speed += Time.deltaTime * acc;
            bodyRotationX = -(bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, pitch, Time.deltaTime * 10);
            targetAngleCameraX = 0;
            targetAngleCameraXspeed = 5;
            targetCameraZ = cameraMaxZ;
            cameraspeed = 2;
        }
        else if (accel == 0 && brake == 1)
        {
            speed -= Time.deltaTime * Brake;
            bodyRotationX = -(bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10);
            targetAngleCameraX = 5;
            targetAngleCameraXspeed = 5;
            targetCameraZ = 0;
            cameraspeed = 2;
        }
        else if (accel == 0 && brake == 0)
        {
            // With neither pedal pressed, speed falls 2 per second and the camera returns at half
            // the usual rate.
            speed -= Time.deltaTime * 2;
            bodyRotationX = -(bodyRotationX > 0 ? bodyRotationX : -bodyRotationX);
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10);
            targetAngleCameraX = 0;
            targetAngleCameraXspeed = 5;
            targetCameraZ = 0;
            cameraspeed = 1;
        }
        else if (accel == 1 && brake == 1)
        {
            speed -= Time.deltaTime * Brake;
            bodyRotationX = bodyRotationX > 0 ? bodyRotationX : -bodyRotationX;
            lineCarAudio.p = Mathf.Lerp(lineCarAudio.p, 0, Time.deltaTime * 10);
            targetAngleCameraX = 5;
            targetAngleCameraXspeed = 5;
            targetCameraZ = 0;
            cameraspeed = 2;
        }
        // Pitch weight: 0 when coasting, otherwise 1, so bodyRotationX tilts the body only while a
        // pedal or boost is active.
        float c = accel + brake + full;
        c = Mathf.Clamp(c, 0, 1);
        // Speed is capped at MaxSpeed / 3.6, e.g. MaxSpeed 180 gives 50, and floored at 7.77778,
        // which is 28 on the CurrentSpeed scale.
        if (speed * 3.6f >= MaxSpeed)
        {
            speed = MaxSpeed * 0.27778f;
        }
        else if (speed < 7.77778f)
        {
            speed = 7.77778f;
            targetAngleCameraX = 0;
            targetAngleCameraXspeed = 0.3f;
        }

        if (GameMgr.Instance.GameController.currentCameraParentIndex == 0)
        {
            // View 0 scales forward motion by cos(16 degrees times steer) times 1.3, about 1.25 at
            // full steer; the other views move at plain speed and spin each wheel mesh by speed
            // degrees per call.
            transform.Translate(Vector3.forward * Time.deltaTime * speed * Mathf.Cos(0.27925268f * steer) * 1.3f);

        }
        else {
            transform.Translate(Vector3.forward * Time.deltaTime * speed);
            for (int i = 0; i < wheelMesh.Length; i++)
            {
                wheelMesh[i].Rotate(Vector3.right * speed);
            }
        }
        // Sideways drift is sin(Xspeed times steer, in degrees) times 1.3, e.g. the car at full
        // steer moves about 0.34 times speed sideways.
        transform.Translate(Vector3.right * Time.deltaTime * speed * Mathf.Sin(0.017453292f * Xspeed * steer) * 1.3f);
        target = Quaternion.Euler(bodyRotationX * c, bodyRotationY * steer, bodyRotationZ * steer);
        // The body moves a fixed 20 percent of the way to its target tilt on each call.
        Body.rotation = Quaternion.Lerp(Body.rotation, target, 0.2f);
        // GearChange sets a negative pull-back that decays here to 0 at cameraspeedGear, so the
        // camera drops back briefly after each shift.
        targetCameraZGear = Mathf.Lerp(targetCameraZGear, 0, cameraspeedGear * Time.deltaTime);
        temp.y = cameraTransform.localPosition.y;
        temp.x = cameraTransform.localPosition.x;
        temp.z = targetCameraZ + targetCameraZGear;
        cameraTransform.localPosition = Vector3.Lerp(cameraTransform.localPosition, temp, cameraspeed * Time.deltaTime);
        temp.y = cameraTransform.localEulerAngles.y;
        temp.z = cameraTransform.localEulerAngles.z;
        temp.x = targetAngleCameraX;
        cameraTransform.localEulerAngles = Vector3.Lerp(cameraTransform.localEulerAngles, temp, targetAngleCameraXspeed * Time.deltaTime);

        CurrentSpeed = speed * 3.6f;
        my_CurvedWorld_Controller.speed = speed;
        CalculateRevs();
        // changeGear blocks new shifts until ChangeGear finishes the bob.
        if (!changeGear)
        {
            Gear();
        }
        // After a crash, the gear bob and steering skids stop updating.
        if (!GameMgr.Instance.over)
        {
            ChangeGear();
            UpdateSteerSkid(steer, brake);
        }
        SetPointerAngle();
        // The shadow keeps its world yaw and roll, but its pitch is zeroed.
        temp.y = shadowTran.eulerAngles.y;
        temp.z = shadowTran.eulerAngles.z;
        temp.x = 0;
        shadowTran.eulerAngles = temp;
    }
    float gearPointerAngleZ;
    float targetPointAngleZ;
    private void SetPointerAngle() {
        temp.x = speedPointer.localEulerAngles.x;
        temp.y = speedPointer.localEulerAngles.y;
        // The needle turns from its rest angle by the speed ratio times 180, e.g. half of MaxSpeed
        // turns it 90 degrees.
        temp.z = speedPointerAngleZ - (CurrentSpeed / MaxSpeed) * 180;
        speedPointer.localEulerAngles = temp;

        // The gear needle sweeps from 131 at the bottom of the gear band to the target that
        // GearChange set, e.g. 29 in third gear.
        gearPointerAngleZ = Mathf.Lerp(targetPointAngleZ, 131, 1 - m_GearFactor);
        temp.x = gearPointer.transform.eulerAngles.x;
        temp.y = gearPointer.transform.eulerAngles.y;
        temp.z = gearPointerAngleZ;
        gearPointer.transform.rotation = Quaternion.Euler(temp);
    }
    bool gearUp;
    public float steerInput;
    public bool changeGear;
    public bool changeGearing;
    /// <summary>
    /// While changeGearing is set, time advances 2 per second, so the curve scaled by
    /// changeGearAmplitude plays over half a second; GearChange then applies the gear and
    /// changeGear clears.
    /// </summary>
    void ChangeGear()
    {
        if (changeGearing)
        {
            temp.x = temp.y = temp.z = 0;
            changeGearTime += Time.deltaTime * 2;
            temp.y = bodyAnimationCurve.Evaluate(changeGearTime) * changeGearAmplitude;
            Body.localPosition = temp;
            
            if (changeGearTime >= 1) {
                changeGearTime = 0;
                changeGearing = false;
                GearChange();
                changeGear = false;
            }
        }
    }
    float changeGearAmplitude = 1;
    float changeGearT = 3;
    float changeGearTime;
    /// <summary>
    /// Applies the gear already chosen by Gear: sound, label, bob size, camera kick and an
    /// acceleration from 95 percent of Acc in first down to 20 percent in fifth; other gear numbers
    /// update only the sound, label and dial target.
    /// </summary>
    public void GearChange() {
        lineCarAudio.OnGearChange(m_GearNum, gearUp);
        PanelBase<GameInfoViewPresenter>.Instance.txtCurrentGear.text = m_GearNum.ToString();
        switch (m_GearNum) {
        case 1:
            changeGearAmplitude = 1;
            changeGearT = 2;
            targetCameraZGear = -0.05f;
            cameraspeedGear = 2;
            acc = Acc * 0.95f;
            break;
        case 2:
            changeGearAmplitude = 2;
            changeGearT = 5;
            targetCameraZGear = -0.15f;
            cameraspeedGear = 3;
            acc = Acc * 0.9f;
            break;
        case 3:
            changeGearAmplitude = 1.5f;
            changeGearT = 5;
            targetCameraZGear = -0.15f;
            cameraspeedGear = 3;
            acc = Acc * 0.8f;
            break;
        case 4:
            changeGearAmplitude = 1.2f;
            changeGearT = 6;
            targetCameraZGear = -0.15f;
            cameraspeedGear = 3;
            acc = Acc * 0.7f;
            break;
        case 5:
            changeGearAmplitude = 1;
            changeGearT = 7;
            targetCameraZGear = -0.15f;
            cameraspeedGear = 3;
            acc = Acc * 0.2f;
            break;
        }
        // Gear dial target is 131 minus 34 per gear, e.g. fifth gives -39.
        targetPointAngleZ = 131 - m_GearNum * 34;

    }

    /// <summary>
    /// Shifts one gear when the speed ratio leaves the current band, e.g. gear 2 holds between 0.4
    /// and 0.6, and a ratio of 0.65 moves up to gear 3.
    /// </summary>
    void Gear() {
        float f = Mathf.Abs(CurrentSpeed / MaxSpeed);
        float upgearlimit = (1.0f / NoOfGears) * (m_GearNum + 1);
        float downgearlimit = (1.0f / NoOfGears) * m_GearNum;
        if (m_GearNum > 0 && f < downgearlimit) {
            m_GearNum--;
            // The gear never drops below 1, and any shift landing on first returns without the
            // hand animation or changeGear, so GearChange does not run for it.
            if (m_GearNum <= 0) {
                m_GearNum = 1;
            }
            if (m_GearNum == 1)
            {
                return;
            }
            gearUp = false;
            handAniController.ChangeGear();
            changeGear = true;
        }
        else if (m_GearNum < NoOfGears && f > upgearlimit) {
            m_GearNum++;
            if (m_GearNum == 1)
            {
                return;
            }
            gearUp = true;
            handAniController.ChangeGear();
            changeGear = true;
        }
    }
    /// <summary>
    /// Ease-out curve, e.g. 0.4 maps to 1 - 0.6 * 0.6 = 0.64.
    /// </summary>
    float CurveFactor(float factor)
    {
        return 1 - (1 - factor) * (1 - factor);
    }

    public float ULerp(float from, float to, float value)
    {
        return (1.0f - value) * from + value * to;
    }
    /// <summary>
    /// InverseLerp clamps to 0..1, e.g. gear 2 at ratio 0.5 targets 0.5, and the factor eases
    /// toward that target at rate 5 per second.
    /// </summary>
    void CalculateGearFactor()
    {
        var f = (1 / (float)NoOfGears);
        var targetGearFactor = Mathf.InverseLerp(f * m_GearNum, f * (m_GearNum + 1), CurrentSpeed / MaxSpeed);
        m_GearFactor = Mathf.Lerp(m_GearFactor, targetGearFactor, Time.deltaTime * 5f);
    }

    /// <summary>
    /// Each gear's revs start at a floor that rises with the gear and climb to 1 (ULerp(1, 1, x) is
    /// always 1), e.g. gear 2 has a floor of 0.64 and gives 0.82 at a factor of 0.5.
    /// </summary>
    void CalculateRevs()
    {
        CalculateGearFactor();
        var gearNumFactor = m_GearNum / (float)NoOfGears;
        var revsRangeMin = ULerp(0, 1, CurveFactor(gearNumFactor));
        var revsRangeMax = ULerp(1, 1, gearNumFactor);
        Revs = ULerp(revsRangeMin, revsRangeMax, m_GearFactor);
    }

    private int cameraspeed;

    /// <summary>
    /// Sets body sway and camera pull-back for a configuration index; indices 2 and 4 keep the
    /// previous cameraMaxZ, and any other index changes nothing.
    /// </summary>
    public void SetCarConfig(int index) {
        switch (index)
        {
            case 0:
            bodyRotationY = 3;
            bodyRotationX = 0;
            if (isMoto) bodyRotationZ = -15;
                else bodyRotationZ = 1.5f;
            cameraMaxZ = -0.05f;

            break;
            case 1:
            if (isMoto)
            {
                bodyRotationY = 15;
                bodyRotationX = 2;
                bodyRotationZ = -15;
            }
            else {
                bodyRotationY = 8;
                bodyRotationX = 2;
                bodyRotationZ = 4;

            }

            cameraMaxZ = -0.5f;
            break;
            case 2:
            bodyRotationY = 5;
            bodyRotationX = 2;
            bodyRotationZ = 4;
            break;
            case 4:
            bodyRotationY = 4;
            bodyRotationX = 2;
            bodyRotationZ = 4;
            break;
        }
    }
    private float targetCameraZ;
    private float targetCameraZGear;
    private int cameraspeedGear;
    private float targetAngleCameraX;
    private float targetAngleCameraXspeed;
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("AI"))
        {
            // Integer Range excludes the upper bound, so a is 0 or 1 and picks one of two horns.
            int a = Random.Range(0, 2);
            if (a == 1)
            {
                SoundManager.Instance.PlayAudio("medium_horn_0");
            }
            else {
                SoundManager.Instance.PlayAudio("medium_horn_1");
            }
            SoundManager.Instance.PlayAudio("ZQ", transform.position);
            float aiSpeed = col.gameObject.GetComponent<CarAI>().speed;
            // It is a crash if this car is more than 10 faster than the AI car or the two face
            // more than 90 degrees apart; it counts only in modes other than ModeType.No, and only
            // once per crash.
            if ((speed - aiSpeed) > 10 || Vector3.Angle(transform.forward,col.transform.forward) > 90)
            {
                if (MapManager.Instance.currentMap.type != ModeType.No && !GameMgr.Instance.over)
                {
                    SoundManager.Instance.PlayAudio("Collsion");
                    lineCarAudio.source.Stop();
                    GameMgr.Instance.over = true;
                    GameMgr.Instance.GameController.CarCollisionOver(col.gameObject);
                    if (!isMoto)
                    {
                        // The crashed car stops responding to physics; GetLife restores both
                        // settings.
                        rigi.isKinematic = true;
                        collider.isTrigger = true;
                    }
                }
            }
            else if (tsf.Check(col.gameObject)){
                speed -= 15;
            }
        }
       
        // Walls count only outside the crash slide: the motorcycle crashes above 60 on the
        // CurrentSpeed scale, while the car starts the Moca loop that OnCollisionExit stops.
        if (col.gameObject.CompareTag("Wall") && enabled == false) {
            if (isMoto)
            {
                if (CurrentSpeed > 60 && MapManager.Instance.currentMap.type != ModeType.No && !GameMgr.Instance.over)
                {
                    SoundManager.Instance.PlayAudio("Collsion");
                    lineCarAudio.source.Stop();
                    GameMgr.Instance.over = true;
                    GameMgr.Instance.GameController.CarCollisionOver(null);

                }
            }
            else {
                SoundManager.Instance.PlayLoopAuido("Moca");
            }
        }
    }
    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.CompareTag("Wall") )
        {
            SoundManager.Instance.StopLoopAudio();
        }
    }

    /// <summary>
    /// Starts the crash sequence: enabling the component lets Update run, player input stops and
    /// the color effect begins.
    /// </summary>
    public void CollisionOver(bool b) {
        enabled = true;
        InputSystem.Instance.enabled = false;
        simpleColorCorrection.StartUsing();
    }

    /// <summary>
    /// Undoes the crash so play resumes in first gear, restoring physics, triggers, skids, tsf's
    /// car list and the over flag.
    /// </summary>
    public void GetLife() {
        enabled = false;
        InputSystem.Instance.enabled = true;
        simpleColorCorrection.enabled = false;
        Body.transform.localPosition = Vector3.zero;
        overZ = 0;
        rigi.isKinematic = false;
        collider.isTrigger = false;
        for (int i = 0; i < ts.Length; i++)
        {
            ts[i].go.SetActive(false);
        }
        leftSkid.skiding = false;
        rightSkid.skiding = false;
        leftSkid.enabled = true;
        rightSkid.enabled = true;
        leftSkid.StopAuido();
        tsf.cars.Clear();
        GameMgr.Instance.over = false;
        m_GearNum = 1;
        PanelBase<GameInfoViewPresenter>.Instance.txtCurrentGear.text = m_GearNum.ToString();
    }

    /// <summary>
    /// Crash slide, run only while enabled: the body moves back 20 per second on local z, speed
    /// decays toward 0 at rate 5, and saturation fades to 0.
    /// </summary>
    void Update() {
        InputSystem.Instance.OverUpdate();
        overZ += Time.deltaTime * 20;
        temp.x = temp.y = 0;
        temp.z = -overZ;
        Body.localPosition = temp;
        speed = Mathf.Lerp(speed, 0, Time.deltaTime * 5);
        transform.Translate(Vector3.forward * Time.deltaTime * speed);
        simpleColorCorrection.saturation = Mathf.Lerp(simpleColorCorrection.saturation, 0, Time.deltaTime * 5);
    }
    public void OpenOrCloseFontLight(int i) {
        fontLight.SetActive(!fontLight.activeSelf);
    }
    /// <summary>
    /// Both wheels skid only above speed 27 (97.2 on the CurrentSpeed scale) and before a crash;
    /// releasing the brake clears both and stops the shared skid sound.
    /// </summary>
    public void OnBrakeSkid(bool b) {
        rearLight.SetActive(b);

        if (b)
        {
            if (speed > 27 && !GameMgr.Instance.over) {
                leftSkid.skiding = true;
                rightSkid.skiding = true;
            }
        }
        else {

            leftSkid.skiding = false;
            rightSkid.skiding = false;
            leftSkid.StopAuido();
        }
    }

    /// <summary>
    /// Above speed 27, steer of 0.8 or more skids only the right wheel and -0.8 or less only the
    /// left; otherwise, while braking, OnBrakeSkid's skid is kept. Below 27 nothing changes.
    /// </summary>
    void UpdateSteerSkid(float steer,float brake) {
        if (speed > 27)
        {
            if (steer >= 0.8f)
            {
                rightSkid.skiding = true;
                leftSkid.skiding = false;
            }
            else if (steer <= -0.8f)
            {
                leftSkid.skiding = true;
                rightSkid.skiding = false;
            }
            else if (brake == 0) {
                leftSkid.skiding = false;
                rightSkid.skiding = false;
                leftSkid.StopAuido();
            }
        }
    }

    [HideInInspector]
    public CurvedWorld my_CurvedWorld_Controller;
    public Vector3 motoSteeringWheeAngleBC;

    public AnimationCurve bodyAnimationCurve;
}
