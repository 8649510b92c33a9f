/*
 * Shows a skill tooltip with icon, energy cost, name, level label and description, plus a
 * per-level upgrade list when the skill belongs to an upgrade chain. OnRefreshPanel accepts a
 * SkillInfoData or a boxed int skill id, and the ui_skill_info notification supplies skill and
 * partner ids through CSkillInfo. SetPanelData reads BattleSkillConfig and picks the compact
 * layout when the initial skill has no next skill; otherwise it uses the tall layout. In the tall
 * layout it fills pooled rows built by walking the Next_skill chain from the initial skill. The
 * pool group is created on first use and destroyed with the panel.
 */
using System;
using System.Collections.Generic;
using Assets.Game.Proxy.Player;
using PoolManager;
using TDStruct;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

internal class ui_skill_info : BaseUIPanel
{
    public const string UIName = "ui_skill_info";
    public class SkillInfoData
    {
        public int _skill_id;
        /// <summary>
        /// This z value is applied to the first two children, and only when the panel has exactly
        /// three children.
        /// </summary>
        public float _z_pos = -1000f;
    }

    public class CSkillInfo
    {
        public long _partner_id;
        public int _skill_id;
    }

    //随机显示框
    public class desc_item : MonoBehaviour
    {
        public TextMeshProUGUI b_decv_lv;   // 技能等级
        public TextMeshProUGUI b_desc_text; // 内容
    }

    //控件
    Transform b_item;
    Image b_bg1;
    Image b_bg2;
    Image b_bg4;
    YYRawImage b_icon;
    TextMeshProUGUI b_fire_num;
    TextMeshProUGUI b_name;
    TextMeshProUGUI b_lv;
    TextMeshProUGUI b_desc;
    GridLayoutGroup b_desc_Grid;
    desc_item b_t_desc_item;

    long m_partner_id;
    int m_skill_id;
    int m_base_skill_id;
    int m_skill_level;
    SkillInfoData m_data;

    /// <summary>
    /// color1 marks levels already reached and color2 marks levels not yet reached.
    /// </summary>
    private string color1 = "<color=#274F90>{0}</color>";
    private string color2 = "<color=#cccccc>{0}</color>";

