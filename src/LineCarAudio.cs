/*
 * Plays a looping engine clip from a random start point and applies the saved mute setting. Each
 * frame it sets the pitch from the car's revs, between pitchMin and pitchMax, scaled by a per-gear
 * multiplier plus the offset p. An upshift past first gear briefly dips the volume.
 */
using System.Collections;
using UnityEngine;
using PreviewLabs;
public class LineCarAudio : MonoBehaviour
{
    public AudioClip m_AudioClip; // Sound of the engine
    private LineCarControl lineCarControl;
    public AudioSource source;
    private float pitch;
    public float p;

    public float pitchMultiplier = 1.0f;
    public float pitchMin = 1.0f;
    public float pitchMax = 2.0f;
    //标准
    private WaitForSeconds ws = new WaitForSeconds(0.1f);

    void Awake()
    {
        lineCarControl = GetComponent<LineCarControl>();
        // Set up the source:
        SetUpEngineAudioSource(m_AudioClip);
    }

    void Update()
    {
        // LineCarControl.ULerp maps Revs onto the pitch range, and Min then caps the result at
        // pitchMax.
        pitch = lineCarControl.ULerp(pitchMin, pitchMax, lineCarControl.Revs);
        pitch = Mathf.Min(pitchMax, pitch);
        source.pitch = pitch * pitchMultiplier + p;
    }

    void SetUpEngineAudioSource(AudioClip clip)
    {
        source.playOnAwake = false;
        source.clip = clip;
        source.loop = true;
        source.time = Random.Range(0f, clip.length);
        source.Play();
        //去除复制音效可以正常工作
       source.mute = PreviewLabs.PlayerPrefs.GetBool("Mute");
    }

    IEnumerator Chanage()
    {
        // The volume drops by 0.25 for 0.1 s and then gets the same amount back.
        source.volume -= 0.25f;

        yield return ws;
        source.volume += 0.25f;
    }


    public void OnGearChange(int gear,bool up)
    {
        if (up && gear != 1)
        {
            StartCoroutine(Chanage());
        }

        switch (gear)
        {
            case 1:
                pitchMultiplier = 0.6f;
                break;
            case 2:
                pitchMultiplier = 0.75f;
                break;
            case 3:
                pitchMultiplier = 0.7f;
                break;
            case 4:
                pitchMultiplier = 0.75f;
                break;
            case 5:
                pitchMultiplier = 0.8f;
                break;
        }
    }
    
}
