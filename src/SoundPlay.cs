using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 播放音效和背景音乐；音效同名的正在播放时不重复播放
/// </summary>
public static class SoundPlay
{
    static AudioSource music;
    static Dictionary<string, AudioSource> effects = new Dictionary<string, AudioSource>();

    /// <summary>
    /// All sources live on one object named SoundPlay, found by name, which survives scene loads.
    /// </summary>
    static AudioSource NewSource()
    {
        GameObject go = GameObject.Find("SoundPlay");
        if (go == null)
        {
            go = new GameObject("SoundPlay");
            Object.DontDestroyOnLoad(go);
        }
        // Each call adds a new AudioSource: one per effect name, plus one for music.
        return go.AddComponent<AudioSource>();
    }

    public static void Play(string name, bool loop = false, bool isMusic = false)
    {
        AudioSource s;
        if (isMusic)
        {
            if (music == null)
            {
                music = NewSource();
            }
            s = music;
        }
        else
        {
            // A null entry means the source was destroyed, so a new one is created.
            if (!effects.TryGetValue(name, out s) || s == null)
            {
                s = effects[name] = NewSource();
            }
            else if (s.isPlaying)
            {
                // An effect that is still playing is ignored. Music, by contrast, always restarts
                // with the new clip.
                return;
            }
        }
        // Clips come from Resources/Sounds/name. A missing file leaves the clip null.
        s.clip = Resources.Load("Sounds/" + name, typeof(AudioClip)) as AudioClip;
        s.loop = loop;
        s.Play();
    }

    /// <summary>
    /// 音效正在播放也从头再播
    /// </summary>
    public static void PlayAgain(string name)
    {
        AudioSource s;
        // Stopping first clears isPlaying, so Play does not skip the effect.
        if (effects.TryGetValue(name, out s) && s != null)
        {
            s.Stop();
        }
        // Uses the defaults, so the effect never loops.
        Play(name);
    }

    public static void Stop()
    {
        if (music != null)
        {
            music.Stop();
        }
        foreach (AudioSource s in effects.Values)
        {
            if (s != null)
            {
                s.Stop();
            }
        }
    }

    /// <summary>
    /// 停止名字含 type 的背景音乐（isMusic）或音效
    /// </summary>
    public static void StopByType(string type, bool isMusic)
    {
        if (isMusic)
        {
            // Music is matched by clip name. Effects are matched by their key.
            if (music != null && music.clip != null && music.clip.name.Contains(type))
            {
                music.Stop();
            }
            return;
        }
        foreach (KeyValuePair<string, AudioSource> e in effects)
        {
            if (e.Key.Contains(type) && e.Value != null)
            {
                e.Value.Stop();
            }
        }
    }

    /// <summary>
    /// 场景的背景音乐文件
    /// </summary>
    public static string GetSoundFile(string scene)
    {
        // For example, the scene Pathing gives bg_Pathing.
        return "bg_" + scene;
    }
}
