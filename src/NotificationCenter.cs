/*
 * Routes notifications by ID to registered callbacks: AddObserver wraps a callback in a pooled
 * observer and files it under its ID, PostNotification walks that ID's list and invokes each
 * callback with the payload, and the RemoveObserver overloads drop entries by target, ID or
 * callback. All state is the ID-to-list dictionary plus the observer pool. Only removal by ID
 * alone releases observers back to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

// 消息被多个需要做出回应，一个很明显的例子，UI需要显示金币，怪物死亡，掉了金币，我们需要让持有金币的UI做出改变，并且UI不知道别的对象（如怪物）改变钱的逻辑。
/// <summary>
/// 消息管理中心
/// </summary>
public class NotificationCenter : Singleton<NotificationCenter> {
    private ObjectPool<NotificationObserver> m_poolobserver = new ObjectPool<NotificationObserver>(null, w =>
    {
        w.Reset();
    });
    private Dictionary<ENotificationIDs, List<NotificationObserver>> m_dicobserver = new Dictionary<ENotificationIDs, List<NotificationObserver>>();

    /// <summary>
    /// 发送一个消息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="noti">参数</param>
    public void PostNotification(ENotificationIDs id, INotification noti = null) {
        List<NotificationObserver> lstobserver = null;
        if (m_dicobserver.TryGetValue(id, out lstobserver)) {
            // Walks backwards so that removing a dead entry does not shift the indices still to
            // visit; the bounds check covers a handler that removed observers from this same list
            // during its call, leaving the list shorter than i.
            for (int i = lstobserver.Count - 1; i >= 0; i--) {
                if (i >= lstobserver.Count) continue;
                var t = lstobserver[i];
                if (t.Handle != null) {
                    t.Handle(noti);
                }
                else {
                    // An observer whose Handle is null is dropped from the list here, without
                    // being released to the pool.
                    lstobserver.RemoveAt(i);
                }
            }
        }
    }
    
    /// <summary>
    /// 监听一个消息
    /// </summary>
    /// <param name="target">谁监听的</param>
    /// <param name="id">监听的消息</param>
    /// <param name="handle">回调方法</param>
    public void AddObserver(object target, ENotificationIDs id, Action<INotification> handle, object obj = null) {
        var observer = m_poolobserver.Get();
        observer.Init(target, handle, obj);
        List<NotificationObserver> lstobserver = null;
        if (!m_dicobserver.TryGetValue(id, out lstobserver)) {
            lstobserver = new List<NotificationObserver>(1);
            lstobserver.Add(observer);
            m_dicobserver.Add(id, lstobserver);
        }
        else {
            for (int i = 0; i < lstobserver.Count; i++) {
                var t = lstobserver[i];
                // Delegates compare by target and method, so the same method on the same instance
                // registered twice for one ID is rejected with a warning, and the observer taken
                // from the pool is not added.
                if (t.Handle == handle) {
                    Debug.LogWarning("AddObserver" + "  " + "ERR" + "  " + id);
                    return;
                }
            }
            lstobserver.Add(observer);
        }
    }

    public void RemoveObserver(object target) {
        if (target == null) return;
        var existEnumerator = m_dicobserver.GetEnumerator();
        while (existEnumerator.MoveNext()) {
            var list = existEnumerator.Current.Value;
            for (int i = list.Count - 1; i >= 0; i--) {
                // Compares against the handler delegate's own Target, the instance whose method it
                // calls, so a handler on a static method never matches.
                if (ReferenceEquals(list[i].Handle.Target, target)) {
                    list.RemoveAt(i);
                }
            }
        }
    }
    public void RemoveObserver(object target, ENotificationIDs id) {
        List<NotificationObserver> lstobserver = null;
        if (m_dicobserver.TryGetValue(id, out lstobserver)) {
            for (int i = lstobserver.Count - 1; i >= 0; i--) {
                if (ReferenceEquals(lstobserver[i].Handle.Target, target)) {
                    lstobserver.RemoveAt(i);
                }
            }
        }
    }
    public void RemoveObserver(object target, ENotificationIDs id, Action<INotification> handle) {
        List<NotificationObserver> lstobserver = null;
        if (m_dicobserver.TryGetValue(id, out lstobserver)) {
            for (int i = 0; i < lstobserver.Count; i++) {
                // Only the first entry matching both target and delegate is removed; forward
                // iteration is fine because the loop stops right after.
                if (ReferenceEquals(lstobserver[i].Handle.Target, target) && lstobserver[i].Handle == handle) {
                    lstobserver.RemoveAt(i);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// The list is detached from the dictionary before its observers are released and it is
    /// cleared; a later AddObserver for this ID starts a new list.
    /// </summary>
    public void RemoveObserver(ENotificationIDs id) {
        List<NotificationObserver> lstobserver = null;
        if (m_dicobserver.TryGetValue(id, out lstobserver)) {
            m_dicobserver.Remove(id);
            for (int i = 0; i < lstobserver.Count; i++) {
                m_poolobserver.Release(lstobserver[i]);
            }
            lstobserver.Clear();
        }
    }
}
