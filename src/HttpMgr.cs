/*
 * Sends HTTP GET and POST requests through Unity's WWW inside coroutines on a singleton
 * MonoBehaviour. Each request path ends in CallBack, which sets LoginProxy's NetWorkState to eFail
 * on error or eOk on success. On success, CallBack also hands the response text to the caller's
 * callback and destroys this object. HttpGet starts its own coroutine, while both HttpPost
 * overloads return an IEnumerator that the caller must pass to StartCoroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary> 
/// Http请求管理器
/// </summary> 
class HttpMgr : SingletonMonoBehaviour<HttpMgr>
{
    /// <summary>
    /// On error, the callback is skipped and the object stays alive. On success, the callback runs
    /// before Destroy is requested.
    /// </summary>
    void CallBack(WWW www, Action<string> callback)
    {
        if (www.error != null)
        {
            Debug.LogError(www.error);
            Debug.Log("无法取到服务器列表，准备尝试单机模式");
            Proxy<LoginProxy>.Instance.NetWorkState = eNetWorkState.eFail;
        }
        else
        {
            Proxy<LoginProxy>.Instance.NetWorkState = eNetWorkState.eOk;
            if (callback != null)
            {
                callback(www.text);
            }
            UnityEngine.Object.Destroy(gameObject);
            // Clearing _instance keeps the singleton field from pointing at this destroyed object.
            _instance = null;
        }
    }

    /// <summary>
    /// GET方式 
    /// </summary>
    /// <param name="url"></param>
    /// <param name="data"></param>
    /// <param name="callback"></param>
    public void HttpGet(string url, Dictionary<string, string> data, Action<string> callback)
    {
        StartCoroutine(_httpget(url, data, callback));
    }

    IEnumerator _httpget(string url, Dictionary<string, string> data, Action<string> callback)
    {
        var sb = new StringBuilder(url);
        if (data != null)
        {
            // Null values are skipped, and the `first` flag keeps '&' off the front. For example,
            // url "list" with {a:"1", b:null, c:"2"} gives "list?a=1&c=2". An empty or all-null
            // dictionary leaves a bare trailing '?'.
            sb.Append('?');
            bool first = true;
            foreach (var iter in data)
            {
                if (iter.Value == null)
                {
                    continue;
                }
                if (first)
                {
                    first = false;
                }
                else
                {
                    sb.Append("&");
                }
                sb.Append(iter.Key);
                sb.Append("=");
                sb.Append(iter.Value);
            }
        }
        var www = new WWW(sb.ToString());
        yield return www;
        CallBack(www, callback);
    }

    /// <summary>
    /// POST方式 
    /// </summary>
    /// <param name="url"></param>
    /// <param name="data"></param>
    /// <param name="callback"></param>
    public IEnumerator HttpPost(string url, Dictionary<string, string> data, Action<string> callback)
    {
        var form = new WWWForm();
        // The data argument must not be null, because it is enumerated directly.
        foreach (var iter in data)
        {
            form.AddField(iter.Key, iter.Value);
        }
        var www = new WWW(url, form);
        yield return www;
        CallBack(www, callback);
    }

    /// <summary>
    /// Post 自定义格式数据
    /// </summary>
    /// <param name="url"></param>
    /// <param name="postData"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public IEnumerator HttpPost(string url, byte[] postData, System.Action<string> callback)
    {
        var www = new WWW(url, postData);
        yield return www;
        this.CallBack(www, callback);
    }
}
