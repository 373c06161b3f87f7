/*
 * Handles trigger entry by testing whether the entering collider is tagged AI.
 */
using UnityEngine;

public class ScoreTirgger : MonoBehaviour
{
    void OnTriggerEnter(Collider col) {
        if (col.tag == "AI")
        {

        }


    }
}
