/*
 * Holds one partner's state and builds its attribute totals by stacking config templates, suit
 * bonuses and equipment. A partner is built either from a network record or from a config id, and
 * both constructors end in SetCurSkin, which runs RefreshAttrib, so attributes are ready once
 * construction finishes. RefreshAttrib adds the base, star-growth, skin and wake templates and the
 * suit bonuses, calls MultiplyRate, and only then adds equipment. The Get*Attrib helpers run the
 * same steps on a fresh BaseAttribInfo to show one source on its own. The Partner property turns
 * the state back into a network record.
 */
using System;
using System.Collections.Generic;
using Assets.Game.Proxy.Bag;
using UnityEngine;

namespace Assets.Game.Proxy.Player
{
    public class PartnerInfo : BaseAttribInfo
    {
        // 同一玩家可以拥有同一类型的不同伙伴
        public long id;
        public bool isAwake = false;
        public int _curSkin;
        public bool isLock = false;

        public int star;

        private int _totalExp = 0;
        public TDStruct.Partner cfg = null;

        private string _iconId;
        private string _model;

        private List<int> _skillList;
        private int _suitSkill;

        #region
        /// <summary>
        /// Fields are copied before SetCurSkin so the refresh it triggers sees the real star, wake
        /// flag, skills and id.
        /// </summary>
        public PartnerInfo(NetProtocal.p_partner info)
        {
            id = info.id;
            cfg = Singleton<PartnerConfig>.instance.Get(info.partner_id);
            _level = info.lv;
            star = info.star;
            _curSkin = info.skin;
            isAwake = (info.wake == 1);
            isLock = (info.@lock == 1);
            // Setting TotalExp recomputes _level from the experience table, replacing the lv value
            // assigned just above.
            TotalExp = info.exp;

            _skillList = info.skills;
            curHp = (int)info.curHp;
            SetCurSkin(_curSkin);
        }

        /// <summary>
        /// Builds a partner from config alone, with a new local id and the config's default skin;
        /// star, level, experience and skills keep their defaults.
        /// </summary>
        public PartnerInfo(int cfgId)
        {
            id = Utility.GetNewId();
            cfg = Singleton<PartnerConfig>.instance.Get(cfgId);
            SetCurSkin(cfg.Skin_id);
        }
        #endregion

        #region PROPERTY
        public string IconId { get { return _iconId; } }
        
        public List<int> SkillList
        {
            get
            {
                return _skillList;
            }

            set
            {
                _skillList = value;
            }
        }

        /// <summary>
        /// 套装技能Id
        /// </summary>
        public int SuitSkill
        {
            get
            {
                return _suitSkill;
            }

            set
            {
                _suitSkill = value;
            }
        }

        /// <summary>
        /// Looked up again on every read from the current skin id; RefreshAttrib reads it twice.
        /// </summary>
        public TDStruct.PartnerSkin SkinCfg
        {
            get
            {
                var _skinCfg = Singleton<PartnerSkinConfig>.instance.Get(_curSkin);
                return _skinCfg;
            }
        }

        /// <summary>
        /// Builds a new network record on each read; the skill list is the same list instance, not
        /// a copy.
        /// </summary>
        public NetProtocal.p_partner Partner
        {
            get
            {
                return new NetProtocal.p_partner
                {
                    id = this.id,
                    partner_id = this.cfg.Partner_id,
                    skills = this.SkillList,
                    lv = this._level,
                    star = this.star,
                    skin = this._curSkin,
                    wake = this.isAwake ? 1 : 0,
                    @lock = this.isLock ? 1 : 0,
                    exp = this._totalExp,
                };
            }
        }

        public int TotalExp
        {
            get
            {
                return _totalExp;
            }

            set
            {
                _totalExp = value;
                // Level always follows total experience through the config lookup, so level
                // changes only through this setter or by writing _level directly.
                _level = Singleton<PartnerLvConfig>.instance.GetLevelByExp(_totalExp);
            }
        }
        #endregion

