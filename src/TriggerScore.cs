/*
 * An AI car leaving while play continues counts as overtaken; direction is true when it exits at a
 * larger x than this trigger.
 */
using UnityEngine;

public class TriggerScore : MonoBehaviour {

    private void OnTriggerExit(Collider col) {
		if (col.CompareTag ("AI") && !GameMgr.Instance.over) {
			var direction = col.transform.position.x > base.transform.position.x;
			GameMgr.Instance.GameController.OverTake(direction);
		}
	}
}
