/*
 * Game-wide enumerations: direction, play mode, map, first-time tip kind, lane, AI kind, currency,
 * unlock method, and the reward that a watched ad grants.
 */
using UnityEngine;

public enum Dir {

    ZHENG,
    FAN
}

public enum ModeType {
    One,
    Two,
    Timer,
    No
}

public enum MapType {
    City,
    Desert,
    Snow,
    Hollywood
}

/// <summary>
/// Selects which first-time tip prefab CreateFristTs in the pause panel spawns.
/// </summary>
public enum TStype{
    HighSpeed,
    OverTake,
    OverTakeCombo,
    ErrorRoad
}

public enum Way {
    One,
    Two,
    Three,
    Foure
}

public enum AIType {

    NORMAL,
    SPORT,
    LONG
}

public enum CoinDiamond{
    Coin,//金币
    Diamond//钻石
}

public enum UnLockType{
    Coin,//金币
    Ads//广告
}

public enum  AdGetType{
    None,
    GetCoinInGrage,//在结算页点击免费领取
    GetCar,//领取免费车
    GetMap,//领取免费地图
    GetLifeInGame//游戏中的生命领取
}
