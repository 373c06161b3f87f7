using UnityEngine;
using UnityEngine.UI;

// The Start scene: the GameContext object (with the car and traffic prefabs), the package check,
// the menu canvas with the share/quit panel and the daily offer, and the menu's driving car.
static class StartScene
{
    public static bool isTest;

    static readonly Color[] bodyColors =
    {
        new Color(1, 0, 0), new Color(0, 0.3f, 1), new Color(1, 1, 1), new Color(0.1f, 0.1f, 0.1f),
        new Color(1, 0.8f, 0), new Color(0, 0.7f, 0.2f), new Color(1, 0.5f, 0), new Color(0.6f, 0, 0.8f),
    };

    public static void Build()
    {
        Context();

        B.Go("ApplicationCheck").AddComponent<ApplicationCheck>();

        Transform canvas = B.Go("Canvas").transform;
        canvas.gameObject.AddComponent<CanvasScaler>();

        MenuViewPresenter menu = B.Add<MenuViewPresenter>("MenuView", canvas);
        Transform ui = B.Ui(menu);
        menu.go = B.Go("go", menu.transform, false);
        B.Text("txtLoading", menu.go.transform, "LOADING...");
        menu.bigGiftPanel = B.Add<BigGiftPanel>("BigGiftPanel", canvas, false);
        menu.bigGiftPanel.iapname = "special.offer";
        B.Text("txtOffer", menu.bigGiftPanel.transform, "SPECIAL OFFER: ALL CARS, NO ADS");
        B.Fill(menu.bigGiftPanel);
        B.Fill(menu, ui);

        ShareViewPresenter share = B.Add<ShareViewPresenter>("ShareView", canvas);
        B.Fill(share, B.Ui(share, false));

        StartMove car = B.Add<StartMove>("StartMove", null);
        car.wheel = new Transform[4];
        for (int i = 0; i < 4; i++) car.wheel[i] = B.Go("Wheel" + i, car.transform).transform;
    }

    // The GameContext object with the car and traffic prefabs; a later scene's copy removes itself.
    public static void Context()
    {
        GameObject ctx = B.Go("GameContext");
        GameContext gc = ctx.AddComponent<GameContext>();
        gc.isTest = isTest;
        gc.prefabs = new PlayShare[bodyColors.Length];
        for (int i = 0; i < gc.prefabs.Length; i++) gc.prefabs[i] = Car(i, i == bodyColors.Length - 1);
        gc.ais = new GameObject[4];
        for (int i = 0; i < gc.ais.Length; i++) gc.ais[i] = Traffic(i);
        ctx.AddComponent<SoundManager>();
        ctx.AddComponent<AdsBehaviour>();
        ctx.AddComponent<UnityAds>();
        ctx.AddComponent<AdmobAds>();
    }

    // A car the player can pick: its body material carries the colour; a motorbike's front light
    // sits at Body/CarLight, a car's at Body/Light.
    static PlayShare Car(int id, bool moto)
    {
        GameObject go = B.Go("Car" + id);
        PlayShare share = go.AddComponent<PlayShare>();
        share.bodyMaterial = new Material(Shader.Find("Standard")) { name = "Body" + id };
        share.bodyMaterial.SetColor("_Color", bodyColors[id]);
        GameObject body = B.Go("Body", go.transform);
        body.AddComponent<MeshRenderer>().sharedMaterials = new[] { share.bodyMaterial };
        B.Go(moto ? "CarLight" : "Light", body.transform);
        B.Go("Light", go.transform);
        CarParts.Drive(go, moto);
        B.Prefab(go);
        return share;
    }

    // A traffic car: tag AI, a box to be hit and passed; CarAI picks its speed when it is placed.
    static GameObject Traffic(int i)
    {
        GameObject go = B.Go("Traffic" + i);
        go.tag = "AI";
        go.layer = 10; // the police car's lane rays see traffic on this layer
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(2, 1.5f, 4.5f);
        go.AddComponent<Rigidbody>().isKinematic = true;
        go.AddComponent<CarAI>();
        return B.Prefab(go);
    }
}
