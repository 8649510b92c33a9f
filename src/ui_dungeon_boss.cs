/*
 * Shows a boss's skill list in a pooled grid. OnRefreshPanel takes either a DungeonBossData, which
 * also sets the sorting order and z depth of b_reset_layer, or a plain int boss id. A zero id
 * stops before the pool is created. Otherwise SetPanelData looks up the monster, splits its
 * Show_skills list and spawns one skill_item for each skill found in BattleSkillConfig. The pool
 * group is destroyed in OnDestroy.
 */
using System;
using TDStruct;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

class ui_dungeon_boss : BaseUIPanel
{
    public class skill_item : MonoBehaviour
    {
        public YYRawImage b_skill_icon;
        public Image b_skillkuang;
        public TextMeshProUGUI b_fire_num;
        public TextMeshProUGUI b_name;
        public TextMeshProUGUI b_desc;
    }

    /// <summary>
    /// Carries the boss id together with the sorting order and z value applied to b_reset_layer.
    /// </summary>
    public class DungeonBossData
    {
        public int boss_id;
        public int sorting_layer;
        public float z_pox;
    }

    private Transform b_reset_layer;
    private TextMeshProUGUI b_mail_title;
    private Image b_title_left;
    private Image b_title_right;
    private GridLayoutGroup b_skill_grid;
    private Button b_close;
    private skill_item b_t_skill_item;

    private DungeonBossData m_boss_data;
    private int m_boss_id;

    PoolManager.PoolGroup m_dg_boss_skill_group = null;
    PoolManager.PrefabPool m_dg_boss_skill_pool = null;

    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
        IsHaveBg = true;
    }

    public override void RegNotifacationAndHandler()
    {
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_close, OnClickClose);
    }

    public override void OnRefreshPanel(object obj)
    {
        if (obj is DungeonBossData)
        {
            m_boss_data = obj as DungeonBossData;
            m_boss_id = m_boss_data.boss_id;
            var sort_group = b_reset_layer.GetComponent<UnityEngine.Rendering.SortingGroup>();
            // The sorting order changes only if b_reset_layer has a SortingGroup, but the z value
            // is applied either way.
            if (sort_group != null)
            {
                sort_group.enabled = true;
                sort_group.sortingOrder = m_boss_data.sorting_layer;
            }
            var pos = b_reset_layer.localPosition;
            pos.z = m_boss_data.z_pox;
            b_reset_layer.localPosition = pos;
        }
        else
        {
            // Any other argument must be a boxed int, or the cast fails.
            m_boss_id = (int)obj;
        }

        // A zero id returns before PoolCreate, so the group stays null and PoolDelete skips it.
        if (m_boss_id == 0)
        {
            return;
        }

        PoolCreate();
        SetPanelData();

    }

    public override void OnRestoreUI()
    {
        Proxy<LoginProxy>.Instance.NeedNetwork = true;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        PoolDelete();
    }

    void PoolCreate()
    {
        this.m_dg_boss_skill_group = PoolManager.PoolManager.groups.Create("dg_boss_skill");
        this.m_dg_boss_skill_pool = new PoolManager.PrefabPool();
        this.m_dg_boss_skill_pool.logMessages = false;
        this.m_dg_boss_skill_pool.prefab = this.b_t_skill_item.transform;
        this.m_dg_boss_skill_group.CreatePool(this.m_dg_boss_skill_pool);
    }

    void PoolDelete()
    {
        if (this.m_dg_boss_skill_group != null)
        {
            this.m_dg_boss_skill_group.Destroy();
        }
    }

    void OnClickClose()
    {
        GlobalFunction.ClosePanel(PanelName);
    }

    private void SetPanelData()
    {
        Monster monster_data = MonsterConfig.instance.Get(m_boss_id);
        // An unknown monster returns before DespawnAll, so items from an earlier refresh stay.
        if (monster_data == null)
        {
            return;
        }
        // Despawning first keeps repeated refreshes from piling up items.
        m_dg_boss_skill_group.DespawnAll();
        //show_skills 有多个技能
        string[] skills = monster_data.Show_skills.Split(',');
        for (int i = 0; i < skills.Length; i++)
        {
            int skill_id = 0;
            // A failed parse leaves the id at 0; for example, "101,x,102" gives 101, 0 and 102,
            // and each id without a config entry is skipped.
            int.TryParse(skills[i], out skill_id);
            BattleSkill skillData = BattleSkillConfig.instance.Get(skill_id);
            if (skillData == null)
            {
                continue;
            }
            var skill_item = m_dg_boss_skill_group.Spawn(b_t_skill_item.transform, b_skill_grid.transform).GetComponent<skill_item>();
            skill_item.transform.SetParent(b_skill_grid.transform, false);
            // Each item is moved to last sibling, so the grid follows the order of Show_skills.
            skill_item.transform.SetAsLastSibling();
            // The icon path is built as skill/<Icon>.png from the skill's config.
            GlobalFunction.ChangeRawImage(skill_item.b_skill_icon, string.Format("skill/{0}.png", skillData.Icon));
            skill_item.b_fire_num.text = skillData.Energy.ToString();
            skill_item.b_name.text = skillData.Name;
            skill_item.b_desc.text = skillData.Desc;
        }
    }
}
