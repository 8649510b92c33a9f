using System.Collections.Generic;

namespace PoolManager
{
    /// <summary>
    /// The live groups by name. A group leaves it when it is destroyed.
    /// </summary>
    public class PoolGroupDict
    {
        private Dictionary<string, PoolGroup> m_Groups = new Dictionary<string, PoolGroup>();

        /// <summary>
        /// Always makes a new group. A live group of the same name is dropped from the dictionary
        /// but keeps working for whoever holds it.
        /// </summary>
        public PoolGroup Create(string name)
        {
            PoolGroup group = new PoolGroup(name);
            m_Groups[name] = group;
            return group;
        }

        internal void Remove(PoolGroup group)
        {
            PoolGroup current;
            if (m_Groups.TryGetValue(group.Name, out current) && current == group)
            {
                m_Groups.Remove(group.Name);
            }
        }
    }
}
