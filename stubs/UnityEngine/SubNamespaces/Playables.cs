// Part of the Unity engine stand-in: UnityEngine.Playables (timeline playables as plain objects; nothing is played).
using System;

namespace UnityEngine.Playables
{
    public struct PlayableGraph
    {
    }

    public struct FrameData
    {
        public float deltaTime { get; set; }
        public float weight { get; set; }
    }

    public struct Playable
    {
        internal object m_Behaviour;

        public static Playable Null { get { return new Playable(); } }
    }

    public struct ScriptPlayable<T> where T : PlayableBehaviour, new()
    {
        private T m_Behaviour;

        /// <summary>
        /// Ignores the graph and only makes the behaviour, so no callback ever runs, while Unity
        /// adds it to the graph and drives it.
        /// </summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph)
        {
            ScriptPlayable<T> p = new ScriptPlayable<T>();
            p.m_Behaviour = new T();
            return p;
        }

        public T GetBehaviour()
        {
            return m_Behaviour;
        }

        public static implicit operator Playable(ScriptPlayable<T> playable)
        {
            Playable p = new Playable();
            p.m_Behaviour = playable.m_Behaviour;
            return p;
        }
    }

    public abstract class PlayableAsset : Object
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);

        public virtual double duration { get { return 0d; } }
    }

    public abstract class PlayableBehaviour
    {
        public virtual void OnGraphStart(Playable playable)
        {
        }

        public virtual void OnGraphStop(Playable playable)
        {
        }

        public virtual void OnBehaviourPlay(Playable playable, FrameData info)
        {
        }

        public virtual void OnBehaviourPause(Playable playable, FrameData info)
        {
        }

        public virtual void PrepareFrame(Playable playable, FrameData info)
        {
        }
    }

    public sealed class PlayableDirector : Behaviour
    {
        public double duration { get; set; }
        public PlayableAsset playableAsset { get; set; }
    }
}

namespace UnityEngine
{
    [Serializable]
    public struct ExposedReference<T> where T : Object
    {
        public PropertyName exposedName;
        public Object defaultValue;
    }

    public struct PropertyName
    {
    }
}
