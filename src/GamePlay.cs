/*
 * Builds a race scene on Start. It detaches the camera rigs, score trigger and roads, spawns the
 * selected car prefab at this transform, and creates a new GameController. It then wires the car
 * into the police cars, the curved-world pivot, the audio list and the spawner. After that it
 * loads the game, initialises the player, shows the reminder on the first run, enables input and
 * starts the in-game music. Each physics step and late update is then forwarded to GameMgr.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour {

    public static GamePlay Instance;

    public bool openAiCarLight = false;

    //车上挂的摄像机
    public SpawnParent spawnParent;

    //副摄像机
    public Transform CameraFollow3;
    public Vector3 follow;

    //加分车
    public GameObject TirggerScoreCar;

    //路
    public Transform roads;

    public Transform[] roadWay;

    //车辆反射球
    public Cubemap cubeMap;
    void Awake()
    {
        Instance = this;
    }

	void Start ()
    {
        // Unparenting these objects stops them from following this spawn transform.
        spawnParent.transform.parent = null;
        //摄像机位置初始化
        CameraFollow3.transform.parent = null;

        TirggerScoreCar.transform.parent = null;

        roads.transform.parent = null;

        follow.x = this.transform.position.x;
        follow.y = this.transform.position.y + 7f;
        follow.z = 8.05f;

        GameMgr.Instance.over = false;
        //加载车辆
        GameObject car = Instantiate(GameContext.gameContext.prefabs[CarManager.Instance.CurrentCar.id].gameObject, transform.position, transform.rotation);

        spawnParent.play = car;
        // The controller must exist before the following lines assign its lineCarControl and
        // spawnParent fields.
        GameMgr.Instance.GameController = new GameController();


        GameMgr.Instance.GameController.lineCarControl = car.GetComponent<LineCarControl>();//获取控制脚本
        foreach (PoliceCar police in FindObjectsOfType<PoliceCar>()) police.player = GameMgr.Instance.GameController.lineCarControl;

        car.GetComponent<PlayShare>().SetCubeMap(cubeMap);
        //设置弯曲路

        CurvedWorld curvedWorld = FindObjectOfType<CurvedWorld>();
        curvedWorld.curvedWorld_Controller.pivotPoint = car.transform;

        GameMgr.Instance.GameController.lineCarControl.my_CurvedWorld_Controller = curvedWorld;

        GameMgr.Instance.GameController.spawnParent = spawnParent;

        SetManager.Instance.audioList.Add(GameMgr.Instance.GameController.lineCarControl.lineCarAudio.source);

        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.StopBGM();
        }
        GameMgr.Instance.LoadGame();

        GameMgr.Instance.GameController.InitPlayer();
        //弹出第一次新手引导

        if (PlayerManager.Instance.PlayGameNum == 1)
        {
            PauseViewPresenter.Instance.CreateReminder();
        }


        // The count is read before this increment, so the reminder shows only when the stored
        // value was 1.
        PlayerManager.Instance.PlayGameNum++;

        InputSystem.Instance.enabled = true;

        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.StopBGM();
        }
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayBGM("BGM2");
        }
	}
	
	void FixedUpdate ()
    {
        GameMgr.Instance.GameUpdate();
	}


    void LateUpdate()
    {
        GameMgr.Instance.LateUpdate();
    }
}
