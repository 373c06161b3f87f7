using System;

/// <summary>
/// One row of the car sheet. A car has one row per upgrade level, in level order. The stat columns
/// are [coinDiamond, price, value]; price is [unLockType, amount] and is read from the car's first row.
/// </summary>
[Serializable]
public class CarInfoConfigSheet
{
    public int carid;
    public string carname;
    public float[] price;
    public int toMaxPrice;
    public float[] carMaxSpeed;   // km/h
    public float[] carAcc;
    public float[] carNos;        // 燃料(氮气)秒数
    public int[] carBrake;
}
