/*
 * Routes protobuf messages to handlers by service number. RegisterNetMsg wraps a typed Action<T>
 * as an Action<IExtensible> and appends it to the BaseNetHandle stored under that serviceNo in
 * m_Mrgs. Handle then invokes every wrapper in registration order. The connection callbacks and
 * Init have empty bodies.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ProtoBuf;
using NetProtocal;

public class BaseNetHandle
{
    public List<Action<IExtensible>> m_subhandle;

    public Type mType;

    public BaseNetHandle()
    {

    }

    public void Handle(IExtensible obj)
    {
        for (int i = 0; i < m_subhandle.Count; i++)
        {
            m_subhandle[i](obj);
        }
    }
}

public class NetHandle<T> : BaseNetHandle
{
    public NetHandle(Action<IExtensible> fun)
    {
        m_subhandle = new List<Action<IExtensible>>();
        m_subhandle.Add(fun);
        mType = typeof(T);
    }
}

class NetDataMgr : Singleton<NetDataMgr>
{
    public Dictionary<serviceNo, BaseNetHandle> m_Mrgs = new Dictionary<serviceNo, BaseNetHandle>();

    public NetDataMgr() 
    {
       
    }

    public void OnNetAbort(object obj)
    {

    }

    public void OnNetConnectIng(object obj)
    {

    }

    public void OnNetConnected(object obj)
    {

    }

    public void RegisterNetMsg<T>(NetProtocal.serviceNo ID, Action<T> handle)where T : IExtensible
    {
        BaseNetHandle value;

        // The cast to T runs on every call, so a message of any other type arriving under this ID
        // throws when Handle invokes this wrapper.
        Action<IExtensible> fun = (o) =>
        {
            handle((T)o);
        };


        // A later registration for the same ID keeps the first handle's mType; only the subhandle
        // list grows.
        if (m_Mrgs.TryGetValue(ID, out value))
        {
            value.m_subhandle.Add(fun);
        }
        else
        {
            value = new NetHandle<T>(fun);
            m_Mrgs.Add(ID, value);
        }
    }

	public void Init()
	{
    }
}
