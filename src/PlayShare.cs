using UnityEngine;

/// <summary>
/// On each car prefab: the body material the garage paints. The material is shared, so a colour set
/// in the garage is the colour the car drives with.
/// </summary>
public class PlayShare : MonoBehaviour
{
    public Material bodyMaterial;

    public void SetCubeMap(Cubemap cubeMap)
    {
        bodyMaterial.SetTexture("_Cube", cubeMap);
    }

    public void SetBodyMaterialColor(Color color)
    {
        bodyMaterial.SetColor("_Color", color);
    }
}
