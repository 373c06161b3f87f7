using UnityEngine;

/// <summary>
/// Skid marks of all wheels, kept in a ring: the oldest section gives way to the newest.
/// Each section links to the one before it (lastIndex), so a mark is drawn as a strip.
/// The skid sound on the same object plays while marks are laid.
/// </summary>
public class Skidmarks : MonoBehaviour
{
    public int maxMarks = 512;
    [HideInInspector]
    public AudioSource audio;

    class MarkSection
    {
        public Vector3 pos;
        public Vector3 normal;
        public float intensity;
        public int lastIndex;
    }

    private MarkSection[] skidmarks;
    private int numMarks;

    void Awake()
    {
        skidmarks = new MarkSection[maxMarks];
        for (int i = 0; i < maxMarks; i++)
        {
            skidmarks[i] = new MarkSection();
        }
        audio = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Lays one section at pos; lastIndex is the section it continues (-1 starts a mark).
    /// Returns the new section's index.
    /// </summary>
    public int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, int lastIndex)
    {
        int index = numMarks % maxMarks;
        MarkSection curr = skidmarks[index];
        // Lifted a little off the road so the mark is not hidden by it.
        curr.pos = pos + normal * 0.02f;
        curr.normal = normal;
        curr.intensity = Mathf.Clamp01(intensity);
        curr.lastIndex = lastIndex;
        numMarks++;
        if (!audio.isPlaying)
        {
            audio.Play();
        }
        return index;
    }
}
