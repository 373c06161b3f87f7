/*
 * Each frame this calls Spawn on the SpawnCar children found in Awake, and every 6 s it calls
 * AddAINum on the pool.
 */
using UnityEngine;

public class SpawnParent : MonoBehaviour {
    [HideInInspector]
    public GameObject play;
    private SpawnCar[] spawnCars;
    private float timer;

    private void Awake () {
        spawnCars = transform.GetComponentsInChildren<SpawnCar>();
    }

    private void Update() {
        timer += Time.deltaTime;
        if (timer > 6) {
            PoolW.Instance.AddAINum();
            timer = 0;
        }

        for (int i = 0; i < spawnCars.Length; i++) {
            spawnCars[i].Spawn();
        }
    }
}