        /// <summary>
        /// 刷新自己的属性
        /// </summary>
        public void RefreshAttrib()
        {
            // Clears the accumulated values first so repeated refreshes do not stack bonuses
            // twice.
            ResetData();

            // 基础属性
            var attrib = Singleton<BaseAttrTemplateConfig>.instance.Get(cfg.Base_attr_template_id);
            // 成长属性
            var starCfg = Singleton<PartnerStarGrowConfig>.instance.Get(cfg.Partner_id, star);
            TDStruct.GrowAttrTemplate growAttrib = null;
            // A star level with no growth row adds no growth attributes.
            if(starCfg != null)
            {
               growAttrib = Singleton<GrowAttrTemplateConfig>.instance.Get(starCfg.Grow_attr_template_id);
            }
            // 皮肤属性
            TDStruct.BaseAttrTemplate skinBaseAttrInfo = null;
            if (SkinCfg != null)
            {
                skinBaseAttrInfo = Singleton<BaseAttrTemplateConfig>.instance.Get(SkinCfg.Skin_attr_template_id);
            }
            AddBaseAttribTemplate(attrib);
            if(growAttrib != null)
            {
                AddGrowAttribTemplate(growAttrib);
            }
            AddBaseAttribTemplate(skinBaseAttrInfo);
            if (isAwake)
            {
                TDStruct.BaseAttrTemplate profounAttrInfo = Singleton<BaseAttrTemplateConfig>.instance.Get(cfg.Wake_attr_template_id);
                AddBaseAttribTemplate(profounAttrInfo);
            }

            List<EquipmentInfo> equips = Proxy<BagProxy>.Instance.GetPartnerEquipList(id);
            if(null != equips)
            {
                // The suit skill is reset only when an equipment list exists; with none, the
                // previous value stays.
                List<SuitInfo> suits = Proxy<BagProxy>.Instance.GetSuitList(id);
                _suitSkill = 0;
                for (int i = 0; i < suits.Count; i++)
                {
                    TDStruct.TrumpSuit suit = Singleton<EquipSuitConfig>.instance.Get(suits[i].id);
                    // Every suit adds its Attr2 bonus whatever its count, but only suits with 4 or
                    // more pieces set the suit skill, and a later qualifying suit replaces an
                    // earlier one; counts 2 and 4 add both Attr2 values and keep the second suit's
                    // Attr4.
                    if (suits[i].count >= 4)
                        _suitSkill = suit.Attr4;
                    AddCfgAttribInfo(suit.Attr2);
                }
            }
            // Runs after the templates and suit bonuses but before equipment, so equipment values
            // are added after this step.
            MultiplyRate();
            if (null != equips)
            {
                for (int i = 0; i < equips.Count; i++)
                {
                    EquipmentInfo equip = equips[i];
                    Add(equip);
                }
            }
        }

        /// <summary>
        /// 重置生命值，一般用于界面显示
        /// </summary>
        public void ResetHp()
        {
            curHp = (int)_hp;
        }

        /// <summary>
        /// Repeats the suit and equipment part of RefreshAttrib in a separate object for display,
        /// leaving this partner's totals and suit skill untouched.
        /// </summary>
        public BaseAttribInfo GetEquipTotalAttrib()
        {
            BaseAttribInfo totalInfo = new BaseAttribInfo();
            List<EquipmentInfo> equips = Proxy<BagProxy>.Instance.GetPartnerEquipList(id);
            if (null != equips)
            {
                List<SuitInfo> suits = Proxy<BagProxy>.Instance.GetSuitList(id);
                for (int i = 0; i < suits.Count; i++)
                {
                    TDStruct.TrumpSuit suit = Singleton<EquipSuitConfig>.instance.Get(suits[i].id);
                    totalInfo.AddCfgAttribInfo(suit.Attr2);
                }
            }
            totalInfo.MultiplyRate();
            if (null != equips)
            {
                for (int i = 0; i < equips.Count; i++)
                {
                    EquipmentInfo equip = equips[i];
                    totalInfo.Add(equip);
                }
            }
            return totalInfo;
        }

        /// <summary>
        /// Does not check isAwake, so it returns the wake bonus whether or not the partner is
        /// awakened.
        /// </summary>
        public BaseAttribInfo GetWakeAttrib()
        {
            BaseAttribInfo totalInfo = new BaseAttribInfo();
            TDStruct.BaseAttrTemplate profounAttrInfo = Singleton<BaseAttrTemplateConfig>.instance.Get(cfg.Wake_attr_template_id);
            totalInfo.AddBaseAttribTemplate(profounAttrInfo);
            totalInfo.MultiplyRate();
            return totalInfo;
        }

        /// <summary>
        /// Static, so any skin's bonus can be shown without a partner instance.
        /// </summary>
        public static BaseAttribInfo GetSkinAttrib(int p_skin_id)
        {
            BaseAttribInfo totalInfo = new BaseAttribInfo();
            TDStruct.PartnerSkin skinCfg = Singleton<PartnerSkinConfig>.instance.Get(p_skin_id);
            TDStruct.BaseAttrTemplate baseTemp = Singleton<BaseAttrTemplateConfig>.instance.Get(skinCfg.Skin_attr_template_id);
            totalInfo.AddBaseAttribTemplate(baseTemp);
            totalInfo.MultiplyRate();
            return totalInfo;
        }

        /// <summary>
        /// Changing the skin always recomputes all attributes, not only the skin part.
        /// </summary>
        public void SetCurSkin(int skinId)
        {
            _curSkin = skinId;
            RefreshAttrib();
        }

        public void AddSkill(int skillId)
        {
            // Keeps the list free of duplicates; adding an id already present does nothing.
            if (_skillList.IndexOf(skillId) == -1)
            {
                _skillList.Add(skillId);
            }
        }
        /// <summary>
        /// 获取当前可以额外提供的总经验
        /// </summary>
        /// <returns></returns>
        public float GetProvideExp()
        {
            float exp = cfg.Swallow_exp;
            // At Level 1 the loop does not run and only the current-level part is added.
            for(int i = 1; i < Level; i ++)
            {
                var nextLevelExp = Singleton<PartnerLvConfig>.instance.GetLevelInfo(i + 1);
                var curLevelExp = Singleton<PartnerLvConfig>.instance.GetLevelInfo(i);
                exp += ((nextLevelExp.Need_exp - curLevelExp.Need_exp) * nextLevelExp.Swallow_rate / 100f);
            }
            var info = Singleton<PartnerLvConfig>.instance.GetLevelInfo(Level);
            exp += ((_totalExp - info.Need_exp) * info.Swallow_rate / 100f);
            return exp;
        }
    }
}
