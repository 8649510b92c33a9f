// Part of the behaviac runtime stand-in: a registered agent property, read and written through the loader's accessors.
using System;

namespace behaviac
{
    public class CMemberProperty<T> : IProperty, IInstanceMember
    {
        private readonly string m_name;
        private readonly Action<Agent, T> m_setter;
        private readonly Func<Agent, T> m_getter;

        public CMemberProperty(string name, Action<Agent, T> setter, Func<Agent, T> getter)
        {
            m_name = name;
            m_setter = setter;
            m_getter = getter;
        }

        public string Name
        {
            get { return m_name; }
        }

        public object GetValueObject(Agent self)
        {
            return m_getter(self);
        }

        public void SetValue(Agent self, T value)
        {
            m_setter(self, value);
        }
    }

    public class CMemberArrayItemProperty<T> : IProperty
    {
        private readonly string m_name;
        private readonly Action<Agent, T, int> m_setter;
        private readonly Func<Agent, int, T> m_getter;

        public CMemberArrayItemProperty(string name, Action<Agent, T, int> setter, Func<Agent, int, T> getter)
        {
            m_name = name;
            m_setter = setter;
            m_getter = getter;
        }

        public string Name
        {
            get { return m_name; }
        }

        public T GetValue(Agent self, int index)
        {
            return m_getter(self, index);
        }

        public void SetValue(Agent self, T value, int index)
        {
            m_setter(self, value, index);
        }
    }
}
