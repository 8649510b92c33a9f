// Part of the DOTween stand-in: the hidden object whose Update advances every running tween by the frame's game time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent s_instance;
        private static readonly List<Tween> s_tweens = new List<Tween>();

        /// <summary>
        /// Makes the "[DOTween]" object on first use, and again if it was destroyed.
        /// </summary>
        internal static void Create()
        {
            if (s_instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_instance = go.AddComponent<DOTweenComponent>();
            }
        }

        internal static void Add(Tween tween)
        {
            Create();
            s_tweens.Add(tween);
        }

        /// <summary>
        /// The running tweens whose target is the given object.
        /// </summary>
        internal static List<Tween> WithTarget(object target)
        {
            return s_tweens.FindAll(t => t.IsActive && ReferenceEquals(t.m_target, target));
        }

        /// <summary>
        /// A tween added during this frame (by a callback) first moves on the next frame; an
        /// exception from a callback is logged and ends only that tween.
        /// </summary>
        private void Update()
        {
            Tween[] tweens = s_tweens.ToArray();
            foreach (Tween tween in tweens)
            {
                try
                {
                    tween.Step(Time.deltaTime);
                }
                catch (Exception e)
                {
                    tween.KillNow();
                    Debug.LogException(e);
                }
            }
            s_tweens.RemoveAll(t => !t.IsActive);
        }

        private void OnDestroy()
        {
            if (s_instance == this)
            {
                s_instance = null;
                s_tweens.Clear();
            }
        }
    }
}
