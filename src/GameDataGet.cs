/*
 * Reads car and map configuration from two assets loaded by name from Resources. For cars, every
 * row whose carid matches is one upgrade level, in asset order. Each stat array holds a currency
 * type, a price and a value, and lookups past the last level fall back to the last row. Maps are
 * read from the map array by index. Every lookup builds and returns a new data object.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameDataGet
{
    public static GameDataGet Instance;
    public CarInfoConfigSheetSerializableSet carInfoSet;
    public MapInfoConfigSheetSerializableSet mapInfoSet;
    public GameDataGet()
    {
        Instance = this;
        InitCarInfo();
        InitMapInfo();
    }

    void InitCarInfo()
    {
        if (carInfoSet == null)
        {
            // The as cast gives null if the asset is missing or of another type. Each accessor
            // calls this again before use, so a null set is reloaded.
            carInfoSet = Resources.Load("CarInfoConfigSheetSerializableSet") as CarInfoConfigSheetSerializableSet;
        }
    }
    void InitMapInfo()
    {
        if (mapInfoSet == null)
        {
            mapInfoSet = Resources.Load("MapInfoConfigSheetSerializableSet") as MapInfoConfigSheetSerializableSet;
        }
    }

    /// <summary>
    /// Rescans the whole config array on every call, and Car's stat getters call this on each
    /// access. Row order in the asset decides the level order.
    /// </summary>
    public List<CarInfoConfigSheet> GetCarInfos(int carid)
    {
        InitCarInfo();
        List<CarInfoConfigSheet> list = new List<CarInfoConfigSheet>();
        for (int i = 0; i < carInfoSet.CarInfoConfigs.Length; i++)
        {
            if (carInfoSet.CarInfoConfigs[i].carid == carid)
            {
                list.Add(carInfoSet.CarInfoConfigs[i]);
            }
        }
        return list;
    }
    /// <summary>
    /// 获取指定车辆解锁金额和钻石
    /// </summary>
    public CarData GetCarInfoCoinOrDiaAndPrice(int carid)
    {
        CarData carData = new CarData();
        List<CarInfoConfigSheet> list = GetCarInfos(carid);
        // Unlock terms come from the first row: price[0] is the unlock type and price[1] the
        // amount. A car id with no rows makes list[0] throw.
        carData.unLockType = (UnLockType)(int)list[0].price[0];
        carData.price = list[0].price[1];
        carData.carName = list[0].carname;
        carData.toMaxPrice = list[0].toMaxPrice;
        return carData;
    }
    /// <summary>
    /// 获取指定车辆指定等级得到下一等级所需要的金额和钻石
    /// </summary>
    public CarUpData GetCarInfoSpeed(int carid, int level)
    {
        CarUpData carData = new CarUpData();
        List<CarInfoConfigSheet> list = GetCarInfos(carid);
        // Clamp: with 5 rows, level 7 reads row 4, the same as level 4. The array layout is
        // [currency type, price, stat value].
        if (level < list.Count)
        {
            carData.coinDiamond = (CoinDiamond)(int)list[level].carMaxSpeed[0];
            carData.price = (int)list[level].carMaxSpeed[1];
            carData.theValue = list[level].carMaxSpeed[2];
        }
        else
        {
            carData.coinDiamond = (CoinDiamond)(int)list[list.Count - 1].carMaxSpeed[0];
            carData.price = (int)list[list.Count - 1].carMaxSpeed[1];
            carData.theValue = list[list.Count - 1].carMaxSpeed[2];
        }
        return carData;
    }
    /// <summary>
    /// 获取指定车辆指定等级得到下一等级所需要的金额和钻石
    /// </summary>
    public CarUpData GetCarInfoAcc(int carid, int level)
    {
        CarUpData carData = new CarUpData();
        List<CarInfoConfigSheet> list = GetCarInfos(carid);
        // Same layout and clamp as speed, read from carAcc.
        if (level < list.Count)
        {
            carData.coinDiamond = (CoinDiamond)(int)list[level].carAcc[0];
            carData.price = (int)list[level].carAcc[1];
            carData.theValue = list[level].carAcc[2];
        }
        else
        {
            carData.coinDiamond = (CoinDiamond)(int)list[list.Count - 1].carAcc[0];
            carData.price = (int)list[list.Count - 1].carAcc[1];
            carData.theValue = list[list.Count - 1].carAcc[2];
        }
        return carData;
    }
    /// <summary>
    /// 获取指定车辆指定等级得到下一等级所需要的金额和钻石
    /// </summary>
    public CarUpData GetCarInfoBrake(int carid, int level)
    {
        CarUpData carData = new CarUpData();
        List<CarInfoConfigSheet> list = GetCarInfos(carid);
        // Same layout and clamp, read from carBrake.
        if (level < list.Count)
        {
            carData.coinDiamond = (CoinDiamond)list[level].carBrake[0];
            carData.price = list[level].carBrake[1];
            carData.theValue = list[level].carBrake[2];
        }
        else
        {
            carData.coinDiamond = (CoinDiamond)list[list.Count - 1].carBrake[0];
            carData.price = list[list.Count - 1].carBrake[1];
            carData.theValue = list[list.Count - 1].carBrake[2];
        }
        return carData;
    }
    /// <summary>
    /// 获取指定车辆指定等级得到下一等级所需要的金额和钻石
    /// </summary>
    public CarUpData GetCarInfoNos(int carid, int level)
    {
        CarUpData carData = new CarUpData();
        List<CarInfoConfigSheet> list = GetCarInfos(carid);
        // Same layout and clamp, read from carNos, which backs Car's fuel track.
        if (level < list.Count)
        {
            carData.coinDiamond = (CoinDiamond)(int)list[level].carNos[0];
            carData.price = (int)list[level].carNos[1];
            carData.theValue = list[level].carNos[2];
        }
        else
        {
            carData.coinDiamond = (CoinDiamond)(int)list[list.Count - 1].carNos[0];
            carData.price = (int)list[list.Count - 1].carNos[1];
            carData.theValue = list[list.Count - 1].carNos[2];
        }
        return carData;
    }

    public MapData GetMapInfoCoinOrDiaAndPrice(int mapid)
    {
        InitMapInfo();
        // mapid is used as a direct array index, so map ids follow asset order; locktype holds
        // [unlock type, price].
        return new MapData
        {
            mapName = mapInfoSet.MapInfoConfigs[mapid].scene_name,
            unLockType = (UnLockType)(int)mapInfoSet.MapInfoConfigs[mapid].locktype[0],
            price = mapInfoSet.MapInfoConfigs[mapid].locktype[1]
        };
    }



}
