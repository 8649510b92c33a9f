using System.Collections.Generic;
using UnityEngine;

namespace PoolManager
{
    /// <summary>
    /// A named set of PrefabPools sharing one holder object, under which DespawnAll leaves the
    /// instances.
    /// </summary>
    public class PoolGroup
    {
        private string m_Name;
        private Transform m_Holder;
        private List<PrefabPool> m_Pools = new List<PrefabPool>();

        public PoolGroup(string name)
        {
            m_Name = name;
            GameObject holder = new GameObject("PoolGroup_" + name);
            holder.SetActive(false);
            Object.DontDestroyOnLoad(holder);
            m_Holder = holder.transform;
        }

        public string Name
        {
            get { return m_Name; }
        }

        public void CreatePool(PrefabPool pool)
        {
            if (pool.parent == null)
            {
                pool.parent = m_Holder;
            }
            m_Pools.Add(pool);
        }

        public void CreatePool<T>(PrefabPool pool)
        {
            CreatePool(pool);
        }

        /// <summary>
        /// An instance of prefab, active under parent. A prefab without a pool gets one.
        /// </summary>
        public Transform Spawn(Transform prefab, Transform parent)
        {
            PrefabPool pool = m_Pools.Find(p => p.prefab == prefab);
            if (pool == null)
            {
                pool = new PrefabPool();
                pool.prefab = prefab;
                CreatePool(pool);
            }
            return pool.Spawn(parent);
        }

        /// <summary>
        /// The instance waits, inactive, where it is: panels give a grid's children back while
        /// they walk them by index.
        /// </summary>
        public void Despawn(Transform inst)
        {
            PrefabPool pool = FindPool(inst);
            if (pool != null)
            {
                pool.Despawn(inst, inst.parent);
            }
        }

        /// <summary>
        /// Despawns after delay seconds of game time, if the instance is still spawned then.
        /// </summary>
        public void Despawn(Transform inst, float delay)
        {
            Singleton<TimerManager>.instance.AddTimerAction(delay, o =>
            {
                if (inst != null && IsSpawned(inst))
                {
                    Despawn(inst);
                }
            });
        }

        /// <summary>
        /// As Despawn, but the instance waits under parent.
        /// </summary>
        public void Despawn(Transform inst, Transform parent)
        {
            PrefabPool pool = FindPool(inst);
            if (pool != null)
            {
                pool.Despawn(inst, parent);
            }
        }

        public void DespawnAll()
        {
            foreach (PrefabPool pool in m_Pools)
            {
                for (int i = pool.m_Spawned.Count - 1; i >= 0; i--)
                {
                    if (pool.m_Spawned[i] == null)
                    {
                        pool.m_Spawned.RemoveAt(i);
                    }
                    else
                    {
                        pool.Despawn(pool.m_Spawned[i], pool.parent);
                    }
                }
            }
        }

        public bool IsSpawned(Transform inst)
        {
            return FindPool(inst) != null;
        }

        /// <summary>
        /// Destroys every instance, spawned or waiting, and the holder, and leaves
        /// PoolManager.groups.
        /// </summary>
        public void Destroy()
        {
            foreach (PrefabPool pool in m_Pools)
            {
                foreach (Transform inst in pool.m_Spawned)
                {
                    if (inst != null)
                    {
                        Object.Destroy(inst.gameObject);
                    }
                }
                foreach (Transform inst in pool.m_Despawned)
                {
                    if (inst != null)
                    {
                        Object.Destroy(inst.gameObject);
                    }
                }
                pool.m_Spawned.Clear();
                pool.m_Despawned.Clear();
            }
            m_Pools.Clear();
            if (m_Holder != null)
            {
                Object.Destroy(m_Holder.gameObject);
            }
            PoolManager.groups.Remove(this);
        }

        private PrefabPool FindPool(Transform inst)
        {
            return m_Pools.Find(p => p.m_Spawned.Contains(inst));
        }
    }
}
