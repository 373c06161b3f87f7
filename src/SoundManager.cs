using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds from Resources. Lives on the GameContext object; GameContext calls Init
/// once, so a duplicate GameContext's copy never takes over.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public string ResDir = "Sounds/";          // 音效在Resources下的目录
    public AudioSource btnAudioSource;         // 按钮和一次性音效
    public AudioSource musicAudioCSource;      // 背景音乐
    private AudioSource loopAudioSource;       // 循环音效
    private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    public void Init()
    {
        Instance = this;
        btnAudioSource = AddSource(false);
        musicAudioCSource = AddSource(true);
        loopAudioSource = AddSource(false);
    }

    // The sources follow the mute setting through SetManager.audioList.
    AudioSource AddSource(bool loop)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.playOnAwake = false;
        source.loop = loop;
        source.mute = SetManager.Instance.SoundMute;
        SetManager.Instance.audioList.Add(source);
        return source;
    }

    AudioClip GetClip(string name)
    {
        AudioClip clip;
        if (!clips.TryGetValue(name, out clip))
        {
            clip = Resources.Load(ResDir + name) as AudioClip;
            clips[name] = clip;
        }
        return clip;
    }

    public void PlayAudio(string name)
    {
        btnAudioSource.PlayOneShot(GetClip(name));
    }

    /// <summary>
    /// Plays once from a source placed at position, removed when the clip ends.
    /// </summary>
    public void PlayAudio(string name, Vector3 position)
    {
        GameObject go = new GameObject("Audio " + name);
        go.transform.position = position;
        AudioSource source = go.AddComponent<AudioSource>();
        source.mute = SetManager.Instance.SoundMute;
        source.clip = GetClip(name);
        source.Play();
        Destroy(go, source.clip.length);
    }

    public void PlayBGM(string name)
    {
        musicAudioCSource.clip = GetClip(name);
        PlayBGM();
    }

    /// <summary>
    /// Starts the current music again, e.g. after the mute setting changed.
    /// </summary>
    public void PlayBGM()
    {
        if (SetManager.Instance.SoundMute)
        {
            musicAudioCSource.Stop();
        }
        else
        {
            musicAudioCSource.Play();
        }
    }

    public void StopBGM()
    {
        musicAudioCSource.Stop();
    }

    public void PlayLoopAuido(string name)
    {
        loopAudioSource.clip = GetClip(name);
        loopAudioSource.loop = true;
        loopAudioSource.Play();
    }

    public void StopLoopAudio()
    {
        // Not looping once stopped, so resuming from pause does not start it again.
        loopAudioSource.loop = false;
        loopAudioSource.Stop();
    }
}
