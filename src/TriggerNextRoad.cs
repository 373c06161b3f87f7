/*
 * A Player entering this trigger recycles the next road segment.
 */
using UnityEngine;

public class TriggerNextRoad : MonoBehaviour {
	
    private void OnTriggerEnter(Collider col) {
        if (col.tag == "Player") {
            RoadSetting.Instance.SetNextRoad();
        }
    }
}
