/*
 * Returns AI cars to the pool and deactivates time pickups that enter this trigger.
 */
using UnityEngine;

public class TriggerHideCar : MonoBehaviour {

    private void OnTriggerEnter(Collider col) {
        if (col.tag == "AI") {
            PoolW.Instance.HideAICar(col.gameObject);
        }

        if (col.tag == "AddTime") {
            col.gameObject.SetActive(false);
        }

    }
}
