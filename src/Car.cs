/*
 * Holds one car's unlock terms, upgrade levels, colour and colour locks. Saved values are read
 * from PreviewLabs.PlayerPrefs at construction, and the property setters write each change back.
 * Unlock terms and per-level stats come from GameDataGet, where each config row for this car is
 * one upgrade level. The row count caps all four upgrade tracks: speed, brake, fuel and
 * acceleration. Stat getters look up the row for the current, next or capped level, and
 * GameDataGet clamps any level past the last row to that row. GameDataGet.Instance and
 * GameContext.gameContext must exist before a Car is built.
 */
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class Car
{
    /// <summary>
    /// Each saved key is one of these prefixes followed by the car id, e.g. id 3 gives "C.active3"
    /// for the lock flag.
    /// </summary>
    public const string STR_CARACTIVE = "C.active";
    public const string INT_SPEEDLEVEL = "INT_SPEEDLEVEL";
    public const string INT_BRAKELEVEL = "INT_BRAKELEVEL";
    public const string INT_FUELLEVEL = "INT_FUELLEVEL";
    public const string INT_ACCLEVEL = "INT_ACCLEVEL";
    public const string STR_COLOR = "STR_COLOR";
    public const string STR_COLORLODKED = "STR_COLORLODKED";
    public const string STR_FRIST_SET_COLOR = "STR_FRIST_SET_COLOR";
    public const string STR_INIT_COLOR = "STR_INIT_COLOR";
    public const string CAR_AD_NUM = "CAR_AD_NUM";
    public bool[] colorLockeds = new bool[10];
    bool isfrist;
    public int id;
    /// <summary>
    /// Number of config rows for this car; a track counts as maxed once its level reaches this
    /// value.
    /// </summary>
    int level;
    bool locked;
    int fuelLevel;
    int speedLevel;
    int brakeLevel;
    int accLevel;
    public Color initColor;
    public Color color;
    UnLockType unLockType;
    float price;
    int adNum;
    int toMaxPrice;
    /// <summary>
    /// Per-colour lock flags filled in the constructor, where index 0 is set to unlocked.
    /// </summary>
    public bool[] colorLocked = new bool[10];

    public string CarnName
    {
        get;
        private set;
    }

    public bool Locked
    {
        get { return locked; }
        // Setters store the value and save it at once, so every change survives a restart. The
        // constructor assigns the fields directly, so loading writes nothing back.
        set
        {
            locked = value;
            PlayerPrefs.SetBool(STR_CARACTIVE + id, value);
        }
    }
    public int AdNum
    {
        get { return adNum; }
        set
        {
            adNum = value;
            PlayerPrefs.SetInt(CAR_AD_NUM + id, value);
        }
    }
    public int SpeedLevel
    {
        get { return speedLevel; }
        set
        {
            speedLevel = value;
            PlayerPrefs.SetInt(INT_SPEEDLEVEL + id, value);
        }
    }
    public int BrakeLevel
    {
        get { return brakeLevel; }
        set
        {
            brakeLevel = value;
            PlayerPrefs.SetInt(INT_BRAKELEVEL + id, value);
        }
    }
    public int FuelLevel
    {
        get { return fuelLevel; }
        set
        {
            fuelLevel = value;
            PlayerPrefs.SetInt(INT_FUELLEVEL + id, value);
        }
    }
    public int AccLevel
    {
        get { return accLevel; }
        set
        {
            accLevel = value;
            PlayerPrefs.SetInt(INT_ACCLEVEL + id, value);
        }
    }
    public Car(int id)
    {
        this.id = id;
        // Unlock type, price, max-upgrade price and name all come from the car's first config row.
        CarData carData = GameDataGet.Instance.GetCarInfoCoinOrDiaAndPrice(id);
        // With 5 rows each track runs from 0 to 5. Levels 4 and 5 both read the last row, because
        // GameDataGet clamps the index.
        level = GameDataGet.Instance.GetCarInfos(id).Count;
        unLockType = carData.unLockType;
        price = carData.price;
        toMaxPrice = carData.toMaxPrice;
        CarnName = carData.carName;
        adNum = PlayerPrefs.GetInt(CAR_AD_NUM + id, 0);
        // A car with no saved flag starts locked; CarManager.Init unlocks car 0.
        locked = PlayerPrefs.GetBool(STR_CARACTIVE + id, true);
        speedLevel = PlayerPrefs.GetInt(INT_SPEEDLEVEL + id, 0);
        brakeLevel = PlayerPrefs.GetInt(INT_BRAKELEVEL + id, 0);
        fuelLevel = PlayerPrefs.GetInt(INT_FUELLEVEL + id, 0);
        accLevel = PlayerPrefs.GetInt(INT_ACCLEVEL + id, 0);
        // The saved colour key is "CarOK" plus the id. Without one, the colour defaults to the
        // matching prefab's body material _Color, so prefabs needs at least id + 1 entries.
        color = PlayerPrefs.GetColor("CarOK" + id, GameContext.gameContext.prefabs[id].bodyMaterial.GetColor("_Color"));
        for (int i = 0; i < colorLocked.Length; i++)
        {
            // Keys look like "CarOK2STR_COLOR3" for car 2, colour 3; colours with nothing saved
            // default to locked.
            colorLocked[i] = PlayerPrefs.GetBool("CarOK" + id + STR_COLOR + i, true);
        }
        // Colour 0 is unlocked in memory only; nothing is saved for it here.
        colorLocked[0] = false;
    }

    /// <summary>
    /// Raises each track that is below the cap to the cap. This goes through the setters, so each
    /// raise is saved; tracks already at or above the cap are left alone.
    /// </summary>
    public void UpToMax()
    {
        if (SpeedLevel < level)
        {
            SpeedLevel = level;
        }
        if (BrakeLevel < level)
        {
            BrakeLevel = level;
        }
        if (FuelLevel < level)
        {
            FuelLevel = level;
        }
        if (AccLevel < level)
        {
            AccLevel = level;
        }
    }

    #region Get属性
    //解锁方式
    public UnLockType UnLockType
    {
        get { return unLockType; }
    }

    public float Price
    {
        get
        {
            // Ad-unlocked cars cost the ads still missing: price 5 with 2 ads watched gives 3.
            // Coin cars cost the full price, and any other unlock type reports 0.
            switch (UnLockType)
            {
                case UnLockType.Ads:
                    return price - adNum;
                case UnLockType.Coin:
                    return price;
                default:
                    return 0;
            }
        }
    }
    public int ToMaxPrice
    {
        get { return toMaxPrice; }
    }

    public bool SpeedMax
    {
        get { return speedLevel >= level; }
    }
    public bool FuelMax
    {
        get { return fuelLevel >= level; }
    }
    public bool BrakeMax
    {
        get { return brakeLevel >= level; }
    }
    public bool AccMax
    {
        get { return accLevel >= level; }
    }
    public bool AllMax
    {
        get
        {
            // True only when all four tracks have reached the cap.
            if (AccMax && BrakeMax && FuelMax && SpeedMax)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    public int NextSpeedPrice
    {
        // Next* getters read the row for level + 1. At the cap the clamp returns the last row
        // again, so these stay defined and do not throw.
        get { return GameDataGet.Instance.GetCarInfoSpeed(id, speedLevel + 1).price; }
    }
    public CoinDiamond NextSpeedCoinOrDiamond
    {
        get
        {
            return GameDataGet.Instance.GetCarInfoSpeed(id, speedLevel + 1).coinDiamond;
        }
    }
    public int NextBrakePrice
    {
        get { return GameDataGet.Instance.GetCarInfoBrake(id, brakeLevel + 1).price; }
    }
    public CoinDiamond NextBrakeCoinsOrDiamond
    {
        get
        {
            return GameDataGet.Instance.GetCarInfoBrake(id, brakeLevel + 1).coinDiamond;
        }
    }
    public int NextFuelPrice
    {
        get { return GameDataGet.Instance.GetCarInfoNos(id, fuelLevel + 1).price; }
    }
    public CoinDiamond NextFuelCoinsOrDiamond
    {
        get
        {
            return GameDataGet.Instance.GetCarInfoNos(id, fuelLevel + 1).coinDiamond;
        }
    }
    public int NextAccCoins
    {
        get { return GameDataGet.Instance.GetCarInfoAcc(id, accLevel + 1).price; }
    }
    public CoinDiamond NextAccCoinsOrDiamond
    {
        get
        {
            return GameDataGet.Instance.GetCarInfoAcc(id, accLevel + 1).coinDiamond;
        }
    }
    //当前速度
    public float CurrentMaxSpeed
    {
        get
        {
            // Current* getters use the row at the current level, so level 0 is the first row.
            return GameDataGet.Instance.GetCarInfoSpeed(id, speedLevel).theValue;
        }
    }
    //下个速度
    public float NextMaxSpeed
    {
        get
        {
            return GameDataGet.Instance.GetCarInfoSpeed(id, speedLevel + 1).theValue;
        }
    }
    //最大速度
    public float MaxSpeed
    {
        get
        {
            // Max* getters pass level, which equals the row count and so is always clamped to the
            // last row.
            return GameDataGet.Instance.GetCarInfoSpeed(id, level).theValue;
        }
    }

    //当前刹车
    public float CurrentBrake
    {
        get
        {
            return GameDataGet.Instance.GetCarInfoBrake(id, brakeLevel).theValue;
        }
    }
    //下个刹车
    public float NextBrake
    {
        get
        {
            return GameDataGet.Instance.GetCarInfoBrake(id, brakeLevel + 1).theValue;
        }
    }
    //最大刹车
    public float MaxBrake
    {
        get
        {
            return GameDataGet.Instance.GetCarInfoBrake(id, level).theValue;
        }
    }

    //当前燃料
    public float CurrentFuel
    {
        get
        {
            return GameDataGet.Instance.GetCarInfoNos(id, fuelLevel).theValue;
        }
    }
    //下个燃料
    public float NextFuel
    {
        get
        {
            return GameDataGet.Instance.GetCarInfoNos(id, fuelLevel + 1).theValue;
        }
    }
    //最大燃料
    public float MaxFuel
    {
        get
        {
            return GameDataGet.Instance.GetCarInfoNos(id, level).theValue;
        }
    }

    //当前加速
    public float CurrentAcc
    {
        get
        {
            return GameDataGet.Instance.GetCarInfoAcc(id, accLevel).theValue;
        }
    }
    //下个加速
    public float NextAcc
    {
        get
        {
            return GameDataGet.Instance.GetCarInfoAcc(id, accLevel + 1).theValue;
        }
    }
    //最大加速
    public float MaxAcc
    {
        get
        {
            return GameDataGet.Instance.GetCarInfoAcc(id, level).theValue;
        }
    }
    #endregion
}
