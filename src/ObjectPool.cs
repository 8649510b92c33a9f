using System;
using System.Collections.Generic;

/// <summary>
/// Keeps released objects for reuse. onGet runs on every Get and onRelease on every Release;
/// either may be null.
/// </summary>
public class ObjectPool<T> where T : new()
{
    private readonly Stack<T> m_Stack = new Stack<T>();
    private readonly Action<T> m_ActionOnGet;
    private readonly Action<T> m_ActionOnRelease;

    public ObjectPool(Action<T> actionOnGet, Action<T> actionOnRelease)
    {
        m_ActionOnGet = actionOnGet;
        m_ActionOnRelease = actionOnRelease;
    }

    /// <summary>
    /// A released object when there is one, else a new one.
    /// </summary>
    public T Get()
    {
        T element = m_Stack.Count == 0 ? new T() : m_Stack.Pop();
        if (m_ActionOnGet != null)
        {
            m_ActionOnGet(element);
        }
        return element;
    }

    /// <summary>
    /// The caller must not use the object afterwards, since the next Get may return it.
    /// </summary>
    public void Release(T element)
    {
        if (m_ActionOnRelease != null)
        {
            m_ActionOnRelease(element);
        }
        m_Stack.Push(element);
    }
}
