using UnityEngine;

/// <summary>
/// Colour effect of the car camera: saturation 1 is full colour, 0 is grey.
/// Off while driving; the crash turns it on and fades the picture to grey.
/// </summary>
public class SimpleColorCorrection : MonoBehaviour
{
    [Range(0, 1)]
    public float saturation = 1;

    void Awake()
    {
        enabled = false;
    }

    public void StartUsing()
    {
        saturation = 1;
        enabled = true;
    }
}
