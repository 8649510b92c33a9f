/*
 * Bundles a correlation id, a serviceNo, a protobuf IExtensible message and an Action<IExtensible>
 * callback into one object; the constructor sets all four public fields.
 */
using System;
using NetProtocal;
using ProtoBuf;
using UnityEngine;


class NetData
{
    public int m_correlationid;
    public serviceNo m_serverno;
    public IExtensible m_obj;
    public Action<IExtensible> m_fun;

    public NetData(int correlationid, serviceNo cmd, Action<IExtensible> fun, IExtensible obj)
    {
        m_correlationid = correlationid;
        m_serverno = cmd;
        m_obj = obj;
        m_fun = fun;
    }
}
