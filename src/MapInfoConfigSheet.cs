using System;

/// <summary>
/// One row of the map sheet, indexed by map id. locktype is [unLockType, price].
/// </summary>
[Serializable]
public class MapInfoConfigSheet
{
    public string scene_name;
    public float[] locktype;
}
