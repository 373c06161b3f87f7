using UnityEngine;

// What a car prefab carries to be driven: control, engine sound, hands, cameras, the near-miss and
// front triggers, skid wheels, needles, flame and lights. A motorbike's rider holds its hands.
static class CarParts
{
    public static void Drive(GameObject go, bool moto)
    {
        Transform t = go.transform;
        go.tag = "Player";
        go.AddComponent<Rigidbody>().isKinematic = true;
        Box(go, 0, 0.7f, 0, moto ? 0.8f : 1.8f, 1.4f, moto ? 2.2f : 4.2f);
        go.AddComponent<AudioListener>();
        LineCarControl car = go.AddComponent<LineCarControl>();
        car.isMoto = moto;
        car.pitch = 0.3f;
        car.bodyAnimationCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.05f), new Keyframe(1, 0));
        // The engine source stays off until the car is out of the garage.
        AudioSource engine = go.AddComponent<AudioSource>();
        engine.enabled = false;
        LineCarAudio sound = go.AddComponent<LineCarAudio>();
        sound.enabled = false;
        sound.source = engine;
        sound.m_AudioClip = new AudioClip { name = "Engine", length = 2 };

        car.Body = t.Find("Body");
        car.cameraFollow1 = C("CameraFollow1", t, 0, moto ? 1.5f : 1.1f, moto ? -0.3f : 0.2f);
        car.cameraFollow2 = C("CameraFollow2", t, 0, 2.5f, -6);
        car.cameraFollow3 = C("CameraFollow3", t, 0, 1.6f, 2);
        car.cameraContnier = C("CameraContnier", car.cameraFollow2, 0, 0, 0);
        car.cameraTransform = C("CameraTransform", car.cameraContnier, 0, 0, 0);
        car.simpleColorCorrection = C("Camera", car.cameraTransform, 0, 0, 0).gameObject.AddComponent<SimpleColorCorrection>();
        car.simpleColorCorrection.gameObject.AddComponent<Camera>();
        Transform intro = C("StartCamera", t, 0, 3, 12);
        intro.rotation = Quaternion.Euler(10, 180, 0);
        intro.gameObject.AddComponent<Camera>();
        car.startCameraAni = intro.gameObject.AddComponent<StartCameraAni>();
        intro.gameObject.SetActive(false);
        car.backCamera = C("BackCamera", t, 0, 1.3f, 0.5f).gameObject;
        car.backCamera.AddComponent<Camera>();
        car.shadowTran = C("Shadow", t, 0, 0.02f, 0);
        C("BlobShadow", t, 0, 8, 0).gameObject.AddComponent<BlobShadowController>();

        // Near-miss zones on both sides and the zone ahead.
        car.ts = new TriggerStar[2];
        for (int i = 0; i < 2; i++)
        {
            Transform star = C(i == 0 ? "StarLeft" : "StarRight", t, i == 0 ? -1.6f : 1.6f, 0.7f, 0);
            Box(star.gameObject, 0, 0, 0, 1.4f, 1.4f, 4.2f);
            car.ts[i] = star.gameObject.AddComponent<TriggerStar>();
            car.ts[i].go = C("Star", star, 0, 1.5f, 0).gameObject;
            car.ts[i].go.SetActive(false);
        }
        Transform front = C("Front", t, 0, 0.7f, 5);
        Box(front.gameObject, 0, 0, 0, moto ? 0.8f : 1.6f, 1.4f, 6);
        front.gameObject.AddComponent<TriggerStarFont>();

        car.wheelMesh = new Transform[4];
        for (int i = 0; i < 4; i++)
            car.wheelMesh[i] = C("Wheel" + i, t, moto ? 0 : i % 2 == 0 ? -0.8f : 0.8f, 0.35f, i < 2 ? 1.3f : -1.3f);
        car.leftSkid = car.wheelMesh[2].gameObject.AddComponent<LineWheel>();
        car.rightSkid = car.wheelMesh[3].gameObject.AddComponent<LineWheel>();
        car.steeringWheel = C("SteeringWheel", t, moto ? 0 : -0.4f, 1, 0.6f);
        car.speedPointer = C("SpeedPointer", t, -0.5f, 0.95f, 0.8f);
        car.gearPointer = C("GearPointer", t, -0.3f, 0.95f, 0.8f);
        car.flame = C("Flame", t, 0, 0.4f, -2.2f).gameObject;
        car.flame.SetActive(false);
        car.rearLight = C("RearLight", t, 0, 0.8f, -2.1f).gameObject;

        // A car's driver animates on the car itself, a motorbike's on its rider; the hands are the
        // object the garage hides.
        GameObject driver = moto ? C("Rider", t, 0, 0.8f, -0.2f).gameObject : go;
        HandAniController hands = driver.AddComponent<HandAniController>();
        hands.carController = car;
        hands.animator = driver.AddComponent<Animator>();
        car.handAniController = hands;
        B.Fill(car, t);
    }

    // Every box of the car starts as a trigger; the drive makes the car's own box solid.
    static void Box(GameObject go, float x, float y, float z, float w, float h, float l)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = new Vector3(x, y, z);
        box.size = new Vector3(w, h, l);
        box.isTrigger = true;
    }

    static Transform C(string name, Transform parent, float x, float y, float z)
    {
        Transform c = B.Go(name, parent).transform;
        c.localPosition = new Vector3(x, y, z);
        return c;
    }
}
