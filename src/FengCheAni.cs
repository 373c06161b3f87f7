/*
 * Spins every assigned transform about its local forward axis at 50 degrees per second.
 */
using UnityEngine;

public class FengCheAni : MonoBehaviour {

    public Transform[] fengche;
    private void Update()
    {
        for (int i = 0; i < fengche.Length; i++)
        {
            fengche[i].transform.Rotate(Vector3.forward*Time.deltaTime*50);
        }
    }
}
