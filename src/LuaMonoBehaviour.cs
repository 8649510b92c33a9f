/*
 * Pairs a name with a GameObject for serialization, and runs a callback after a yield value
 * completes.
 */
using System;
using XLua;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Injection
{
    public string name;
    public GameObject value;
}

[LuaCallCSharp]
public class Coroutine_Runner : MonoBehaviour
{
    public void YieldAndCallback(object to_yield, System.Action callback)
    {
        StartCoroutine(CoBody(to_yield, callback));
    }

    IEnumerator CoBody(object to_yield, System.Action callback)
    {
        // Enumerators run as child coroutines so the callback waits for them; other values are
        // yielded straight to Unity.
        if (to_yield is IEnumerator)
        {
            yield return StartCoroutine((IEnumerator)to_yield);
        }
        else
        {
            yield return to_yield;
        }
        callback();
    }
}
