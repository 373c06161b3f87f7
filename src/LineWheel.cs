/*
 * Lays skid marks at this wheel's position on each physics step while skiding is set, chaining the
 * segments through the last mark index.
 */
using UnityEngine;

public class LineWheel : MonoBehaviour
{

    private Skidmarks skidmarks;

    /// <summary>
    /// -1 starts a new strip; AddSkidMark returns the index the next segment chains from.
    /// </summary>
    private int lastSkidmark = -1;

    public bool skiding;

    public void Init(Skidmarks skidmarks) {
        this.skidmarks = skidmarks;
    }
    void FixedUpdate()
    {
        SkidMarks();

    }

    void SkidMarks()
    {

        if (skiding)
        {
            lastSkidmark = skidmarks.AddSkidMark(transform.position, Vector3.up, 1, lastSkidmark);
        }
        else
        {
            // end skidmark
            lastSkidmark = -1;
        }
    }

    public void StopAuido() {
        if (skidmarks.audio.isPlaying)
        {
            skidmarks.audio.Stop();
        }
    }
}
