/*
 * Time pickup spawner for timer mode. Start makes one inactive copy of addTime. Update shows that
 * copy again whenever it is inactive and more than 5 s have passed since it was last placed.
 */
using System;
using UnityEngine;

public class SpawnTime : MonoBehaviour {

    private float timer;
    private float restartime = 5;
    [SerializeField]
    private GameObject addTime;
    [HideInInspector]
    public GameObject go;
    private float[] roadWay;
    private Vector3 pos;

    private void Awake() {
        if (MapManager.Instance != null) {
            if (MapManager.Instance.currentMap.type == ModeType.Timer) {
                enabled = true;
            }
        }
    }

    // Use this for initialization
    void Start () {
        go = Instantiate(addTime);
        go.SetActive(false);
        roadWay = RoadSetting.Instance.roadWay;

    }
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;

		if (timer > restartime && !go.activeSelf) {
            // The integer Range picks lanes 0 to 3, so roadWay needs four entries; y and z come
            // from this spawner.
            pos.x = roadWay[UnityEngine.Random.Range(0, 4)];
            pos.y = transform.position.y;
            pos.z = transform.position.z;
            go.SetActive(true);
            go.transform.position = pos;
            timer = 0;
        }
    }
}
