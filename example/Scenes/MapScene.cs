using UnityEngine;
using UnityEngine.SceneManagement;
using VacuumShaders.CurvedWorld;

// A map scene: every map of the map sheet is built by this one builder. Four lanes run along +z
// (x below -1 is the wrong side in two-way mode); the car starts in the third lane. Four road
// segments leapfrog ahead of the car; the spawn points ride ahead of it and the hide trigger
// behind it. The Desert has the police car, the City a windmill.
static class MapScene
{
    static readonly float[] lanes = { -5.25f, -1.75f, 1.75f, 5.25f };
    const float StartX = 1.75f, Segment = 100;

    public static void Build()
    {
        MapUi.Build();
        string map = SceneManager.GetActiveScene().name;

        GamePlay play = B.Add<GamePlay>("GamePlay", null);
        play.transform.position = new Vector3(StartX, 0, 0);
        play.cubeMap = new Cubemap { name = map };
        play.CameraFollow3 = B.Go("CameraFollow3", play.transform).transform;
        play.TirggerScoreCar = Trigger("TriggerScoreCar", play.transform, 0, 0, 9, 2, 4.2f);
        play.TirggerScoreCar.AddComponent<TriggerScore>();

        // The roads' holder stands on x = 0, where RoadSetting places the segments.
        RoadSetting roads = B.Add<RoadSetting>("Roads", play.transform);
        play.roads = roads.transform;
        roads.transform.localPosition = new Vector3(-StartX, 0, 0);
        roads.roadWay = lanes;
        roads.roads = new GameObject[4];
        roads.distance = Segment * roads.roads.Length;
        for (int i = 0; i < roads.roads.Length; i++)
        {
            Transform road = B.Go("Road" + i, roads.transform).transform;
            road.localPosition = new Vector3(0, 0, Segment * i - 20);
            roads.roads[i] = road.gameObject;
            Trigger("Next", road, 0, 0, 20, 6, 1).AddComponent<TriggerNextRoad>();
            // Walls along both edges: a car scrapes them, a motorbike over 60 km/h crashes.
            for (int s = -1; s <= 1; s += 2) Trigger("Wall", road, s * 7.5f, Segment / 2, 1, 3, Segment, "Wall").GetComponent<BoxCollider>().isTrigger = false;
        }
        play.roadWay = new Transform[lanes.Length];
        for (int i = 0; i < lanes.Length; i++)
            (play.roadWay[i] = B.Go("Lane" + i, roads.transform).transform).localPosition = new Vector3(lanes[i], 0, 0);

        // Traffic starts 150 ahead in every lane, on the layer the police car's rays see as free road.
        play.spawnParent = B.Add<SpawnParent>("SpawnParent", play.transform);
        play.spawnParent.enabled = false;
        for (int i = 0; i < lanes.Length; i++)
        {
            GameObject spawn = Trigger("SpawnCar" + i, play.spawnParent.transform, lanes[i] - StartX, 150, 2.5f, 2, 6);
            spawn.layer = 2;
            spawn.AddComponent<SpawnCar>().way = (Way)i;
        }
        Trigger("HideCar", play.spawnParent.transform, -StartX, -30, 24, 6, 2).AddComponent<TriggerHideCar>();
        SpawnTime time = B.Add<SpawnTime>("SpawnTime", play.spawnParent.transform);
        time.transform.localPosition = new Vector3(0, 0, 120);
        time.enabled = false;
        // The time pickup rides a body of its own, so the hide trigger behind the car meets it too.
        GameObject pickup = Trigger("AddTime", null, 0, 0, 3, 3, 3, "AddTime");
        pickup.AddComponent<Rigidbody>().isKinematic = true;
        pickup.AddComponent<AddTime>();
        typeof(SpawnTime).GetField("addTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(time, B.Prefab(pickup));

        CurvedWorld curved = B.Add<CurvedWorld>("CurvedWorld", null);
        curved.curvedWorld_Controller = curved.gameObject.AddComponent<CurvedWorld_Controller>();
        curved.maxX = curved.maxY = 2;

        AudioSource skid = B.Add<AudioSource>("Skidmarks", null);
        skid.playOnAwake = false;
        skid.clip = new AudioClip { name = "Skid", length = 1 };
        skid.gameObject.AddComponent<Skidmarks>();

        if (map == "Desert") Police();
        if (map == "City")
        {
            FengCheAni mill = B.Add<FengCheAni>("Windmill", null);
            mill.transform.position = new Vector3(25, 0, 150);
            mill.fengche = new[] { B.Go("Blades", mill.transform).transform };
        }
    }

    // Starts behind the car in the outer lane; its lane points ride along with it on x = 0.
    static void Police()
    {
        PoliceCar police = B.Add<PoliceCar>("PoliceCar", null);
        police.transform.position = new Vector3(lanes[3], 0, -40);
        police.speed = 20;
        police.angle = 20;
        police.angleSpeed = 3;
        police.road = B.Go("PoliceRoad").transform;
        police.roadWays = new Transform[lanes.Length];
        for (int i = 0; i < lanes.Length; i++)
            (police.roadWays[i] = B.Go("Lane" + i, police.road).transform).localPosition = new Vector3(lanes[i], 0.5f, 0);
        police.audio = police.gameObject.AddComponent<AudioSource>();
        police.audio.playOnAwake = false;
        police.audio.loop = true;
        police.audio.clip = new AudioClip { name = "Siren", length = 2 };
        police.body = B.Go("Body", police.transform).transform;
        police.Wheel1 = B.Go("Wheel1", police.body).transform;
        police.Wheel2 = B.Go("Wheel2", police.body).transform;
        police.BlueLight = B.Go("BlueLight", police.body).transform;
        police.RedLight = B.Go("RedLight", police.body).transform;
    }

    static GameObject Trigger(string name, Transform parent, float x, float z, float w, float h, float l, string tag = "Untagged")
    {
        GameObject go = B.Go(name, parent);
        go.tag = tag;
        go.transform.localPosition = new Vector3(x, 0, z);
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(w, h, l);
        box.isTrigger = true;
        return go;
    }
}
