/*
 * Plays background music on one AudioSource and sound effects on a pool of ten child AudioSources,
 * finding clips by type in the inspector arrays. Both kinds check Profile's sound settings before
 * playing, and effects reuse any idle pooled source.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    private const string PATH_DIR_PREFAB = "Assets/Prefabs/Manager/SoundManager.prefab";
    
    public Music[] musics;
    public Sound[] sounds;

    private AudioSource m_MusicSource;
    private AudioSource[] m_SfxSources;
    
    protected override void OnAwake()
    {
        Debug.Log("OnAwake");
        // The music source sits on this object; each effect source gets its own child object,
        // named by index.
        m_MusicSource = gameObject.AddComponent<AudioSource>();
        m_SfxSources = new AudioSource[10];
        
        for (int i = 0; i < m_SfxSources.Length; i++)
        {
            GameObject obj = new GameObject();
            obj.name = "AudioSource" + i;
            obj.transform.parent = gameObject.transform;
            m_SfxSources[i] = obj.AddComponent<AudioSource>();
        }
    }

    public void StopMusic()
    {
        m_MusicSource.Pause();
    }

    public void ResumeMusic()
    {
        m_MusicSource.Play();
    }
    
    public void PlayMusic(MusicType type, bool loop = true)
    {
        // Music needs both the music setting and the sound setting turned on.
        if (!Profile.Instance.MusicOn)
        {
            return;
        }

        if (!Profile.Instance.SoundOn)
        {
            return;
        }

        AudioClip audioClip = GetMusicByType(type);
        if (audioClip == null)
        {
            return;
        }

        m_MusicSource.clip = audioClip;
        m_MusicSource.loop = loop;
        m_MusicSource.Play();
    }

    /// <summary>
    /// Same as PlaySfx with looping off.
    /// </summary>
    public AudioSource PlayOneShot(SoundType soundType) => PlaySfx(soundType);
    
    public AudioSource PlaySfx(SoundType type, bool loop = false)
    {
        // Returns null when sound is off or no clip matches, so callers must check before using
        // the result.
        if (!Profile.Instance.SoundOn)
        {
            return null;
        }
        
        AudioClip audioClip = GetSoundByType(type);
        if (audioClip == null)
        {
            return null;
        }

        AudioSource current = GetFreeSfxSource();
        
        current.clip = audioClip;
        current.loop = loop;
        current.Play();

        return current;
    }

    public void StopAllSounds()
    {
        for (var i = 0; i < m_SfxSources.Length; i++)
        {
            m_SfxSources[i].Stop();
        }
    }

    AudioSource GetFreeSfxSource()
    {
        // Scans in index order, so lower-numbered idle sources are reused first. When all ten are
        // busy, source 0 is cut off and reused.
        for (int i = 0; i < m_SfxSources.Length; i++)
        {
            if (!m_SfxSources[i].isPlaying)
            {
                return m_SfxSources[i];
            }
        }

        // If not found avaiable audio source, return the first source here.
        return m_SfxSources[0];
    }
    
    AudioClip GetSoundByType(SoundType type)
    {
        // Linear scan; the first entry with a matching type wins, and later duplicates are
        // ignored.
        foreach (var item in sounds)
        {
            if (item.type == type)
            {
                return item.clip;
            }
        }
        return null;
    }

    AudioClip GetMusicByType(MusicType type)
    {
        foreach (var item in musics)
        {
            if (item.type == type)
            {
                return item.clip;
            }
        }
        return null;
    }
}
