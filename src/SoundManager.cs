/*
 * Serves audio from static members. Init must run first: it adds the effect sources and fills the
 * Sounds table from the paired sounds and keys arrays. Play sends a clip to one of two effect
 * sources. Background music uses a third source that PlayBGM creates once. Volume and the sound
 * and music switches live in PlayerPrefs, and their setters call CheckBGM so the music volume
 * follows every change.
 */
using System.Collections;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public enum SoundType
    {
        bubblepop,
        gameover2,
        shoot,
        thump2,
        click,
        click2,
        compliment,
        gong,
        peergynt,
        __martian__classic,
        __everheat__menusound3,
        bubblepop2,
        powerup2,
        __datasoundsample__glass,
        levelcompleted2,
        laser_shoot,
        laser_touch,
        laser_hum2,
        laser_activate1,
        unlock_world,
        spin2,
        purchase_confirmation,
        icebreaker2,
        click_prizewheel,
        birds,
        space,
        BGM,
        all
    }

    public const string FileName = "SoundList";
    public const string Filter = "wav|mp3|ogg";
    static Hashtable Sounds = new Hashtable();
    static AudioSource AS = null;
    static AudioSource hitAS = null;
    static AudioSource BGMAS = null;      //背景音乐的音源
    public static SoundManager Instance;
    public AudioClip[] sounds;
    public string[] keys;
    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        AS = gameObject.AddComponent<AudioSource>();
        hitAS = gameObject.AddComponent<AudioSource>();
        hitAS.volume = 0.45f;

        // This writes 10 through the setter every time Init runs, replacing any saved volume.
        SoundValue = 10;
        for (int i = 0; i < sounds.Length; i++)
        {
            Sounds[keys[i]] = sounds[i];
        }
    }
    public static AudioClip[] GetAll()
    {
        AudioClip[] All = new AudioClip[Sounds.Count];
        int i = 0;
        foreach (AudioClip sound in Sounds.Values)
        {
            All[i++] = sound;
        }
        return All;
    }

    public static AudioClip Load(string key)
    {
        return (AudioClip)Sounds[key ];
    }
    public static void Play(string key, float pitch=1)
    {
        // Nothing plays while sound is off or the volume is 0.
        if (SoundState && SoundValue > 0)
        {
            // An empty key plays through hitAS with Play, so a new call replaces its clip and cuts
            // off the previous one. Other keys use PlayOneShot on AS, where sounds can overlap.
            if (key == string.Empty)
            {
                hitAS.volume = SoundValue / 10f;
                hitAS.pitch = pitch;
                hitAS.clip = Load(key);
                hitAS.Play();
            }
            else
            {
                // Example: SoundValue 7 gives volume 0.7.
                AS.volume = SoundValue / 10f;
                AS.pitch = pitch;
                AS.PlayOneShot(Load(key));
            }
        }
    }

    //开始播放背景音乐
    public static void PlayBGM()
    {
        // Only the first call creates and starts the music source. Later calls do nothing until
        // CloseBGM clears it.
        if (null==BGMAS)
        {
            BGMAS=Instance.gameObject.AddComponent<AudioSource>();
            BGMAS.clip = SoundManager.Load(string.Empty);
            BGMAS.loop=true;
            BGMAS.Play();
            CheckBGM();
            return;
        }
    }

    //关闭背景音乐
    public static void CloseBGM()
    {
        // Destroying the source lets the next PlayBGM build a fresh one.
        DestroyImmediate(BGMAS);
        BGMAS=null;
    }

    //检查背景音乐
    public static void CheckBGM()
    {
        if (null!=BGMAS)
        {
            if (MusicState && SoundState && SoundValue>0)
            {
                // Example: SoundValue 10 gives a music volume of 0.8, which is 80% of the effect
                // volume.
                BGMAS.volume=(SoundValue/10f)*0.8f;
            }
            else
            {
                BGMAS.volume=0;
            }
        }
        return;
    }


    public static int SoundValue
    {
        get { return PlayerPrefs.GetInt("SoundValue", 10); }
        set
        {
            // Stored values are clamped to 0–10, so 15 is stored as 10.
            PlayerPrefs.SetInt("SoundValue", Mathf.Clamp(value, 0, 10));
            SoundManager.CheckBGM();
        }
    }
    public static bool SoundState
    {
        // Any stored value above 0 counts as on, and the default is on.
        get { if (PlayerPrefs.GetInt("SoundState", 1) > 0) { return true; } else { return false; } }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("SoundState", 1);
                // AudioListener.volume mutes or restores all audio globally, not only the sources
                // here.
                AudioListener.volume = 1;
            }
            else
            {
                PlayerPrefs.SetInt("SoundState", 0);
                AudioListener.volume = 0;
                
            }
            SoundManager.CheckBGM();
        }
    }

    public static bool MusicState
    {
        get { if (PlayerPrefs.GetInt("MusicState", 1) > 0) { return true; } else { return false; } }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("MusicState", 1);
            }
            else
            {
                PlayerPrefs.SetInt("MusicState", 0);
            }
            SoundManager.CheckBGM();
        }
    }
}
