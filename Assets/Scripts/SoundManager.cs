using System;
using UnityEngine;

/// <summary>
/// Plays the scene's audio sources by their index in setSource's list.
/// </summary>
[Serializable]
public class SoundManager
{
    public const int START = 1;
    public const int SELECT = 2;
    public const int DIDI = 8;
    public const int SOUND321 = 10;
    public static AudioSource[] sources;
    public static bool isSoundPlay = true;

    /// <summary>
    /// In StartUI's order: button, start, select, stop, coin, destroy, default run, speed run,
    /// didi, collider and 321.
    /// </summary>
    public static void setSource(params AudioSource[] list)
    {
        sources = list;
    }

    public static void setSoundPlay(bool b)
    {
        isSoundPlay = b;
        if (!b)
            stopAllSound();
    }

    public static void playBGM(int i)
    {
        stopAllSound();
        playSound(i);
    }

    public static void playSound(int i)
    {
        if (isSoundPlay)
            sources[i].Play();
    }

    public static void stopAllSound()
    {
        foreach (AudioSource source in sources)
            source.Stop();
    }
}
