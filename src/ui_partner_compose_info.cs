/*
 * Shows the skills and 3D model of one partner. OnRefreshPanel accepts either a boxed int config
 * id or a boxed long owned-partner id. It sets cfg, and for the long case also info. It then
 * clones the skill_item template into the grid once per skill. LoadLiHui picks a skin from info or
 * cfg and loads its prefab, and load_call_back parents the result under b_partner_3d. The close
 * and confirm buttons both just close the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets.Game.Proxy.Player;
using DG.Tweening;
using TMPro;

class ui_partner_compose_info : BaseUIPanel
{
    public class skill_item : MonoBehaviour
    {
        public Transform b_skill;
        public TextMeshProUGUI b_skill_lv;
        public TextMeshProUGUI b_skilllv;
        public Button b_item_t;
        public Image b_empty;
        public YYRawImage b_skill_icon;
        public Image b_yi_pei_kuang;
        public Image b_skillkuang;
        public Image b_zhuangbei;
        public Image b_yi_pei;
        public Image b_red;
        public Text b_skill_name;
        public Image b_can_change;
        public TextMeshProUGUI b_fire_num;
        public Image b_skill_lock;
        public TextMeshProUGUI b_skill_titleTxt;
        public TextMeshProUGUI b_skill_detail;

        /// <summary>
        /// Looks up the skill in BattleSkillConfig and fills the level, energy, name and
        /// description texts. For example, an Icon value of 1203 loads "skill/1203.png".
        /// </summary>
        public void Init(int skillId)
        {
            var cfg = Singleton<BattleSkillConfig>.instance.Get(skillId);
            b_skill_lv.text = cfg.Skill_level_shoe.ToString();
            b_fire_num.text = cfg.Energy.ToString();
            b_skill_titleTxt.text = cfg.Name;
            b_skill_detail.text = cfg.Desc;
            GlobalFunction.ChangeRawImage(b_skill_icon, string.Format("skill/{0}.png", cfg.Icon), false, false);
        }
    }

    private Button b_closeBtn;
    private Image b_confirmBtn;
    private Transform b_partner_3d;
    private YYRawImage b_partner;
    private GridLayoutGroup b_skill_grid;
    private YYRawImage b_partner_name;
    private skill_item b_t_skill_item;

    PartnerInfo info;
    TDStruct.Partner cfg;

    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_closeBtn, OnClickBackBtn);
        Utility.SetButtonEvent(b_confirmBtn.gameObject, OnClickBackBtn);
    }

    public override void RegNotifacationAndHandler()
    {
    }

    public override void OnRefreshPanel(System.Object obj)
    {
        skill_item skill;
        // An int means the partner is described by config alone, so skills come from cfg.Skills
        // and info is not set here.
        if (obj is int)
        {
            int cfgId = (int)obj;
            cfg = Singleton<PartnerConfig>.instance.Get(cfgId);
            for (int i = 0; i < cfg.Skills.Length; i++)
            {
                skill = Instantiate(b_t_skill_item, b_skill_grid.transform, false);
                skill.Init(cfg.Skills[i]);
            }
        }
        else
        {
            // Any boxed type other than int or long throws at this unboxing cast.
            long id = (long)obj;
            info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(id);
            cfg = info.cfg;
            // Owned partners use their own SkillList instead of the config's default Skills.
            for (int i = 0; i < info.SkillList.Count; i++)
            {
                skill = Instantiate(b_t_skill_item, b_skill_grid.transform, false);
                skill.Init(info.SkillList[i]);
            }
        }
        GlobalFunction.ChangeRawImage(b_partner_name, string.Format("rolename/{0}.png", cfg.Name_icon), false, false);

        LoadLiHui();
        // Puts the model's sorting group one above the panel canvas so it draws over the UI. For
        // example, a canvas order of 10 gives 11.
        b_partner_3d.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = GetComponent<Canvas>().sortingOrder + 1;
    }

    private void LoadLiHui()
    {
        int id;
        // info is null when no long id has been handled, and then only the config's base skin
        // applies. Otherwise an awakened partner uses Wake_skin_id.
        if (info == null)
            id = cfg.Skin_id;
        else if (info.isAwake)
            id = info.cfg.Wake_skin_id;
        else
            id = info.cfg.Skin_id;

        TDStruct.PartnerSkin skinCfg = Singleton<PartnerSkinConfig>.instance.Get(id);
        // The load completes through load_call_back, so the model appears after this method
        // returns.
        ResourceManager.Instance.LoadPrefabGO(skinCfg.Image3d, skinCfg.Image3d, load_call_back, null);
    }


    private void load_call_back(string p_name, GameObject p_obj)
    {
        // Clears any model already under the holder, so only the newest loaded model remains.
        Utility.RemoveAllChild(b_partner_3d);
        b_partner_3d.gameObject.SetActive(true);
        // Gives the loaded object the holder's layer so it renders with the rest of the 3D holder.
        ui_story.set_layer(p_obj, b_partner_3d.gameObject.layer);
        p_obj.transform.SetParent(b_partner_3d, false);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }


    private void OnClickBackBtn()
    {
        GlobalFunction.ClosePanel("ui_partner_compose_info");
    }
}
