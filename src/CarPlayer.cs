using UnityEngine;

/// <summary>
/// Marks the player's car that ChooseCar points at.
/// </summary>
public class CarPlayer : MonoBehaviour
{
}
