/*
 * Plays a one-time highlight on a UI object for the system whose id is _id. When that system's
 * item is flagged to show the effect, it calls Main.AddEventSystemCount once, loads a material and
 * puts it on every child Image. A timer later removes the material, clears and saves the flag,
 * sends a notification and calls Main.SubEventSystemCount. m_add_event and m_sub_event keep the
 * two count calls paired: the subtract runs at most once, and only after the add. This holds on a
 * normal finish, a failed load, or destruction first.
 */
using AssetBundles;
using UnityEngine;
using UnityEngine.UI;

public class SystemActiveAnima : MonoBehaviour
{
    public int _id;

    private Material mMaterial;
    /// <summary>
    /// Id of the pending timer, kept so OnDestroy can cancel it.
    /// </summary>
    private int m_timer;

    private void OnEnable()
    {
        if (_id == 0) return;

        if (Proxy<SystemActiveProxy>.Instance.m_open_log)
        {
            Debug.LogError("############ " + gameObject.name + " Enable Call");
        }

        CheckActive();
    }

    private bool m_destroy;
    private bool m_add_event;
    private bool m_sub_event;

    private void OnDestroy()
    {
        m_destroy = true;
        // Cancels the pending timer so its callback does not run on a destroyed object.
        if (m_timer > 0) Singleton<TimerManager>.instance.RemoveTimer(m_timer);
        if (m_add_event && !m_sub_event)
        {
            Main.SubEventSystemCount();
            if (Proxy<SystemActiveProxy>.Instance.m_open_log) Debug.LogError("############## 启用点击事件 OnDestroy");
            m_sub_event = true;
            _id = 0;
        }
    }
    public void SetId(int p_id)
    {
        _id = p_id;
        CheckActive();
    }

    private void CheckActive()
    {
        if (_id == 0) return;
        var t_item = Proxy<SystemActiveProxy>.Instance.GetSystemActiveItem((SystemType)_id);
        if (t_item == null) return;

        if (t_item.Is_next_show_play_effect)
        {
            // m_add_event is never reset, so one component adds at most once in its lifetime.
            if (!m_add_event)
            {
                Main.AddEventSystemCount();
                if (Proxy<SystemActiveProxy>.Instance.m_open_log) Debug.LogError("############## 屏蔽点击事件");
                m_add_event = true;
            }

            LoadMat();
        }
    }

    private void LoadMat()
    {
        // The material is loaded once and cached. The callback may arrive after OnDestroy, which
        // DoEnableAnima checks through m_destroy.
        if (mMaterial == null)
        {
            ResourceManager.Instance.LoadCommonRes<Material>("e_ui_betton_guang",
              "e_ui_betton_guang",
              (name, material) =>
              {
                  mMaterial = material;
                  DoEnableAnima();
              },
              a =>
              {
                  // On load failure, releases the count and sets _id to 0 so later enables return
                  // early.
                  if (m_add_event && !m_sub_event)
                  {
                      Main.SubEventSystemCount();
                      if (Proxy<SystemActiveProxy>.Instance.m_open_log) Debug.LogError("############## 启用点击事件 Load Error");
                      m_sub_event = true;
                      _id = 0;
                  }
              });
        }
        else
        {
            DoEnableAnima();
        }
    }

    private void DoEnableAnima()
    {
        if (m_destroy)
        {
            if (m_add_event && !m_sub_event)
            {
                Main.SubEventSystemCount();
                if (Proxy<SystemActiveProxy>.Instance.m_open_log) Debug.LogError("############## 启用点击事件 DoEnableAnima Retrun");
                m_sub_event = true;
            }
            return;
        }

        var t_image = transform.GetComponentsInChildren<Image>();

        for (int i = 0; i < t_image.Length; i++)
        {
            t_image[i].material = mMaterial;
        }

        // The returned id is stored so OnDestroy can remove this timer before it fires.
        m_timer = Singleton<TimerManager>.instance.AddTimerAction(1, param =>
        {
            // Fetches the Images again, so the ones present when the timer fires are the ones
            // cleared.
            t_image = transform.GetComponentsInChildren<Image>();

            for (int i = 0; i < t_image.Length; i++)
            {
                t_image[i].material = null;
            }


            var t_item = Proxy<SystemActiveProxy>.Instance.GetSystemActiveItem((SystemType)_id);

            if (t_item != null)
            {
                // Clearing and saving the flag keeps the effect from playing again for this
                // system.
                t_item.Is_next_show_play_effect = false;
                Proxy<SystemActiveProxy>.Instance.DoSave(t_item);
                Proxy<SystemActiveProxy>.Instance.CheckAllSaveToServer();
            }

            GlobalFunction.SendNotification(ENotificationIDs.guide_sub_system_active, _id);

            if (m_add_event && !m_sub_event)
            {
                Main.SubEventSystemCount();
                if (Proxy<SystemActiveProxy>.Instance.m_open_log) Debug.LogError("############## 启用点击事件 Normal");
                m_sub_event = true;
                _id = 0;
            }

            // Unloads the material's asset bundle once the effect is done.
            AssetManager.UnloadAssetBundle("e_ui_betton_guang", true);
        }, null, false);
    }
}
