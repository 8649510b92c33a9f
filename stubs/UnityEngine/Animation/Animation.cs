// Part of the Unity engine stand-in: legacy Animation, AnimationClip and AnimationState; clips are blank and end after their length.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
    }

    public sealed class AnimationState
    {
        internal float m_StartTime;
        internal bool m_Playing;

        internal AnimationState(AnimationClip clip)
        {
            this.clip = clip;
            speed = 1f;
            enabled = true;
            weight = 1f;
        }

        public AnimationClip clip { get; private set; }
        public string name { get { return clip.name; } }
        public float length { get { return clip.length; } }
        public float speed { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public WrapMode wrapMode { get; set; }

        public float time
        {
            get { return m_Playing ? (Time.time - m_StartTime) * speed : 0f; }
            set { m_StartTime = speed != 0f ? Time.time - value / speed : Time.time; }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : (m_Playing ? 1f : 0f); }
            set { time = value * length; }
        }

        // A clip that loops plays until stopped; any other one ends once its length has elapsed.
        internal bool IsPlaying(WrapMode defaultMode)
        {
            if (!m_Playing)
            {
                return false;
            }
            WrapMode mode = wrapMode != WrapMode.Default ? wrapMode : (clip.wrapMode != WrapMode.Default ? clip.wrapMode : defaultMode);
            if ((mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) && length > 0f)
            {
                return true;
            }
            if (speed == 0f)
            {
                return length > 0f;
            }
            if (time >= length)
            {
                m_Playing = false;
            }
            return m_Playing;
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        private readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

        // A prefab's Animation carries its default clip; here a blank one.
        public AnimationClip clip { get; set; } = new AnimationClip();
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public AnimationCullingType cullingType { get; set; }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in m_States.Values)
                {
                    if (s.IsPlaying(wrapMode))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        // A clip that was never added stands in as a blank one, named as asked, as assets/clips.txt gives it (else of length 0).
        public AnimationState this[string name]
        {
            get { return State(name); }
        }

        private AnimationState State(string name)
        {
            AnimationState s;
            if (!m_States.TryGetValue(name ?? "", out s))
            {
                AnimationClip c = clip != null && clip.name == name ? clip : StandIn.Assets.Clip(name);
                c.name = name ?? "";
                s = new AnimationState(c);
                m_States[c.name] = s;
            }
            return s;
        }

        public AnimationClip GetClip(string name)
        {
            // An unknown name gives a blank clip here, while Unity returns null.
            return State(name).clip;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_States[newName] = new AnimationState(clip);
        }

        public int GetClipCount()
        {
            return m_States.Count;
        }

        public bool Play()
        {
            return Play(PlayMode.StopSameLayer);
        }

        public bool Play(PlayMode mode)
        {
            return clip != null && Play(clip.name, mode);
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        public bool Play(string animation, PlayMode mode)
        {
            // Every state is stopped whatever the mode, while Unity with StopSameLayer stops only
            // the states on the same layer. The result is always true here because a clip that was
            // never added is made blank, unlike Unity, which returns false when there is no clip
            // to play.
            Stop();
            AnimationState s = State(animation);
            s.m_Playing = true;
            s.m_StartTime = Time.time;
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        /// <summary>
        /// The fade length is ignored and the clip starts at once, unlike Unity, which blends into
        /// it over that time.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            Play(animation, mode);
        }

        public bool IsPlaying(string name)
        {
            AnimationState s;
            return m_States.TryGetValue(name ?? "", out s) && s.IsPlaying(wrapMode);
        }

        public void Stop()
        {
            foreach (AnimationState s in m_States.Values)
            {
                s.m_Playing = false;
            }
        }

        public void Stop(string name)
        {
            AnimationState s;
            if (m_States.TryGetValue(name ?? "", out s))
            {
                s.m_Playing = false;
            }
        }

        public void Rewind()
        {
            foreach (AnimationState s in m_States.Values)
            {
                s.m_StartTime = Time.time;
            }
        }

        /// <summary>
        /// Does nothing, unlike Unity, which applies the current animation states to the object.
        /// </summary>
        public void Sample()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return new List<AnimationState>(m_States.Values).GetEnumerator();
        }
    }

    public sealed class Animator : Behaviour
    {
        private readonly HashSet<string> m_Triggers = new HashSet<string>();

        public float speed { get; set; } = 1f;

        public void SetTrigger(string name)
        {
            m_Triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            m_Triggers.Remove(name);
        }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum AnimationCullingType
    {
        AlwaysAnimate = 0,
        BasedOnRenderers = 1
    }
}
