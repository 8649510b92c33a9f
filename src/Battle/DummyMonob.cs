using System;
using UnityEngine;

namespace Battle
{
    /// <summary>
    /// The battle's own MonoBehaviour: it hosts the battle coroutines and calls Updater every
    /// frame while its object is active.
    /// </summary>
    public class DummyMonob : MonoBehaviour
    {
        public Action Updater;

        /// <summary>
        /// The object outlives scene loads, so battle scenes can come and go under it.
        /// </summary>
        public void Init()
        {
            DontDestroyOnLoad(gameObject);
        }

        void Update()
        {
            if (Updater != null)
            {
                Updater();
            }
        }
    }
}
