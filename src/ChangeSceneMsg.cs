/*
 * Carries the parameters of one scene change: an asset bundle name, a scene name, additive
 * loading, a scene type, and an optional callback with its argument.
 */
using System;
using UnityEngine;
/// <summary>
/// 切换场景信息
/// </summary>
public class ChangeSceneMsg {
    public string m_transitionscenename;
    public E_SceneType m_scenetype;
    public string m_abname;
    public string m_scenename;
    public bool m_isadditive;
    public Action<object> m_callback;
    public object m_param;

    /// <summary>
    /// The short form uses the scene name as the bundle name too and always loads additively.
    /// </summary>
    public ChangeSceneMsg(string scenename, E_SceneType t): this(scenename, scenename, true, t) { }
    public ChangeSceneMsg(string abname, string scenename, bool isadditive, E_SceneType t, Action<object> call = null, object param = null) {
        m_abname = abname;
        m_scenename = scenename;
        m_isadditive = isadditive;
        m_scenetype = t;
        m_callback = call;
        m_param = param;
    }
}
