// Part of the behaviac runtime stand-in: the agent, which builds its own copy of each tree it loads and ticks the current one.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace behaviac
{
    public class Agent
    {
        private const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<string, MethodInfo> ms_builders = new Dictionary<string, MethodInfo>();
        private static readonly Dictionary<string, Type> ms_instanceNames = new Dictionary<string, Type>();
        private readonly Dictionary<string, BehaviorTree> m_trees = new Dictionary<string, BehaviorTree>();
        private string m_currentName;
        private BehaviorTree m_currentTree;

        // Builds the tree "a/B" with the generated static builder behaviac.bt_a_B.
        public bool btload(string relativePath)
        {
            if (m_trees.ContainsKey(relativePath))
            {
                return true;
            }
            MethodInfo builder = FindBuilder(relativePath);
            if (builder == null)
            {
                LogMessage("behaviac: no tree named " + relativePath);
                return false;
            }
            BehaviorTree tree = new BehaviorTree();
            if (!(bool)builder.Invoke(null, new object[] { tree }))
            {
                LogMessage("behaviac: building " + relativePath + " failed");
                return false;
            }
            m_trees[relativePath] = tree;
            return true;
        }

        // Makes the tree current (loading it if needed) and starts it from the beginning.
        public void btsetcurrent(string relativePath)
        {
            m_currentName = null;
            m_currentTree = null;
            if (!btload(relativePath))
            {
                return;
            }
            m_currentName = relativePath;
            m_currentTree = m_trees[relativePath];
            m_currentTree.Abort();
        }

        // One tick of the current tree; a tree that has ended starts again.
        public EBTStatus btexec()
        {
            return m_currentTree == null ? EBTStatus.BT_INVALID : m_currentTree.Exec(this);
        }

        // Builds every tree afresh; the current one starts again.
        public void btreloadall()
        {
            string current = m_currentName;
            btunloadall();
            if (current != null)
            {
                btsetcurrent(current);
            }
        }

        public void btunloadall()
        {
            m_trees.Clear();
            m_currentName = null;
            m_currentTree = null;
        }

        // The state the current tree's state machine is in, or -1 (used by tests).
        internal int CurrentStateId
        {
            get { return m_currentTree == null ? -1 : m_currentTree.CurrentStateId; }
        }

        /// <summary>
        /// This stub ignores variableId and finds a field or property by name through reflection,
        /// base types included; behaviac finds the variable by its id.
        /// </summary>
        public void SetVariable<T>(string variableName, uint variableId, T value)
        {
            FieldInfo field;
            PropertyInfo property;
            if (!FindMember(variableName, out field, out property))
            {
                LogMessage("behaviac: " + GetType().Name + " has no variable " + variableName);
            }
            else if (field != null)
            {
                field.SetValue(this, value);
            }
            else
            {
                property.SetValue(this, value);
            }
        }

        internal object GetVariable(string variableName)
        {
            FieldInfo field;
            PropertyInfo property;
            if (!FindMember(variableName, out field, out property))
            {
                LogMessage("behaviac: " + GetType().Name + " has no variable " + variableName);
                return null;
            }
            return field != null ? field.GetValue(this) : property.GetValue(this);
        }

        private bool FindMember(string name, out FieldInfo field, out PropertyInfo property)
        {
            field = null;
            property = null;
            for (Type type = GetType(); type != null && field == null && property == null; type = type.BaseType)
            {
                field = type.GetField(name, MemberFlags);
                property = field == null ? type.GetProperty(name, MemberFlags) : null;
            }
            return field != null || property != null;
        }

        private MethodInfo FindBuilder(string relativePath)
        {
            MethodInfo builder;
            if (ms_builders.TryGetValue(relativePath, out builder))
            {
                return builder;
            }
            string typeName = "behaviac.bt_" + relativePath.Replace('/', '_');
            Type type = GetType().Assembly.GetType(typeName);
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            for (int i = 0; type == null && i < assemblies.Length; i++)
            {
                type = assemblies[i].GetType(typeName);
            }
            builder = type == null ? null : type.GetMethod("build_behavior_tree", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(BehaviorTree) }, null);
            if (builder != null)
            {
                ms_builders[relativePath] = builder;
            }
            return builder;
        }

        public static void LogMessage(string message)
        {
            Console.Error.WriteLine(message);
        }

        public static void RegisterInstanceName<T>(string instanceName)
        {
            ms_instanceNames[instanceName] = typeof(T);
        }

        public static void UnRegisterInstanceName<T>(string instanceName)
        {
            ms_instanceNames.Remove(instanceName);
        }

        public static void VectorAdd(IList vector, object element)
        {
            vector.Add(element);
        }

        public static void VectorClear(IList vector)
        {
            vector.Clear();
        }

        public static bool VectorContains(IList vector, object element)
        {
            return vector.Contains(element);
        }

        public static int VectorLength(IList vector)
        {
            return vector.Count;
        }

        public static void VectorRemove(IList vector, object element)
        {
            vector.Remove(element);
        }
    }
}
