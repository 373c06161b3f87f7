/*
 * Turns player input into LineCarControl.Move calls. SwitchController picks tilt, arrow buttons or
 * a steering wheel, shows the matching UI object and reads the GAS setting. Update computes
 * steerInput from the chosen source, while UI calls to Brake and Accel set handBrake and
 * motorInput. FixedUpdate sends these values to the car once the controller has started, and zeros
 * before that. The component disables itself in Awake and is enabled during scene setup.
 */
using UnityEngine;

public enum InputType
{
    Keyboard,
    Mobile
}

public class InputSystem : MonoBehaviour 
{
    public static InputSystem Instance;

    public InputType controllType;
    public LineCarControl lineCarControl;
    float motorInput;
    float steerInput;
    int handBrake;

    [Header("Components")]
    public SteeringWheel steeringWheel;

    //ui支持更改界面
    private bool sWheelControl = false;

    public GameObject wControll;
    public GameObject aControll;
    public GameObject gControll;

    private Vector3 curAc;
    public float GetAxisH = 0;
    private bool accelInput = false;
    private bool arrowInput = false;

    [Header("Accelerometer")]
    public float accelSensibility = 10;
    public float accelSmooth = 0.5f;
    [HideInInspector]
    public bool left = false;
    [HideInInspector]
    public bool right = false;
    
    private bool gas;
    /// <summary>
    /// Index 0 selects tilt, 1 arrow buttons and 2 the steering wheel; any other value turns all
    /// three modes off and leaves the UI objects unchanged, so steerInput stops updating.
    /// </summary>
    public void SwitchController(int i)
    {
        gas = SetManager.Instance.GAS;
        sWheelControl = false;
        arrowInput = false;
        accelInput = false;

        if (i == 0)
        {
            wControll.SetActive(false);
            aControll.SetActive(false);
            gControll.SetActive(true);
            accelInput = true;
        }
        else if (i == 1)
        {
            wControll.SetActive(false);
            aControll.SetActive(true);
            gControll.SetActive(false);
            arrowInput = true;
        }
        else if (i == 2)
        {
            wControll.SetActive(true);
            aControll.SetActive(false);
            gControll.SetActive(false);
            sWheelControl = true;
        }

        GameViewPresenter.Instance.SetGAS(i,gas);
        // With GAS on, the throttle is held at 1 and Accel is ignored; only Brake drops it to 0
        // while the brake is held.
        if (gas)
        {
            motorInput = 1;
        }
    }

    void Awake()
    {
        Instance = this;
        // The component starts disabled, so FixedUpdate does not reach GameController before the
        // scene setup has created it.
        enabled = false;
    }

    void Start()
    {
        //控制系统默认为移动设备感应
        controllType = InputType.Mobile;
    }


    void Update()
    {
        if (accelInput)
        {
            // Tilt steering multiplies the acceleration by 5 and clamps it, so a sideways tilt of
            // 0.2 already gives full lock.
            steerInput = Input.acceleration.x * 5;
            steerInput = Mathf.Clamp(steerInput, -1, 1);
        }
        else if (sWheelControl)
        {
            steerInput = steeringWheel.GetClampedValue();
        }
        else if (arrowInput)
        {
            if (left)
            {
                steerInput -= Time.deltaTime * 5;
                // Clamping to [-1, 0] snaps any rightward steer straight to 0 when left is
                // pressed, so a change of direction starts from centre.
                steerInput = Mathf.Clamp(steerInput, -1, 0);
            }
            if (right)
            {
                steerInput += Time.deltaTime * 5;
                steerInput = Mathf.Clamp(steerInput, 0, 1);
            }
            if (!left && !right)
            {
                // With neither button held, the value eases back toward centre instead of jumping
                // to 0.
                steerInput = Mathf.Lerp(steerInput, 0, Time.deltaTime * 5);
            }
        }
    }

    void FixedUpdate () 
    {

        if (GameMgr.Instance.GameController.start)
        {
            lineCarControl.Move(steerInput, motorInput, handBrake);
        }
        else
        {
            lineCarControl.Move(0, 0, 0);
        }
	}

    //游戏结束  1.2秒带甸后减速
    public void OverUpdate()
    {
        lineCarControl.Move(0, motorInput, handBrake);
    }


    //松开方向盘回弹
    public void SteerRelease()
    {
        if (controllType == InputType.Mobile)
        {
            steerInput = 0f;
        }
    }

    public void Brake(bool state)
    {
        if (state)
        {
            if (gas)
            {
                motorInput = 0;
            }
            handBrake = 1;
            lineCarControl.OnBrakeSkid(true);
        }
        else
        {
            handBrake = 0;
            lineCarControl.OnBrakeSkid(false);
            if (gas)
            {
                motorInput = 1;
            }
        }
    }

    //踩油门
    public void Accel(bool state)
    {
        if (!gas)
        {
            if (state)
            {
                motorInput = 1;
            }
            else
            {
                motorInput = 0;
            }
        }
    }
}
