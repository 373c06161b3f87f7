/*
 * Spawn point driven each frame by SpawnParent. After a random 0–6 s wait it takes an AI car from
 * the pool at its own position and rotation, but only if the pool's active count is below aiNum
 * and no AI car is inside its trigger.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpawnCar : MonoBehaviour {

    private float timer;
    private float restime;
    public Way way;
    private List<GameObject> aiList = new List<GameObject>();
    public bool can = true;

    private void Awake() {
        restime = UnityEngine.Random.Range(0f, 6f);
    }

    public void Spawn() {
        timer += Time.deltaTime;
        if (timer >= restime) {
            timer = 0;
            restime = UnityEngine.Random.Range(0f, 6f);
            if (PoolW.Instance.caraiActive.Count < PoolW.Instance.aiNum && can) {
                PoolW.Instance.GetAICar().BeforeGetObject(way, transform.position, transform.rotation);
            }
        }
    }

    private void OnTriggerEnter(Collider col) {
        if (col.tag == "AI") {
            // aiList tracks each AI car inside, so can becomes true only when the last one leaves.
            can = false;
            aiList.Add(col.gameObject);
        }
    }

    private void OnTriggerExit(Collider col) {
        if (col.tag == "AI") {
            aiList.Remove(col.gameObject);
            if (aiList.Count == 0)
                can = true;
        }
    }
}
