using UnityEngine;

/// <summary>
/// Start has no body, so this component has no runtime effect.
/// </summary>
public class TestData : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
    }
}
