using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 消息弹出框上按钮自定义类，ex:同意按钮，拒绝先这里进行一下序列化便于回调前判断
/// </summary>
public class MessageBtnInfo {
    public ERemaindID m_reaminid;
    public string m_text;
    public Action<object> m_act;
    public object m_obj;

    public MessageBtnInfo() {
    }

    /// <summary>
    /// MessageBox btn
    /// </summary>
    /// <param name="text">btn text </param>
    /// <param name="action">btn click listener</param>
    /// <param name="obj">btn param</param>
    public MessageBtnInfo(string text, Action<object> action, object obj = null) {
        this.m_text = text;
        this.m_act = action;
        this.m_obj = obj;
    }

    /// <summary>
    /// Wraps this button in a one-element list for the constructors and SetBtnList, which take
    /// lists.
    /// </summary>
    public List<MessageBtnInfo> toList() {
        return new List<MessageBtnInfo> { this };
    }
}

/// <summary>
/// 消息弹出框信息
/// </summary>
public class MessageBoxMsg {
    public GameObject m_go;
    public string m_title;
    public string m_msg;
    public MessageBoxType m_type;
    public List<MessageBtnInfo> m_btnlst = new List<MessageBtnInfo>();
    public bool m_istext = true;
    public bool m_isBackgroundClose = true;
    public Action<object> closeCallBack = null;
    public bool isUpdateBtn = true;
    public TextAnchor msgAlignment = TextAnchor.MiddleCenter;
    /// <summary>
    /// 简单消息弹出框
    /// </summary>
    /// <param name="msg">内容</param>
    /// <param name="title"> null使用国际化中"<提示>"内容</param>
    /// <param name="mbtype">弹框模式类型</param>
    public MessageBoxMsg(string msg, string title = null, MessageBoxType mbtype = MessageBoxType.confirm) {
        m_title = title;
        m_msg = msg;
        m_type = mbtype;
    }

    /// <summary>
    /// 简单消息弹出框
    /// </summary>
    /// <param name="msg">内容</param>
    /// <param name="title">null使用国际化中"<提示>"内容</param>
    /// <param name="lstbtn">消息弹出框上按钮列表</param>
    public MessageBoxMsg(string msg, string title, List<MessageBtnInfo> lstbtn) {
        m_title = title;
        m_msg = msg;
        m_type = MessageBoxType.custom;
        // Giving a button list switches the box to custom mode; a null list makes AddRange throw.
        m_btnlst.AddRange(lstbtn);
    }

    /// <summary>
    /// 预制体消息弹出框
    /// </summary>
    /// <param name="go">消息弹出框显示的单例</param>
    /// <param name="title">标题</param>
    /// <param name="lstbtn">消息弹出框上按钮列表</param>
    public MessageBoxMsg(GameObject go, string title, List<MessageBtnInfo> lstbtn) {
        m_title = title;
        // The source is deactivated before cloning, so the clone also starts inactive. The source
        // stays inactive afterwards.
        go.gameObject.SetActive(false);
        m_go = UnityEngine.Object.Instantiate(go);
        m_btnlst.AddRange(lstbtn);
        // Marks the box as showing the cloned object instead of a text message.
        m_istext = false;
    }

    /// <summary>
    /// 重置按钮列表，使列表中只有此按钮
    /// </summary>
    /// <param name="btn"></param>
    public void SetBtn(MessageBtnInfo btn) {
        // Clearing first means this button is the only one left.
        m_btnlst.Clear();
        m_btnlst.Add(btn);
    }

    /// <summary>
    /// 增加列表按钮
    /// </summary>
    /// <param name="lstbtn"></param>
    public void SetBtnList(List<MessageBtnInfo> lstbtn) {
        // Unlike SetBtn, this appends to the current buttons and keeps duplicates.
        m_btnlst.AddRange(lstbtn);
    }
}
