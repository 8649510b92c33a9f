// Part of the behaviac runtime stand-in: the registry of agent types, methods and properties the loader fills (the trees here never look it up).
using System;
using System.Collections.Generic;

namespace behaviac
{
    public class AgentMeta
    {
        public static readonly Dictionary<uint, AgentMeta> _AgentMetas_ = new Dictionary<uint, AgentMeta>();
        private static readonly Dictionary<string, Type> ms_typeNames = new Dictionary<string, Type>();
        private readonly uint m_signature;
        private readonly Dictionary<uint, IMethod> m_methods = new Dictionary<uint, IMethod>();
        private readonly Dictionary<uint, IProperty> m_properties = new Dictionary<uint, IProperty>();

        public AgentMeta(uint signature)
        {
            m_signature = signature;
        }

        public static uint TotalSignature { get; set; }

        public void RegisterMethod(uint methodId, IMethod method)
        {
            m_methods[methodId] = method;
        }

        public void RegisterMemberProperty(uint propertyId, IProperty property)
        {
            m_properties[propertyId] = property;
        }

        public static void Register<T>(string typeName)
        {
            ms_typeNames[typeName] = typeof(T);
        }

        public static void UnRegister<T>(string typeName)
        {
            ms_typeNames.Remove(typeName);
        }

        // A parameter string names an agent member last ("int Self.BT::Reconnect::clickBtnId");
        // the member is read by that name when the method runs.
        public static IInstanceMember ParseProperty<T>(string value)
        {
            string name = value.Substring(value.LastIndexOfAny(new char[] { ' ', '.', ':' }) + 1);
            return new NamedMember(name);
        }

        internal static IInstanceMember[] ParseParams(string[] paramStrs)
        {
            return Array.ConvertAll(paramStrs, ParseProperty<object>);
        }

        private class NamedMember : IInstanceMember
        {
            private readonly string m_name;

            public NamedMember(string name)
            {
                m_name = name;
            }

            public object GetValueObject(Agent self)
            {
                return AgentMetaVisitor.GetProperty(self, m_name);
            }
        }
    }
}
