using UnityEngine;

/// <summary>
/// Init and Clear form the proxy's lifecycle and should be called as a pair.
/// </summary>
public interface IProxy
{
    /// <summary>
    /// 初始化Proxy
    /// </summary>
    void Init();

    /// <summary>
    /// 释放Pxoxy
    /// </summary>
    void Clear();
}
