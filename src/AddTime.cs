/*
 * While the player's collider is inside this trigger zone, the controller's addTime flag and the
 * UI move animation stay on; leaving the zone turns both off.
 */
using UnityEngine;

public class AddTime : MonoBehaviour {
	
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            GameMgr.Instance.GameController.addTime = true;
            GameInfoViewPresenter.Instance.uiMoveAni.enabled = true;
        }
    }

    void OnTriggerExit (Collider col)
    {
        if (col.CompareTag("Player"))
        {
            GameMgr.Instance.GameController.addTime = false;
            GameInfoViewPresenter.Instance.uiMoveAni.enabled = false;
        }
    }
    void Update()
    {

        // The zone deactivates once it is more than 50 units behind the player car, e.g. zone at
        // z=100 and car at z=151 gives -51.
        if (transform.position.z - GameMgr.Instance.GameController.lineCarControl.transform.position.z < -50)
        {
            gameObject.SetActive(false);
        }
    }
}
