/*
 * Runs the card-draw feature: it sends draw requests, caches the partner ids the server returns,
 * and drives a 3D background prefab with timed effect animations. OpenCardUI loads the
 * "s_ui_chouka" prefab asynchronously. On success, OnLoadFinish keeps it in m_cache_bg, applies
 * its scene effect, hides it, adjusts its camera and opens the "ui_card" panel. OnUIShowHide swaps
 * it with the main-menu and PVE scenes, and OnCloseCardUI destroys it. The animation methods need
 * m_cache_bg loaded and share m_time_id for their completion timers. A separate queue holds card
 * broadcasts diverted by BulletinProxy until ShowCardMsg forwards them.
 */
using Game.MainMenuScene;
using Game.PVE;
using NetProtocal;
using System;
using System.Collections.Generic;
using UnityEngine;

class CardProxy : Proxy<CardProxy>
{
    /// <summary>
    /// Partner unique ids from the last successful draw; null until then and after Clear.
    /// </summary>
    private List<long> m_cache_data = null;
    private GameObject m_cache_bg = null;
    private int m_param = 0;
    private bool m_fog = false;
    /// <summary>
    /// Blocks repeated OpenCardUI calls until OnCloseCardUI or Clear resets it.
    /// </summary>
    private bool m_is_opening = false;
    private Transform m_trans_1;
    private Transform m_trans_10;
    /// <summary>
    /// Id of the most recently started timer only; starting a new animation overwrites the id of
    /// any earlier pending one.
    /// </summary>
    private int m_time_id = 0;
    
    public CardProxy()
    {
    }

    public override void Init()
    {
        RegisterNetMsg<s2c_draw>(serviceNo.s2c_draw, s2c_draw);
    }
    #region c2s

    public void c2s_draw(int p_pool_id, int p_type)
    {
        c2s_draw c2s = new c2s_draw();
        c2s.pool_id = p_pool_id;
        // The int is cast to draw_type unchecked, so the caller must pass a defined value.
        c2s.type = (draw_type)p_type;
        NSocket.GetInstance().SendData(serviceNo.c2s_draw, c2s);
    }
    #endregion

    #region s2c

