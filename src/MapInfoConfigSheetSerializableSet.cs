using UnityEngine;

/// <summary>
/// The map sheet asset (Resources/MapInfoConfigSheetSerializableSet).
/// </summary>
public class MapInfoConfigSheetSerializableSet : ScriptableObject
{
    public MapInfoConfigSheet[] MapInfoConfigs;
}
