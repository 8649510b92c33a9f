/*
 * Static helpers for a Unity client: platform naming, layer changes over a hierarchy, wiring UI
 * input handlers, cloning prefabs with bundle bookkeeping, clearing children, loading protobuf
 * data asynchronously, drawing text underlines, converting integers to Chinese numerals and
 * handing out ids. Input helpers attach listener components on demand and register callbacks on
 * them. Button handlers share one gate: Main.Instance.m_zhengdangflag must be false and
 * PvePlayerState must pass, and only then does ComponentClick play the click sound and send the
 * guide notification before the caller's callback runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AssetBundles;
using Game;
using Game.PVE;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Utility
{
    
    public static string GetPlatformName()
    {
        return GetPlatformForAssetBundles(Application.platform);
    }

    /// <summary>
    /// Any platform not listed, the editor included, yields null, so GetPlatformName returns null
    /// there.
    /// </summary>
    private static string GetPlatformForAssetBundles(RuntimePlatform platform)
    {
        switch (platform)
        {
            case RuntimePlatform.Android:
                return "Android";
            case RuntimePlatform.IPhonePlayer:
                return "IOS";
            case RuntimePlatform.WebGLPlayer:
                return "WebGL";
            case RuntimePlatform.WindowsPlayer:
                return "Windows";
            case RuntimePlatform.OSXPlayer:
                return "OSX";
            default:
                return null;
        }
    }
    /// <summary>
    /// GetAllChildTransforms includes obj itself, and because GetComponentsInChildren is called
    /// without includeInactive, objects under inactive children are not reached and keep their
    /// layer.
    /// </summary>
    public static void ChangeLayer(GameObject obj, int layer)
    {
        obj.layer = layer;
        var list = GetAllChildTransforms(obj.transform);
        for (int i = 0; i < list.Count; ++i)
        {
            list[i].gameObject.layer = layer;
        }
    }
    /// <summary>
    /// This overload returns before touching children whenever the root already has the named
    /// layer, so in that case children on other layers keep them; unlike the int overload, it never
    /// assigns the root's own layer.
    /// </summary>
    public static void ChangeLayer(GameObject obj, String layer)
    {
        if (obj.layer == LayerMask.NameToLayer(layer))
        {
            return;
        }
        var list = GetAllChildTransforms(obj.transform);
        for (int i = 0; i < list.Count; ++i)
        {
            list[i].gameObject.layer = LayerMask.NameToLayer(layer);
        }
    }

    /// <summary>
    /// Builds a new list on each call; the first entry is trs itself, followed by its active
    /// descendants.
    /// </summary>
    public static List<Transform> GetAllChildTransforms(Transform trs)
    {
        List<Transform> transforms = new List<Transform>();
        transforms.AddRange(trs.GetComponentsInChildren<Transform>());
        return transforms;
    }
    /// <summary>
    /// Reuses an existing LongPressEventLister or adds one, then passes the settings to it on each
    /// call.
    /// </summary>
    public static void AddLongPressEvent(GameObject go, UnityEngine.Events.UnityAction<object> fun, object obj, float interval = 0.8f, bool isrepeat = false, int presscnt = 1)
    {
        LongPressEventLister longpress = go.GetComponent<LongPressEventLister>();
        if (null == longpress)
        {
            longpress = go.AddComponent<LongPressEventLister>();
        }
        longpress.SetLongPressEvent(fun, obj, interval, isrepeat, presscnt);
    }
    public static void AddLongPressEvent(GameObject go, UnityEngine.Events.UnityAction fun, float interval = 0.8f, bool isrepeat = false, int presscnt = 1)
    {
        LongPressEventLister longpress = go.GetComponent<LongPressEventLister>();
        if (null == longpress)
        {
            longpress = go.AddComponent<LongPressEventLister>();
        }
        longpress.SetLongPressEvent(fun, interval, isrepeat, presscnt);
    }
    /// <summary>
    /// When a DownUpEventLister is present, GlobalFunction.removeChildrenComponent is called before
    /// a new listener component is added and given fun.
    /// </summary>
    public static void SetDownUpEvent(GameObject go, UnityEngine.Events.UnityAction<GameObject, bool> fun)
    {
        DownUpEventLister downup = go.GetComponent<DownUpEventLister>();
        if (downup != null)
        {
            GlobalFunction.removeChildrenComponent<DownUpEventLister>(go);
        }
        downup = go.AddComponent<DownUpEventLister>();
        downup.AddDownUpEventLister(fun);
    }
    public static void SetDownUpEvent(GameObject go, UnityEngine.Events.UnityAction<GameObject, bool,PointerEventData> fun)
    {
        DownUpEventLister downup = go.GetComponent<DownUpEventLister>();
        if (downup != null)
        {
            GlobalFunction.removeChildrenComponent<DownUpEventLister>(go);
        }
        downup = go.AddComponent<DownUpEventLister>();
        downup.AddDownUpEventLister(fun);
    }

    /// <summary>
    /// Requires a DownUpEventLister already on go, as left by SetDownUpEvent or the mouse enter and
    /// exit helpers; this method does not add one.
    /// </summary>
    public static void AddDownUpEvent(GameObject go, UnityEngine.Events.UnityAction<GameObject, bool> fun)
    {
        DownUpEventLister downup = go.GetComponent<DownUpEventLister>();
        downup.AddDownUpEventLister(fun);
    }

    public static void AddDownUpEvent(GameObject go, UnityEngine.Events.UnityAction<GameObject, bool, PointerEventData> fun)
    {
        DownUpEventLister downup = go.GetComponent<DownUpEventLister>();
        downup.AddDownUpEventLister(fun);
    }

    /// <summary>
    /// pve移动状态判断
    /// </summary>
    public static bool PvePlayerState()
    {
        // Blocks the click unless the hero is Idle, and shows the tip "wait for the
        // character to stop before clicking". Outside PVE, when there is no PVEManager instance,
        // clicks always pass.
        if (PVEManager.Instance != null && PVEManager.Instance.PlayerTraveller.TravellerState != Game.Graph.TravellerState.Idle)
        {
            GlobalFunction.ShowTipsWords("等待角色停下才能点击");
            return false;
        }
        return true;
    }
    /// <summary>
    /// Each call raises Main's event system count and schedules its own decrement after the 0.25
    /// delay, so two calls inside that window raise the count by two and each is undone separately.
    /// </summary>
    public static void AvoidClick()
    {
        Main.AddEventSystemCount();
        Singleton<TimerManager>.instance.AddTimerAction(0.25f, (o) => { Main.SubEventSystemCount(); }, null);
    }

    /// <summary>
    /// The click sound plays only when the object carries SceneObjPlayAudio, but the guide
    /// notification is sent on every call; toggle handlers pass no name.
    /// </summary>
    public static void ComponentClick<T>(MonoBehaviour go,string name="")
    {
        if (go.GetComponent<SceneObjPlayAudio>() != null)
        {
            var playaudio = go.GetComponent<SceneObjPlayAudio>();
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eBtnClick, playaudio.mAudioName, AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly);
        }
        GlobalFunction.SendNotification(ENotificationIDs.guide_sub_click_button, name);
    }

    /// <summary>
    /// Replaces runtime listeners. fun runs only when the toggle turns on, while the text refresh
    /// and ComponentClick run on both changes; in a toggle group a switch fires the old toggle off
    /// and the new one on, giving two click sounds and one fun call.
    /// </summary>
    public static void SetToggleEvent(Toggle toggle, UnityEngine.Events.UnityAction<Toggle> fun)
    {
        toggle.onValueChanged.RemoveAllListeners();
        toggle.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
                fun(toggle);
            if (toggle is TextToggle)
            {
                var toggle2 = toggle as TextToggle;
                toggle2.onChangeText();
            }
            ComponentClick<Toggle>(toggle);
        });
    }

    /// <summary>
    /// Appends without clearing, so calling twice on one toggle makes fun run twice per change; fun
    /// also gets the new isOn value.
    /// </summary>
    public static void AddToggleEvent(Toggle toggle, UnityEngine.Events.UnityAction<Toggle, bool> fun)
    {
        toggle.onValueChanged.AddListener((isOn) =>
        {
            fun(toggle, isOn);
            if (toggle is TextToggle)
            {
                var toggle2 = toggle as TextToggle;
                toggle2.onChangeText();
            }
            ComponentClick<Toggle>(toggle);
        });
    }

    /// <summary>
    /// RemoveAllListeners clears only listeners added from code; listeners set in the inspector
    /// stay and run as well. A click blocked by the gate is dropped silently, apart from the PVE
    /// tip.
    /// </summary>
    public static void SetButtonEvent(Button btn, UnityEngine.Events.UnityAction<Button> fun)
    {
        if (btn == null)
            return;
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            if (Main.Instance.m_zhengdangflag == true)
            {
                return;
            }
            if (!PvePlayerState())
            {
                return;
            }
            var name = btn.name;
            ComponentClick<Button>(btn,name);
            fun(btn);
        });
    }
    /// <summary>
    /// Adds a Button when obj has none, so any GameObject can be made clickable through this call.
    /// </summary>
    public static void SetButtonEvent(GameObject obj, Action<Button> fun)
    {
        Button btn = obj.GetComponent<Button>();
        if (btn == null)
        {
            btn = obj.AddComponent<Button>();
        }
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            if (Main.Instance.m_zhengdangflag == true)
            {
                return;
            }
            if (!PvePlayerState())
            {
                return;
            }
            var name = btn.name;
            ComponentClick<Button>(btn, name);
            fun(btn);
        });
    }
    /// <summary>
    /// Passes obj rather than the Button to fun.
    /// </summary>
    public static void SetButtonEvent(GameObject obj, UnityEngine.Events.UnityAction<GameObject> fun)
    {
        Button btn = obj.GetComponent<Button>();
        if (btn == null)
        {
            btn = obj.AddComponent<Button>();
        }
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            if (Main.Instance.m_zhengdangflag == true)
            {
                return;
            }
            if (!PvePlayerState())
            {
                return;
            }
            var name = btn.name;
            ComponentClick<Button>(btn, name);
            fun(obj);
        });
    }
    public static void SetButtonEvent(Button btn, UnityEngine.Events.UnityAction fun)
    {
        if (btn == null)
            return;
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            if (Main.Instance.m_zhengdangflag == true)
            {
                return;
            }
            if (!PvePlayerState())
            {
                return;
            }
            var name = btn.name;
            ComponentClick<Button>(btn,name);
            fun();
        });
    }
    /// <summary>
    /// The action is wrapped in a new lambda, so passing action to onValueChanged.RemoveListener
    /// later would not remove it.
    /// </summary>
    public static void AddScrollRectValueChanged(ScrollRect sr, UnityEngine.Events.UnityAction<Vector2> action)
    {
        if (sr == null) return;
        sr.onValueChanged.AddListener((v) =>
        {
            action(v);
        });
    }
    /// <summary>
    /// Both lookups reuse an existing listener component, so the Add*Event helpers below keep
    /// adding handlers to one component per GameObject.
    /// </summary>
    private static DragEventLister GetDragEventLister(GameObject go)
    {
        DragEventLister dragevent = null;
        dragevent = go.GetComponent<DragEventLister>();
        if (null == dragevent)
        {
            dragevent = go.AddComponent<DragEventLister>();
        }
        return dragevent;
    }
    private static DownUpEventLister GetDownUpEventLister(GameObject go)
    {
        DownUpEventLister dragevent = null;
        dragevent = go.GetComponent<DownUpEventLister>();
        if (null == dragevent)
        {
            dragevent = go.AddComponent<DownUpEventLister>();
        }
        return dragevent;
    }
    public static void AddMouseEnterEvent(GameObject go, UnityEngine.Events.UnityAction<GameObject> fun)
    {
        var downup = GetDownUpEventLister(go);
        downup.AddEnterAction(fun);
    }
    public static void AddMouseExitEvent(GameObject go, UnityEngine.Events.UnityAction<GameObject> fun)
    {
        var downup = GetDownUpEventLister(go);
        downup.AddExitAction(fun);
    }
    public static void AddDragStartEvent(GameObject go, UnityEngine.Events.UnityAction<GameObject, PointerEventData> action)
    {
        var dragevent = GetDragEventLister(go);
        dragevent.AddStartDragAction(action);
    }
    public static void AddDragEvent(GameObject go, UnityEngine.Events.UnityAction<GameObject, PointerEventData> action)
    {
        var dragevent = GetDragEventLister(go);
        dragevent.AddDragAction(action);
    }
    public static void AddDragEndEvent(GameObject go, UnityEngine.Events.UnityAction<GameObject, PointerEventData> action)
    {
        var dragevent = GetDragEventLister(go);
        dragevent.AddEndDragAction(action);
    }

    /// <summary>
    /// Adds alongside existing listeners instead of replacing them, so repeated calls stack
    /// handlers that all run on one click.
    /// </summary>
    public static void AddButtonEvent(Button btn, UnityEngine.Events.UnityAction fun)
    {
        if (btn == null)
            return;
        btn.onClick.AddListener(() =>
        {
            if (Main.Instance.m_zhengdangflag == true)
            {
                return;
            }
            if (!PvePlayerState())
            {
                return;
            }
            var name = btn.name;
            ComponentClick<Button>(btn,name);
            fun();
        });
    }

    /// <summary>
    /// The PrefabAutoDestroy on the source is read before cloning; the clone carries its own copy
    /// of that component, which gets the same bundle name and one Retain call. Cloning with
    /// GameObject.Instantiate directly skips that Retain.
    /// </summary>
    public static GameObject Instantiate(GameObject original)
    {
        var prefabAutoDestroy = original.GetComponent<PrefabAutoDestroy>();
        GameObject go = GameObject.Instantiate(original);
        if (null != prefabAutoDestroy)
        {
            var newprefabAutoDestroy = go.GetComponent<PrefabAutoDestroy>();
            newprefabAutoDestroy.Assetboundname = prefabAutoDestroy.Assetboundname;
            newprefabAutoDestroy.Retain();
        }
        return go;
    }

    /// <summary>
    /// Same bundle bookkeeping as the GameObject overload, for a component reference; the returned
    /// value is the cloned component.
    /// </summary>
    public static T Instantiate<T>(T original)
        where T : MonoBehaviour
    {
        var prefabAutoDestroy = original.GetComponent<PrefabAutoDestroy>();
        var go = GameObject.Instantiate(original);
        if (null != prefabAutoDestroy)
        {
            var newprefabAutoDestroy = go.GetComponent<PrefabAutoDestroy>();
            newprefabAutoDestroy.Assetboundname = prefabAutoDestroy.Assetboundname;
            newprefabAutoDestroy.Retain();
        }
        return go;
    }
    public static void SetButtonEvent(GameObject obj, UnityEngine.Events.UnityAction fun)
    {
        Button btn = obj.GetComponent<Button>();
        if (btn == null)
        {
            btn = obj.AddComponent<Button>();
        }
        // Runtime listeners are cleared only when the button has no persistent, inspector-set
        // listeners. Otherwise earlier AddListener handlers stay and fire too.
        if (btn.onClick.GetPersistentEventCount() == 0)
        {
            btn.onClick.RemoveAllListeners();
        }
        btn.onClick.AddListener(() =>
        {
            if (Main.Instance.m_zhengdangflag == true)
            {
                return;
            }
            if (!PvePlayerState())
            {
                return;
            }
            var name = btn.name;
            ComponentClick<Button>(btn,name);
            fun();
        });
    }

    /// <summary>
    /// Children are walked from the last index down, so detaching child i never shifts the indices
    /// still to visit: with three children, i goes 2, 1, 0. SetParent(null) runs before Destroy
    /// because Destroy only takes effect later in the frame, and detaching makes childCount 0 at
    /// once for code that runs right after.
    /// </summary>
    public static void RemoveAllChild(Transform trans)
    {
        if (null == trans)
        {
            return;
        }
        int childCount = trans.childCount;
        for (int i = childCount - 1; i >= 0; --i)
        {
            var trs = trans.GetChild(i);
            trs.SetParent(null);
            UnityEngine.GameObject.Destroy(trs.gameObject);
        }
    }
    public static void RemoveAllChild(GameObject go)
    {
        RemoveAllChild(go.transform);
    }

    public static void RemoveAllChild(MonoBehaviour compenont)
    {
        RemoveAllChild(compenont.transform);
    }
    /// <summary>
    /// Only direct children are deactivated; they stay in the hierarchy and their own children keep
    /// their active flags.
    /// </summary>
    public static void HideAllChild(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; ++i)
        {
            go.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The callback runs once ResourceManager finishes loading, so act receives the object later,
    /// not before this method returns; the stream is closed only after act returns.
    /// </summary>
    public static void GetObjectFromBytes<T>(string fileName, Action<T> act)
    {
        ResourceManager.Instance.LoadBytesAsync(fileName, res =>
        {
            var stream = new MemoryStream((res.m_normalres as BytesRes).m_data);
            T rsp_Tip = ProtoBuf.Serializer.Deserialize<T>(stream);
            act(rsp_Tip);
            stream.Close();
            stream.Dispose();
        });
    }

    public static void AddUnderLine(Text t)
    {
        AddUnderLine(t, Color.white);
    }

    /// <summary>
    /// Reuses a child named "UnderLine" or creates one with an Image. The bar is sized from the
    /// text at call time, so call again after the text changes.
    /// </summary>
    public static void AddUnderLine(Text t, Color color)
    {
        if (t == null)
        {
            return;
        }
        GameObject UnderLine = null;
        if (t.transform.Find("UnderLine"))
        {
            UnderLine = t.transform.Find("UnderLine").gameObject;
        }
        if (UnderLine == null)
        {
            UnderLine = new GameObject();
            UnderLine.name = "UnderLine";
            UnderLine.AddComponent<Image>();
            UnderLine.transform.SetParent(t.transform);
        }
        Image image = UnderLine.GetComponent<Image>();
        image.color = color;
        float width = t.preferredWidth;
        float height = t.preferredHeight;
        RectTransform UnderLine_rect = UnderLine.GetComponent<RectTransform>();
        // Anchors sit at the left middle and the pivot at top right, so with a preferred size of
        // 120 by 30 the bar is 120 by 1, spans x 0 to 120, and its top lies 15 below the vertical
        // center, at the bottom of the text.
        UnderLine_rect.sizeDelta = new Vector2(width, 1.0f);
        UnderLine_rect.anchoredPosition3D = new Vector3(width, -height / 2, 0);
        UnderLine_rect.pivot = new Vector2(1f, 1f);
        UnderLine_rect.anchorMax = new Vector2(0f, 0.5f);
        UnderLine_rect.anchorMin = new Vector2(0f, 0.5f);
        UnderLine_rect.localScale = Vector3.one;
    }

    /// <summary>
    /// Expects 0 to 999,999,999, since getNumUnit has nine entries and a minus sign cannot be
    /// parsed as a digit. Each digit adds its numeral, and non-zero digits also add the unit for
    /// their position; zeros add 零 alone. For 105 this gives 一百零五, and for 100 it gives 一百零零,
    /// trimmed to 一百.
    /// </summary>
    public static string getChineseNum(int num)
    {
        string str = num.ToString();
        string n = string.Empty;
        for (int i = 0; i < str.Length; i++)
        {
            int d = int.Parse(str.Substring(i, 1));
            n += getCharNum(d);
            if (d != 0)
                n += getNumUnit(str.Length - i);
        }
        // A leading 一十 is shortened to 十, so 12 gives 十二 and 150000 (一十五万零零零零) gives 十五万 after the
        // trailing zeros are stripped as well.
        if (n.Length >= 2)
        {
            if (n.Substring(0, 1) == "一" && n.Substring(1, 1) == "十")
                n = n.Remove(0, 1);
            while (n.Length > 1 && n.Substring(n.Length - 1, 1) == "零")
                n = n.Remove(n.Length - 1, 1);
        }
        return n;
    }
    static string getNumUnit(int n)
    {
        // The index is the count of digits from the right, so 1 maps to no unit, 5 to 万, 6 to 8
        // reuse 十 百 千 under 万, and 9 to 亿.
        string[] u = new string[9] { string.Empty, "十", "百", "千", "万", "十", "百", "千", "亿" };
        return u[n - 1];
    }
    static string getCharNum(int n)
    {
        string[] cha = new string[] { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        return cha[n];
    }

    /// <summary>
    /// Values of 0 or below return "0". Above 10, the tens digit indexes an 11-entry table, so n
    /// must be below 110; a tens digit of 1 is left out, so 15 gives 十五, 23 gives 二十三 and 20 gives
    /// 二十.
    /// </summary>
    static public string Num2Chiness(int n)
    {
        string[] strList = { "0", "一", "二", "三", "四", "五", "六", "七", "八", "九", "十" };
        if (n > 0 && n <= 10)
        {
            return strList[n];
        }
        else if (n > 10)
        {
            int n1 = n % 10;
            int n10 = (int)(n / 10);
            return string.Format("{0}十{1}",(n10 >1 ? strList[n10] : string.Empty), (n1 > 0 ? strList[n1] : string.Empty));
        }
        return "0";
    }

    /// <summary>
    /// 一位数数字转换成汉字数字（大写）
    /// </summary>
    /// <param name="number">数字</param>
    /// <returns>返回汉字 大写</returns>
    public static string NumberToChinese(int number)
    {
        string str = string.Empty;
        string s = number.ToString();
        string s1 = s.Substring(0, 1);
        if (s.Length <= 1)
        {
            switch (s1)
            {
                case "1":
                    str = "一";
                    break;

                case "2":
                    str = "二";
                    break;

                case "3":
                    str = "三";
                    break;

                case "4":
                    str = "四";
                    break;

                case "5":
                    str = "五";
                    break;

                case "6":
                    str = "六";
                    break;

                case "7":
                    str = "七";
                    break;

                case "8":
                    str = "八";
                    break;

                case "9":
                    str = "九";
                    break;

                case "0":
                    str = string.Empty;
                    break;
            }
        }
        if (s.Length > 1)
        {
            switch (s.Length)
            {
                case 2:
                    if (s1 == "1")
                    {
                        str += "十";
                    }
                    else if (s1 == "2")
                    {
                        str += "二十";
                    }
                    break;
                

            }
            str += NumberToChinese(int.Parse(s.Substring(1, s.Length - 1)));
        }
        return str;
    }

    /// <summary>
    /// One shared static counter that starts at 0; GetNewId pre-decrements it, so ids run -1, -2,
    /// -3 and so on and stay negative.
    /// </summary>
    private static int _idIndex = 0;

    /// <summary>
    /// 获得新的id
    /// </summary>
    public static int GetNewId()
    {
        return --_idIndex;
    }
}