    //随机显示框
    PoolGroup m_skill_tips_pool_group;
    PrefabPool m_skill_tips_pool;

    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.ui_skill_info, OnPartner);
    }

    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
        IsHaveBg = true;
    }

    public override void OnRefreshPanel(object obj)
    {
        if (obj is SkillInfoData)
        {
            m_data = obj as SkillInfoData;
            m_skill_id = m_data._skill_id;
        }
        else
        {
            // Any argument that is not a SkillInfoData is cast to int, and m_data keeps whatever
            // earlier SkillInfoData it held.
            m_skill_id = (int)obj;
        }
        // A skill id of 0 means there is nothing to show.
        if (m_skill_id == 0)
        {
            return;
        }
        SetPanelData();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if (m_skill_tips_pool_group != null)
        {
            m_skill_tips_pool_group.Destroy();
        }
    }

    void OnPartner(INotification notification)
    {
        CSkillInfo info = notification.Body as CSkillInfo;
        if (info == null)
        {
            return;
        }
        m_skill_id = info._skill_id;
        m_partner_id = info._partner_id;
        SetPanelData();
    }

    void SetPanelData()
    {
        if (m_skill_id == 0)
        {
            return;
        }

        if (m_data != null && this.transform.childCount == 3)
        {
			RectTransform model = this.transform.GetChild(0).transform as RectTransform;
			if(model != null)
			{
				Vector3 pos = model.localPosition;
				pos.z = m_data._z_pos;
				model.localPosition = pos;
			}

			RectTransform skill = this.transform.GetChild(1).transform as RectTransform;
			if(skill != null)
			{
				Vector3 pos = skill.localPosition;
				pos.z = m_data._z_pos;
				skill.localPosition = pos;
			}
        }

        BattleSkill tdc_skill = Singleton<BattleSkillConfig>.instance.Get(m_skill_id);
        if (tdc_skill == null)
        {
            return;
        }

        GlobalFunction.ChangeRawImage(b_icon, string.Format("skill/{0}.png", tdc_skill.Icon));
        b_fire_num.text = tdc_skill.Energy.ToString();
        b_fire_num.transform.parent.gameObject.SetActive(tdc_skill.Energy > 0);
        b_name.text = tdc_skill.Name;
        b_lv.text = tdc_skill.Skill_level_shoe.ToString();
        b_desc.text = tdc_skill.Desc;
		m_base_skill_id = tdc_skill.Initial_skill_id;
        if (m_skill_id == m_base_skill_id)
        {
            m_skill_level = 1;
        }
        else
        {
            // The level is the offset from the initial skill id: initial 1000 and current 1003
            // give level 3. The initial skill itself counts as level 1, and so does 1001.
            m_skill_level = m_skill_id - m_base_skill_id;
        }
		// This looks up the initial skill. Its Next_skill decides whether a chain exists, and the
		// level label is hidden when there is none.
		BattleSkill next_tdc_skill = Singleton<BattleSkillConfig>.instance.Get(m_base_skill_id);
        b_lv.gameObject.SetActive(next_tdc_skill.Next_skill != 0);
        if (next_tdc_skill.Next_skill == 0)
        {
            SetType2();
            return;
        }
        SetType1();
        // The pool is built on the first chained skill and reused by later calls.
        if (m_skill_tips_pool_group == null)
        {
            m_skill_tips_pool_group = PoolManager.PoolManager.groups.Create("skill_info_item");
            m_skill_tips_pool = new PrefabPool();
            m_skill_tips_pool.logMessages = false;
            m_skill_tips_pool.prefab = b_t_desc_item.transform;
            m_skill_tips_pool_group.CreatePool(m_skill_tips_pool);
        }
        m_skill_tips_pool_group.DespawnAll();
        // Entries come in pairs, level label then description, so the loop steps i an extra time
        // to take both entries for one row.
        List<string> list = GetSkillDesc(tdc_skill.Initial_skill_id);
        for (int i = 0; i < list.Count; i++)
        {
            //随机框
            desc_item item = m_skill_tips_pool_group.Spawn(b_t_desc_item.transform, b_desc_Grid.transform).GetComponent<desc_item>();
            item.transform.SetParent(b_desc_Grid.transform, false);
            item.b_decv_lv.text = list[i];
            i++;
            item.b_desc_text.text = list[i];
        }
    }

    List<string> GetSkillDesc(int skill_id)
    {
        List<string> list = new List<string>();
        GetNextDesc(skill_id, list);
        return list;
    }

    /// <summary>
    /// Walks Next_skill recursively until a lookup returns null. Skills with an empty or "null"
    /// Lvup_desc add nothing, but the walk goes on past them.
    /// </summary>
    void GetNextDesc(int skill_id, List<string> p_skill_list)
    {
        BattleSkill tdc_skill = Singleton<BattleSkillConfig>.instance.Get(skill_id);
        if (tdc_skill != null)
        {
            if (String.IsNullOrEmpty(tdc_skill.Lvup_desc) || tdc_skill.Lvup_desc == "null")
            {
                GetNextDesc(tdc_skill.Next_skill, p_skill_list);
                return;
            }
            // A level counts as reached if it is the initial skill or its id is at most the
            // current one. With initial 1000 and current 1002, ids 1000 to 1002 use color1 and
            // 1003 uses color2.
            bool is_learn = false;
            if (skill_id == m_base_skill_id)
            {
                is_learn = true;
            }
            else if (skill_id <= m_skill_id)
            {
                is_learn = true;
            }
            if (!is_learn)
            {
                p_skill_list.Add(string.Format(color2, Singleton<CommonMsgConfig>.instance.GetString(174) + tdc_skill.Skill_level_shoe));
                p_skill_list.Add(string.Format(color2, tdc_skill.Lvup_desc));
            }
            else
            {
                p_skill_list.Add(string.Format(color1, Singleton<CommonMsgConfig>.instance.GetString(175) + tdc_skill.Skill_level_shoe));
                p_skill_list.Add(string.Format(color1, tdc_skill.Lvup_desc));
            }
            GetNextDesc(tdc_skill.Next_skill, p_skill_list);

        }
    }

    bool GetSkillIsLearn(int p_skill_id)
    {
        ActorInfo actor_info = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo;
        ActorSkillInfo actor_skill = actor_info.GetEquipSkillInfo(p_skill_id);
        BattleSkill p_tdc = Singleton<BattleSkillConfig>.instance.Get(p_skill_id);
        List<ActorSkillInfo> skill_list = actor_info.GetTotalSkillList();
        for (int i = 0; i < skill_list.Count; i++)
        {
            if (p_tdc.Initial_skill_id == skill_list[i].id)
            {
                if (skill_list[i].level > 0)
                {
                    if (skill_list[i].id + skill_list[i].level > p_skill_id)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    bool GetPartnerSkillLevel(int p_skill_id)
    {
        PartnerInfo _info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(m_partner_id);
        for (int i = 0; i < _info.SkillList.Count; i++)
        {
            BattleSkill tdc_skill = Singleton<BattleSkillConfig>.instance.Get(_info.SkillList[i]);
            if (p_skill_id >= tdc_skill.Initial_skill_id && p_skill_id <= _info.SkillList[i])
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Tall layout: 500-high background with b_bg4 shown. On a 1920-wide screen, a click at x =
    /// 1200 is past 960, so the item moves left to -250; a click left of centre puts it at 100.
    /// </summary>
    void SetType1()
    {
        Vector2 skill_pos = Singleton<ViewControl>.instance.GetClickScreenPos();
        RectTransform item_re = b_item.GetComponent<RectTransform>();
        b_bg4.gameObject.SetActive(true);
        RectTransform bg1re = b_bg1.GetComponent<RectTransform>();
        bg1re.sizeDelta = new Vector2(bg1re.sizeDelta.x, 500);
        RectTransform item_re1 = b_item.GetComponent<RectTransform>();
        item_re1.anchoredPosition = new Vector2(skill_pos.x > Screen.width / 2f ? -250 : 100, -15.2f);
    }

    /// <summary>
    /// Compact layout: 255.8-high background with b_bg4 hidden, using the same left or right choice
    /// as SetType1 but at y = -200.
    /// </summary>
    void SetType2()
    {
        Vector2 skill_pos = Singleton<ViewControl>.instance.GetClickScreenPos();
        RectTransform item_re = b_item.GetComponent<RectTransform>();
        b_bg4.gameObject.SetActive(false);
        RectTransform bg1re = b_bg1.GetComponent<RectTransform>();
        bg1re.sizeDelta = new Vector2(bg1re.sizeDelta.x, 255.8f);
        RectTransform item_re1 = b_item.GetComponent<RectTransform>();
        item_re1.anchoredPosition = new Vector2(skill_pos.x > Screen.width / 2f ? -250 : 100, -200f);
    }
}
