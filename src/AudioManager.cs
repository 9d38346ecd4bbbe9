/*
 * Plays music and sound effects through AudioSource components that it adds to the single Instance
 * object, and keeps the on/off settings in PlayerPrefs. PlayMusic and PlaySound first reuse a
 * source in their list that has stopped, and add a new component only when every source is busy.
 * Each list therefore grows to the largest number of clips played at once and never shrinks. Clip
 * volume is 0 or 1, taken from MusicSwitch or SoundSwitch, while Switch mutes everything through
 * AudioListener.volume. Awake must run before any static call, because every play and stop call
 * reads Instance.AudioCp.
 */
using System.Collections.Generic;
using UnityEngine;


public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. The static methods dereference it, so calling them before any AudioManager has
    /// woken throws.
    /// </summary>
    public static AudioManager Instance;

    /// <summary>
    /// AudioCp indexes named by use; each is the index that other screens pass as a number for
    /// the same purpose.
    /// </summary>
    public static class Audio
    {
        public const int Click2 = 1;
        public const int ClickMid = 5;
        public const int Save = 6;
    }

    /// <summary>
    /// Clip table indexed by the id passed to PlayMusic, PlaySound and Stop; an id outside its
    /// bounds throws.
    /// </summary>
    public AudioClip[] AudioCp;

    /// <summary>
    /// These lists are static while their sources belong to Instance, so Awake empties them for a
    /// new Instance.
    /// </summary>
    private static List<AudioSource> List_SoundAS = new List<AudioSource>();
    private static List<AudioSource> List_MusicAS = new List<AudioSource>();

    /// <summary>
    /// Reads default to 1, so music is on until the player turns it off. The setter also rewrites
    /// the volume of every music source, so music that is already playing goes silent or comes back
    /// at once.
    /// </summary>
    public static bool MusicSwitch
    {
        get
        {
            return PlayerPrefs.GetInt("MusicSwitch", 1) == 1;
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("MusicSwitch", 1);
            }
            else
            {
                PlayerPrefs.SetInt("MusicSwitch", 0);
            }
            foreach (AudioSource AS in List_MusicAS)
            {
                AS.volume = (float)PlayerPrefs.GetInt("MusicSwitch");
            }
        }
    }

    /// <summary>
    /// Unlike MusicSwitch, the setter leaves existing sources alone; the new value takes effect
    /// when PlaySound next sets a source's volume.
    /// </summary>
    public static bool SoundSwitch
    {
        get
        {
            return PlayerPrefs.GetInt("SoundSwitch", 1) == 1;
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("SoundSwitch", 1);

            }
            else
            {
                PlayerPrefs.SetInt("SoundSwitch", 0);
            }
        }
    }

    public static bool Notification
    {
        get
        {
            return PlayerPrefs.GetInt("Notification", 1) == 1;
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("Notification", 1);
            }
            else
            {
                PlayerPrefs.SetInt("Notification", 0);

            }
        }
    }

    /// <summary>
    /// Master mute. The setter saves the listener volume cast to int, which is exactly 1 or 0 here,
    /// so the saved value matches the getter's test.
    /// </summary>
    public static bool Switch
    {
        get
        {
            return PlayerPrefs.GetInt("AudioSwitch", 1) == 1;
        }
        set
        {
            if (value)
            {
                AudioListener.volume = 1;
            }

            else
            {
                AudioListener.volume = 0;
            }

            PlayerPrefs.SetInt("AudioSwitch", (int)AudioListener.volume);
        }
    }

    /// <summary>
    /// Looks only at sound sources; looping music does not count.
    /// </summary>
    public static bool IsPlaying
    {
        get
        {
            foreach (AudioSource AS in List_SoundAS)
            {
                if (AS.isPlaying == true)
                {
                    return true;
                }
            }
            return false;
        }
    }

    //播放音乐
    //<param name="id">读取id</param>
    public static void PlayMusic(int id)
    {
        foreach (AudioSource AS in List_MusicAS)
        {
            // An idle source is recycled. With source A playing and source B stopped, B takes the
            // new clip and no component is added.
            if (!AS.isPlaying)
            {
                AS.clip = Instance.AudioCp[id];
                AS.volume = MusicVolume(id);
                AS.loop = true;
                AS.Play();
                return;
            }
        }
        // Every source is busy, so a new one is added. playOnAwake is turned off so that only the
        // explicit Play call starts it.
        List_MusicAS.Add(Instance.gameObject.AddComponent<AudioSource>());
        List_MusicAS[List_MusicAS.Count - 1].playOnAwake = false;
        List_MusicAS[List_MusicAS.Count - 1].clip = Instance.AudioCp[id];
        List_MusicAS[List_MusicAS.Count - 1].volume = MusicVolume(id);
        List_MusicAS[List_MusicAS.Count - 1].loop = true;
        List_MusicAS[List_MusicAS.Count - 1].Play();
    }

    //播放声音
    //<param name="id">读取id</param>
    public static void PlaySound(int id, bool loop = false)
    {
        foreach (AudioSource AS in List_SoundAS)
        {
            if (!AS.isPlaying)
            {
                AS.clip = Instance.AudioCp[id];
                AS.volume = SoundVolume(id);
                AS.loop = loop;
                AS.Play();
                return;
            }
        }
        List_SoundAS.Add(Instance.gameObject.AddComponent<AudioSource>());
        List_SoundAS[List_SoundAS.Count - 1].playOnAwake = false;
        List_SoundAS[List_SoundAS.Count - 1].clip = Instance.AudioCp[id];
        List_SoundAS[List_SoundAS.Count - 1].volume = SoundVolume(id);
        List_SoundAS[List_SoundAS.Count - 1].loop = loop;
        List_SoundAS[List_SoundAS.Count - 1].Play();
    }

    /// <summary>
    /// Matches by clip reference, so it stops every sound source playing that clip, including loops
    /// started with loop set to true; music sources are never touched.
    /// </summary>
    public static void Stop(int id)
    {
        foreach (AudioSource AS in List_SoundAS)
        {
            if (AS.isPlaying && AS.clip == Instance.AudioCp[id])
            {
                AS.Stop();
            }
        }
    }

    /// <summary>
    /// The lists are static, so clearing them drops the sources that belonged to an earlier
    /// Instance. The saved Switch value is then applied to the listener.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        List_SoundAS.Clear();
        List_MusicAS.Clear();

        if (Switch)
        {
            AudioListener.volume = 1;
        }

        else
        {
            AudioListener.volume = 0;
        }
    }

    /// <summary>
    /// 音乐音量
    /// </summary>
    private static float MusicVolume(int id)
    {
        // Any id gets full volume while music is on; the switch exists only to hold per-id cases.
        if (!MusicSwitch)
        {
            return 0;
        }
        else switch (id)
            {
                default:
                    return 1f;
            }
    }

    #region 声音相关
    /// <summary>
    /// 声音音量
    /// </summary>
    private static float SoundVolume(int id)
    {
        if (!SoundSwitch)
        {
            return 0;
        }
        else switch (id)
            {
                default:
                    return 1f;
            }
    }
    #endregion
}
