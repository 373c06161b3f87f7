/*
 * Start fills the AI pool. Each physics step turns the wheels 15 degrees and moves forward; speed
 * 12 with 0.02 s steps moves 0.24 units.
 */
using UnityEngine;

public class StartMove : MonoBehaviour {

    public Transform[] wheel;
    public float speed = 12f;

    // Use this for initialization
    void Start () {
        PoolW.Instance.Init(GameContext.gameContext.ais, 5);
    }
	
	void FixedUpdate () {
        for (int i = 0; i < wheel.Length; i++) {
            wheel[i].transform.Rotate(Vector3.left * 15);
        }

        transform.Translate(Vector3.forward * Time.deltaTime * speed);

    }
}
