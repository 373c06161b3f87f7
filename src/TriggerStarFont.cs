using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Zone in front of the player's car: keeps the traffic cars ahead, so a hit can be
/// told to be a run into the back of one.
/// </summary>
public class TriggerStarFont : MonoBehaviour
{
    public List<GameObject> cars = new List<GameObject>();

    void Awake()
    {
        GetComponentInParent<LineCarControl>().tsf = this;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("AI") && !cars.Contains(col.gameObject))
        {
            cars.Add(col.gameObject);
        }
    }

    void OnTriggerExit(Collider col)
    {
        cars.Remove(col.gameObject);
    }

    public bool Check(GameObject car)
    {
        return cars.Contains(car);
    }
}
