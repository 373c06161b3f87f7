/*
 * Recycles road segments in a loop. Each SetNextRoad call, fired from TriggerNextRoad, moves the
 * segment at currentRoad by distance along z and then advances the index, wrapping to 0.
 */
using UnityEngine;

public class RoadSetting : MonoBehaviour {

    public static RoadSetting Instance;
    public GameObject[] roads;
    public float[] roadWay;
    private int currentRoad;
    private float temp;
    public float distance;

    private GameObject map1;
    private GameObject map2;

    private void Awake () {
        Instance = this;
        roadPosition = Vector3.zero;
    }

    Vector3 roadPosition;
    public bool b;

    public void SetNextRoad() {
        if (roads.Length > 4) {
            for (int i = 0; i < roads.Length; i++) {
                roads[i].gameObject.SetActive(true);
            }
            // With more than four segments, all stay shown except the one being moved and the one
            // before it, which wraps to the last segment for index 0.
            roads[currentRoad].gameObject.SetActive(false);
            if (currentRoad - 1 < 0) {
                roads[roads.Length - 1].gameObject.SetActive(false);
            } else {
                roads[currentRoad - 1].gameObject.SetActive(false);
            }
        }
        if (b) {
            // roadPosition keeps x and y at zero, so those local coordinates are reset too.
            roadPosition.z = roads[currentRoad].transform.localPosition.z - distance;
        }
        else {
            // The offset is taken from the segment's own z, so a segment at z 0 with distance 300
            // moves to 300.
            roadPosition.z = roads[currentRoad].transform.localPosition.z + distance;
        }
        roads[currentRoad].transform.localPosition = roadPosition;
        currentRoad++;
        if (currentRoad > roads.Length - 1) currentRoad = 0;
    }
}
