/*
 * Holds a CarPlayer reference that is set in the Unity inspector.
 */
using UnityEngine;

public class ChooseCar : MonoBehaviour {

    public CarPlayer carPlayer;
}
