using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sounds by clip name in channels (AudioType), each with its own volume and mute. A clip is
/// loaded from the bundle of the same name. Every sound gets an id for StopAudio; a sound that is
/// not looping is disposed when it has played.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public enum AudioType
    {
        eNone,
        eCommon,
        eBGMusic,
        eOtherMusic,
        eSceneObj,
        eTalk,
        eStorySF,
        eUiSF,
        eFight,
        eBtnClick,
    }

    public enum AudioSpaceType
    {
        e2D,
        e3D,
    }

    /// <summary>
    /// eOnly replaces whatever the channel is playing; eNew plays beside it.
    /// </summary>
    public enum AudioCreateType
    {
        eOnly,
        eNew,
    }

    private class Sound
    {
        public int m_id;
        public AudioType m_type;
        public string m_name;
        public AudioSource m_source;
        public bool m_loop;
        public float m_startTime;
        public AudioClip m_clip;
        public bool m_started;
    }

    private static AudioManager m_instance;
    private int m_lastId;
    private bool m_muteAll;
    private Dictionary<AudioType, float> m_volumes = new Dictionary<AudioType, float>();
    private HashSet<AudioType> m_muted = new HashSet<AudioType>();
    private List<Sound> m_sounds = new List<Sound>();
    private GameObject m_listener;

    public static AudioManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject go = new GameObject("AudioManager");
                DontDestroyOnLoad(go);
                m_instance = go.AddComponent<AudioManager>();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// A 3D sound sits on go (this manager's object when go is null); maxDistance is not used by
    /// the engine stand-in's AudioSource. The clip starts delay seconds from now, or once it has
    /// loaded if later.
    /// </summary>
    public int PlayAudio(AudioType type, string name, AudioSpaceType space = AudioSpaceType.e2D, AudioCreateType create = AudioCreateType.eOnly, bool loop = false, float delay = 0f, GameObject go = null, float maxDistance = 500f)
    {
        if (create == AudioCreateType.eOnly)
        {
            StopAndDisposeAudio(type);
        }
        Sound sound = new Sound();
        sound.m_id = ++m_lastId;
        sound.m_type = type;
        sound.m_name = name;
        sound.m_loop = loop;
        sound.m_startTime = Time.time + delay;
        GameObject holder = new GameObject("audio_" + name);
        holder.transform.SetParent(space == AudioSpaceType.e3D && go != null ? go.transform : transform, false);
        sound.m_source = holder.AddComponent<AudioSource>();
        sound.m_source.loop = loop;
        Apply(sound);
        m_sounds.Add(sound);
        ResourceManager.Instance.LoadCommonRes<AudioClip>(name, name, (n, clip) => { sound.m_clip = clip; }, n => StopAudio(sound.m_id));
        return sound.m_id;
    }

    /// <summary>
    /// As PlayAudio, unless a sound of that name is already playing in the channel: then that
    /// sound goes on and its id is returned.
    /// </summary>
    public int PlayAudioFilter(AudioType type, string name, AudioSpaceType space = AudioSpaceType.e2D, AudioCreateType create = AudioCreateType.eOnly, bool loop = false, float delay = 0f, GameObject go = null, float maxDistance = 500f)
    {
        Sound playing = m_sounds.Find(s => s.m_type == type && s.m_name == name && s.m_source != null);
        if (playing != null)
        {
            return playing.m_id;
        }
        return PlayAudio(type, name, space, create, loop, delay, go, maxDistance);
    }

    public void StopAudio(int id)
    {
        Dispose(m_sounds.FindAll(s => s.m_id == id));
    }

    /// <summary>
    /// A stopped sound has nothing left to play, so it is disposed as well.
    /// </summary>
    public void StopAudio(AudioType type)
    {
        StopAndDisposeAudio(type);
    }

    public void StopAndDisposeAudio(AudioType type)
    {
        Dispose(m_sounds.FindAll(s => s.m_type == type));
    }

    public void StopAndDisposeAll()
    {
        Dispose(new List<Sound>(m_sounds));
    }

    public void Dispose(AudioType type)
    {
        StopAndDisposeAudio(type);
    }

    public void MuteAudio(AudioType type, bool mute)
    {
        if (mute)
        {
            m_muted.Add(type);
        }
        else
        {
            m_muted.Remove(type);
        }
        m_sounds.ForEach(Apply);
    }

    public void MuteAudioAll(bool mute)
    {
        m_muteAll = mute;
        m_sounds.ForEach(Apply);
    }

    public void SetAudioVolume(AudioType type, float volume)
    {
        m_volumes[type] = volume;
        m_sounds.ForEach(Apply);
    }

    /// <summary>
    /// Puts the one AudioListener on go, so 3D sounds are heard from there.
    /// </summary>
    public void SetListenerFollow(GameObject go)
    {
        if (m_listener == null)
        {
            m_listener = new GameObject("AudioListener");
            m_listener.AddComponent<AudioListener>();
        }
        m_listener.transform.SetParent(go != null ? go.transform : transform, false);
    }

    /// <summary>
    /// Loads the clip and calls back with its length in seconds; 0 when it cannot be loaded.
    /// </summary>
    public void GetAudioClipLength(string name, System.Action<float> callback)
    {
        ResourceManager.Instance.LoadCommonRes<AudioClip>(name, name, (n, clip) => callback(clip.length), n => callback(0f));
    }

    void Update()
    {
        for (int i = m_sounds.Count - 1; i >= 0; i--)
        {
            Sound sound = m_sounds[i];
            if (sound.m_source == null)
            {
                m_sounds.RemoveAt(i);
            }
            else if (!sound.m_started && sound.m_clip != null && Time.time >= sound.m_startTime)
            {
                sound.m_source.clip = sound.m_clip;
                sound.m_source.Play();
                sound.m_started = true;
            }
            else if (sound.m_started && !sound.m_loop && !sound.m_source.isPlaying)
            {
                Dispose(new List<Sound> { sound });
            }
        }
    }

    private void Apply(Sound sound)
    {
        float volume;
        if (sound.m_source != null)
        {
            sound.m_source.volume = m_volumes.TryGetValue(sound.m_type, out volume) ? volume : 1f;
            sound.m_source.mute = m_muteAll || m_muted.Contains(sound.m_type);
        }
    }

    private void Dispose(List<Sound> sounds)
    {
        foreach (Sound sound in sounds)
        {
            if (sound.m_source != null)
            {
                sound.m_source.Stop();
                Destroy(sound.m_source.gameObject);
            }
            sound.m_source = null;
            m_sounds.Remove(sound);
        }
    }
}
