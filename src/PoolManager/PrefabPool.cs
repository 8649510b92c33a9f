using System.Collections.Generic;
using UnityEngine;

namespace PoolManager
{
    /// <summary>
    /// The instances of one prefab. parent is where DespawnAll leaves the instances, inactive; the
    /// group sets it in CreatePool.
    /// </summary>
    public class PrefabPool
    {
        public Transform prefab;
        public Transform parent;
        public bool logMessages = true;

        internal List<Transform> m_Spawned = new List<Transform>();
        internal List<Transform> m_Despawned = new List<Transform>();

        public PrefabPool()
        {
        }

        /// <summary>
        /// Reuses a waiting instance, or instantiates the prefab when none is left, as the last
        /// child of spawnParent. Instances destroyed from outside are skipped.
        /// </summary>
        internal Transform Spawn(Transform spawnParent)
        {
            Transform inst = null;
            while (inst == null && m_Despawned.Count > 0)
            {
                inst = m_Despawned[m_Despawned.Count - 1];
                m_Despawned.RemoveAt(m_Despawned.Count - 1);
            }
            if (inst == null)
            {
                inst = Object.Instantiate(prefab.gameObject).transform;
                inst.name = prefab.name;
                if (logMessages)
                {
                    Debug.Log("PrefabPool " + prefab.name + ": instance " + (m_Spawned.Count + 1));
                }
            }
            inst.SetParent(spawnParent, false);
            inst.SetAsLastSibling();
            inst.gameObject.SetActive(true);
            m_Spawned.Add(inst);
            return inst;
        }

        internal void Despawn(Transform inst, Transform waitParent)
        {
            m_Spawned.Remove(inst);
            m_Despawned.Add(inst);
            inst.gameObject.SetActive(false);
            inst.SetParent(waitParent, false);
        }
    }
}
