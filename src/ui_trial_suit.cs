/*
 * Shows a set of buff IDs as selectable items. OnRefreshPanel creates a pool and spawns one
 * suit_item per ID. Each item's Init fills its texts and icon from TrialBuffConfig and binds its
 * button. A click sends RequestBlessingSelected through CTrialManager; the panel itself closes
 * only through b_likai, and OnDestroy destroys the pool group.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// UI试炼_选择套装
/// </summary>
class ui_trial_suit : BaseUIPanel
{
    public class suit_item : MonoBehaviour
    {
        public UnityEngine.UI.Button b_btn_item;
        public YYRawImage b_icon;
        public TextMeshProUGUI b_name;
        public TextMeshProUGUI b_desc;

        /// <summary>
        /// Taken from the config record's Id, not from the argument passed to Init.
        /// </summary>
        public int m_id;

        public void Init(int id)
        {
            TDStruct.TrialBuff rewardInfo = Singleton<TrialBuffConfig>.instance.GetTrialBuffById(id);
            b_name.text = rewardInfo.Name;
            b_desc.text = rewardInfo.Desc;
            m_id = rewardInfo.Id;
            // The icon path is built from Icon_big, and the raw image is re-activated once loaded.
            GlobalFunction.ChangeRawImage(b_icon, string.Format("item/{0}.png", rewardInfo.Icon_big), (RawImage a) => { if(a!=null)  a.gameObject.SetActive(true); });
            Utility.SetButtonEvent(b_btn_item, OnClickSelectBuff);
        }

        private void OnClickSelectBuff(Button btn)
        {
            Singleton<CTrialManager>.instance.RequestBlessingSelected(m_id);
        }
    }

    UnityEngine.UI.Button b_likai;
    GridLayoutGroup b_suit_Grid;
    suit_item b_t_suit_item;
    PoolManager.PoolGroup m_shop_pool_group;
    PoolManager.PrefabPool m_shop_pool;

    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
        IsHaveBg = true;
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_likai, OnClickLiKai);
    }

    public override void OnRefreshPanel(object obj)
    {
        // The pool is created on every refresh, before spawning.
        PoolCreate();
        // The payload is a list of buff IDs, and each ID becomes one spawned item.
        var shop_list = obj as List<int>;
        m_shop_pool_group.DespawnAll();
        for (int i = 0; i < shop_list.Count; i++)
        {
            var item = m_shop_pool_group.Spawn(b_t_suit_item.transform, b_suit_Grid.transform).GetComponent<suit_item>();
            item.Init(shop_list[i]);
        }

    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // The pool group is destroyed after the base teardown.
        PoolDelete();
    }

    private void OnClickLiKai()
    {
        GlobalFunction.ClosePanel(PanelName);
    }

    void PoolCreate()
    {
        m_shop_pool_group = PoolManager.PoolManager.groups.Create("suit_item");
        m_shop_pool = new PoolManager.PrefabPool();
        m_shop_pool.logMessages = false;
        m_shop_pool.prefab = b_t_suit_item.transform;

        m_shop_pool_group.CreatePool(m_shop_pool);
    }

    void PoolDelete()
    {
        if (m_shop_pool_group != null)
        {
            m_shop_pool_group.Destroy();
        }
    }
}
