/*
 * Pairs a callback with the argument it should receive, so Reconnect can hold it and run it after
 * a later login.
 */
using System;

namespace BT
{
    public class CacheAction
    {
        public Action<object> action;
        public object param;
    }
}
