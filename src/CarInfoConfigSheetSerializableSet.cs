using UnityEngine;

/// <summary>
/// The car sheet asset (Resources/CarInfoConfigSheetSerializableSet).
/// </summary>
public class CarInfoConfigSheetSerializableSet : ScriptableObject
{
    public CarInfoConfigSheet[] CarInfoConfigs;
}
