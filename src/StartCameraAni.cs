using UnityEngine;

/// <summary>
/// Intro camera on the player's car: flies from where it stands to the chosen camera view,
/// then hands over to the car camera and starts the round.
/// </summary>
public class StartCameraAni : MonoBehaviour
{
    public float duration = 2;

    private Transform target;
    private float t;

    public void StartAni(int view)
    {
        target = GameMgr.Instance.GameController.cameraParent[view];
        t = 0;
        gameObject.SetActive(true);
    }

    void Update()
    {
        // Scaled time: the intro waits while the first-play reminder pauses the game.
        t += Time.deltaTime / duration;
        // Easing from the current place each frame keeps up with the moving car and lands on the target at t = 1.
        transform.position = Vector3.Lerp(transform.position, target.position, t);
        transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, t);
        if (t >= 1)
        {
            gameObject.SetActive(false);
            GameMgr.Instance.GameController.StartGame();
        }
    }
}