    private void s2c_draw(s2c_draw s2c)
    {
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }
        // Updated only on success; an error code leaves the previous draw's ids in place.
        m_cache_data = s2c.partner_unique_id_list;
        GlobalFunction.SendNotification(ENotificationIDs.ui_card_refresh);   
        GlobalFunction.SendNotification(ENotificationIDs.ui_card_cash_refresh);

    }
    #endregion
    //进入抽卡界面
    public void c2s_enter_draw()
    {
        c2s_enter_draw c2s = new c2s_enter_draw();
        NSocket.GetInstance().SendData(serviceNo.c2s_enter_draw, c2s, true);
    }

    public List<long> GetCacheData()
    {
        return m_cache_data;
    }

    public void OpenCardUI(object param = null)
    {
        if (m_is_opening)
            return;

        // On a failed load this count is decremented again in OnLoadError.
        Main.AddEventSystemCount();
        m_is_opening = true;
        // Unboxing with (int) throws InvalidCastException if param is not a boxed int.
        m_param = param == null ? 0 : (int)param;
        string file_name = "s_ui_chouka";

        ResourceManager.Instance.LoadPrefabGO(file_name, file_name, OnLoadFinish, OnLoadError);
    }

    private void OnLoadFinish(string p_name,GameObject p_obj)
    {
        Debug.Log("######### OnLoadFinish " + p_name);
        m_cache_bg = p_obj;
        SetEffect();
        // Stays hidden until OnUIShowHide(true) activates it.
        m_cache_bg.gameObject.SetActive(false);
        var cam = m_cache_bg.transform.Find("Camera_animation/ Camera").GetComponent<Camera>();
        // Depth 5 controls this camera's draw order relative to other cameras in the scene.
        cam.depth = 5;
        CameraAdopter.AdoptCamera(cam);
        GlobalFunction.OpenPanel("ui_card", m_param);
    }

    private void OnLoadError(string p_name)
    {
        Main.SubEventSystemCount();
        Debug.Log("######### OnLoadError " + p_name);
    }

    public void SetEffect()
    {
        if(m_cache_bg == null)
        {
            return;
        }

        savesenceeffect p_effect = m_cache_bg.GetComponent<savesenceeffect>();
        if (p_effect != null)
        {
            p_effect.DoApply();
        }
    }

    public void OnUIShowHide(bool state)
    {
        if (m_cache_bg != null)
        {
            m_cache_bg.gameObject.SetActive(state);
        }
        // The main-menu scene is always shown in the opposite state to the card background.
        MainMenuSceneManager.Instance.SetSceneVisable(!state);

        if (PVEManager.Instance != null)
        {
            if (state)
            {
                PVEManager.Instance.HidePVE();
            }
            else
            {
                PVEManager.Instance.ShowPVESample();
            }
        }
    }

    public void OnCloseCardUI()
    {
        // Clearing the flag lets OpenCardUI load the prefab again.
        m_is_opening = false;

        if (m_cache_bg != null)
        {
            GameObject.DestroyImmediate(m_cache_bg);
            // Nulling the reference makes SetEffect and the PlayAnimation methods return early
            // afterwards.
            m_cache_bg = null;
        }
    }

    public void CardPlayAnima(int t_type)
    {
        string _tar_type = "e_ui_chouka_bai";
        // Type 2 selects the "lan" effect, 3 the "cheng" effect, and any other value, 1 included,
        // the default "bai" effect.
        if(t_type == 2)
        {
            _tar_type = "e_ui_chouka_lan";
        }
        else if(t_type == 3)
        {
            _tar_type = "e_ui_chouka_cheng";
        }
        // Assumes the prefab is loaded and has the named child; otherwise Find or the next line
        // throws.
        m_trans_1 = m_cache_bg.transform.Find(_tar_type);
        m_trans_1.gameObject.SetActive(true);
        float _time = 3f;
        // After 3 seconds the callback removes its own timer, hides the effect and posts
        // ui_card_play_end.
        m_time_id = Singleton<TimerManager>.instance.AddTimerAction(_time, obj => {
            Singleton<TimerManager>.instance.RemoveTimer(m_time_id);
            m_trans_1.gameObject.SetActive(false);
            GlobalFunction.SendNotification(ENotificationIDs.ui_card_play_end);
        },null,false);
    }

    public void CardPlayTen(int t_type)
    {
        // Type 1 has no ten-draw effect, so the end notification fires immediately.
        if(t_type == 1)
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_card_play_end);
            return;
        }
        string _tar_type_ten = string.Empty;
        if (t_type == 2)
        {
            _tar_type_ten = "e_ui_chouka_shilianchou";
        }
        else if (t_type == 3)
        {
            _tar_type_ten = "e_ui_chouka_shilianchou_cheng";
        }
        m_trans_10 = m_cache_bg.transform.Find(_tar_type_ten);
        m_trans_10.gameObject.SetActive(true);
        // The ten-draw effect runs 3.5 seconds, half a second longer than the single-draw one.
        float _time = 3.5f;
        m_time_id = Singleton<TimerManager>.instance.AddTimerAction(_time, obj =>
        {
            Singleton<TimerManager>.instance.RemoveTimer(m_time_id);
            m_trans_10.gameObject.SetActive(false);
            GlobalFunction.SendNotification(ENotificationIDs.ui_card_play_end);
        }, null, false);
    }

    public void StopCardPlayAnima()
    {
        // Unity's bool conversion is also false for a destroyed object, so this skips both null
        // and destroyed transforms.
        if(m_trans_1)
            m_trans_1.gameObject.SetActive(false);
        if(m_trans_10)
            m_trans_10.gameObject.SetActive(false);
        m_trans_1 = null;
        m_trans_10 = null;
        // Only the last recorded timer can be cancelled, and the id is zeroed so a second call
        // does nothing.
        if(m_time_id>0)
        {
            Singleton<TimerManager>.instance.RemoveTimer(m_time_id);
            m_time_id = 0;
        }
    }

    public override void Clear()
    {
        // Drops the reference without destroying the object, unlike OnCloseCardUI.
        m_cache_bg = null;
        m_param = 0;
        m_fog = false;
        m_is_opening = false;
        m_cache_data = null;
    }

    public void PlayAnimation0()
    {
        if (m_cache_bg == null)
        {
            return;
        }
        Transform card_trans = m_cache_bg.transform.Find("Camera_animation");
        Animation animation = card_trans.GetComponent<Animation>();
        animation.Play("Camera_animation0");
    }

    public void PlayAnimation1()
    {
        if (m_cache_bg == null)
        {
            return;
        }
        Transform card_trans = m_cache_bg.transform.Find("Camera_animation");
        Animation animation = card_trans.GetComponent<Animation>();
        animation.Play("Camera_animation1");
        float _time = 3f;
        // Posts ui_card_play_end 3 seconds after the clip starts; the clip's own length is not
        // consulted.
        m_time_id = Singleton<TimerManager>.instance.AddTimerAction(_time, obj => {
            Singleton<TimerManager>.instance.RemoveTimer(m_time_id);
            GlobalFunction.SendNotification(ENotificationIDs.ui_card_play_end);
        }, null, false);

        AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "uisound15", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly, false, 0f, null, 0f);
    }

    public void PlayAnimation2()
    {
        if (m_cache_bg == null)
        {
            return;
        }
        Transform card_trans = m_cache_bg.transform.Find("Camera_animation");
        Animation animation = card_trans.GetComponent<Animation>();
        animation.Play("Camera_animation2");
    }

    public void PlayAnimation3(Action _call_back)
    {
        if (m_cache_bg == null)
        {
            return;
        }
        Transform card_trans = m_cache_bg.transform.Find("Camera_animation");
        Animation animation = card_trans.GetComponent<Animation>();
        animation.Play("Camera_animation3");
        float _time = 3f;
        // The caller's callback, if any, runs 3 seconds after the clip starts.
        m_time_id = Singleton<TimerManager>.instance.AddTimerAction(_time, obj => {
            Singleton<TimerManager>.instance.RemoveTimer(m_time_id);
            if (_call_back != null)
            {
                _call_back();
            }
        }, null, false);
    }

    /// <summary>
    /// Created on first push; ShowCardMsg treats null the same as empty.
    /// </summary>
    private Queue<s2c_broadcast> mCacheMsg;
    public void PushCardMsg(s2c_broadcast p_info)
    {
        if (mCacheMsg == null)
            mCacheMsg = new Queue<s2c_broadcast>();
        mCacheMsg.Enqueue(p_info);
    }

    public void ShowCardMsg()
    {
        if (mCacheMsg == null || mCacheMsg.Count == 0)
            return;
        // One message per call, oldest first.
        var info = mCacheMsg.Dequeue();
        if (info == null)
            return;
        // Goes straight into BulletinProxy's lists, skipping the player-name check, so the message
        // is not diverted back here.
        Proxy<BulletinProxy>.Instance.s2c_broadcast_local(info);
    }
}
