/*
 * Generic base for network proxies. Instance lazily creates one object per T through
 * Activator.CreateInstance, so T needs a public parameterless constructor. RegisterNetMsg forwards
 * handlers to NetDataMgr, and subclasses override Init and Clear.
 */
using ProtoBuf;
using NetProtocal;
using System;

public class Proxy<T> : IProxy
{
    private static T m_instance;

    public static T Instance
    {
        get
        {
            if (Proxy<T>.m_instance == null)
            {
                Proxy<T>.m_instance = Activator.CreateInstance<T>();
            }
            return Proxy<T>.m_instance;
        }
    }

    public void RegisterNetMsg<T1>(serviceNo ID, Action<T1> handle) where T1 : IExtensible
    {
        Singleton<NetDataMgr>.instance.RegisterNetMsg<T1>(ID, handle);
    }

    public virtual void Init()
    {
    }

    public virtual void Clear()
    {

    }
}
