/*
 * Keeps camera, control, gas, mute and mirror settings, loaded from PreviewLabs PlayerPrefs by the
 * constructor. The constructor also sets the static Instance. SoundMute and UseMirrors apply at
 * once to the audio sources and mirrors held in the public lists. Anything added to a list after a
 * set is not changed until the next set.
 */
using System.Collections.Generic;
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// Settings kept across launches. Each setter writes to PlayerPrefs and takes effect at once.
/// </summary>
public class SetManager
{
    public const string INT_CAMERATYPE = "INT_CAMERATYPE";
    public const string INT_CONTROLTYPE = "INT_CONTROLTYPE";
    public const string STR_GAS = "STR_GAS";
    // LineCarAudio reads the mute flag under this key.
    public const string STR_MUTE = "Mute";
    public const string STR_USEMIRRORS = "STR_USEMIRRORS";

    /// <summary>
    /// Each constructor call replaces this reference, so the last SetManager built is the one used.
    /// </summary>
    public static SetManager Instance;
    /// <summary>
    /// Both lists can hold objects that have since been destroyed. Unity treats a destroyed object
    /// as false, and the setters use this to prune such entries before looping.
    /// </summary>
    public List<GameObject> mirrorList = new List<GameObject>();   // 后视镜
    public List<AudioSource> audioList = new List<AudioSource>();  // 随静音设置的音源

    int cameraType;
    int controlType;
    bool gas;
    bool soundMute;
    bool useMirrors;

    public SetManager()
    {
        Instance = this;
        cameraType = PlayerPrefs.GetInt(INT_CAMERATYPE, 0);
        // 0 tilt, 1 arrow buttons, 2 steering wheel.
        controlType = PlayerPrefs.GetInt(INT_CONTROLTYPE, 0);
        gas = PlayerPrefs.GetBool(STR_GAS, false);
        soundMute = PlayerPrefs.GetBool(STR_MUTE, false);
        // On a fresh install mirrors are on, while gas and mute are off.
        useMirrors = PlayerPrefs.GetBool(STR_USEMIRRORS, true);
    }

    public int CameraType { get { return cameraType; } set { cameraType = value; PlayerPrefs.SetInt(INT_CAMERATYPE, value); } }
    public int ControlType { get { return controlType; } set { controlType = value; PlayerPrefs.SetInt(INT_CONTROLTYPE, value); } }
    public bool GAS { get { return gas; } set { gas = value; PlayerPrefs.SetBool(STR_GAS, value); } }

    public bool SoundMute
    {
        get { return soundMute; }
        set
        {
            soundMute = value;
            PlayerPrefs.SetBool(STR_MUTE, value);
            // Sources of scenes already left are gone.
            audioList.RemoveAll(source => !source);
            // This only reaches sources already in the list; a source added later keeps its own
            // mute state.
            foreach (AudioSource source in audioList)
            {
                source.mute = value;
            }
        }
    }

    public bool UseMirrors
    {
        get { return useMirrors; }
        set
        {
            useMirrors = value;
            PlayerPrefs.SetBool(STR_USEMIRRORS, value);
            SetUseMirrors(value);
        }
    }

    /// <summary>
    /// Nothing is saved here, so newly added mirrors can be brought in line with
    /// SetUseMirrors(UseMirrors).
    /// </summary>
    public void SetUseMirrors(bool b)
    {
        mirrorList.RemoveAll(mirror => !mirror);
        foreach (GameObject mirror in mirrorList)
        {
            mirror.SetActive(b);
        }
    }
}
