/*
 * Wraps a server goods record as an equipment item and derives its attributes, level and
 * experience figures from configuration tables. The constructor resolves the main attributes,
 * scales them by the growth template at the current level, and loads the secondary attributes
 * unscaled; each attribute property then adds the two together. Level is recomputed from the star
 * rating and stored experience on every read, so the experience helpers and previews all start
 * from that value. The list methods build attributes for display, either previewing growth at
 * another level or merging main and secondary entries by type.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocal;
using TDStruct;
using Assets.Game.Proxy.Player;

namespace Assets.Game.Proxy.Bag
{
    /// <summary>
    /// 装备信息
    /// </summary>
    public class EquipmentInfo : ItemInfo, IAttribInfo
    {
        /// <summary>
        /// Raw main attribute entries from the goods record, without growth; the preview and
        /// merged-list methods scale or copy these rather than reading mainAttrib.
        /// </summary>
        public List<c_attr> baseMainAttrib;
        /// <summary>
        /// 主属性
        /// </summary>
        public BaseAttribInfo mainAttrib = new BaseAttribInfo();

        /// <summary>
        /// 副属性
        /// </summary>
        public BaseAttribInfo subAttrib = new BaseAttribInfo();

        /// <summary>
        /// Each of these totals adds the main and secondary value of one attribute, so a main att
        /// of 120 and a secondary att of 15 read as 135.
        /// </summary>
        public double att { get { return mainAttrib.att + subAttrib.att; } }

        public double def { get { return mainAttrib.def + subAttrib.def; } }

        public double hp { get { return mainAttrib.hp + subAttrib.hp; } }

        public double speed { get { return mainAttrib.speed + subAttrib.speed; } }

        public double crit { get { return mainAttrib.crit + subAttrib.crit; } }

        public double anti_crit { get { return mainAttrib.anti_crit + subAttrib.anti_crit; } }

        public double crit_hurt { get { return mainAttrib.crit_hurt + subAttrib.crit_hurt; } }

        public double hit { get { return mainAttrib.hit + subAttrib.hit; } }

        public double dodge { get { return mainAttrib.dodge + subAttrib.dodge; } }

        public double att_rate { get { return mainAttrib.att_rate + subAttrib.att_rate; } }

        public double def_rate { get { return mainAttrib.def_rate + subAttrib.def_rate; } }

        public double hp_rate { get { return mainAttrib.hp_rate + subAttrib.hp_rate; } }

        public double add_hurt_fixed { get { return mainAttrib.add_hurt_fixed + subAttrib.add_hurt_fixed; } }
        public double add_hurt_rate { get { return mainAttrib.add_hurt_rate + subAttrib.add_hurt_rate; } }
        public double reduce_hurt_fixed { get { return mainAttrib.reduce_hurt_fixed + subAttrib.reduce_hurt_fixed; } }
        public double reduce_hurt_rate { get { return mainAttrib.reduce_hurt_rate + subAttrib.reduce_hurt_rate; } }
        public double add_heal_rate { get { return mainAttrib.add_heal_rate + subAttrib.add_heal_rate; } }
        public double reduce_heal_rate { get { return mainAttrib.reduce_heal_rate + subAttrib.reduce_heal_rate; } }
        public double add_beheal_rate { get { return mainAttrib.add_beheal_rate + subAttrib.add_beheal_rate; } }
        public double dec_beheal_rate { get { return mainAttrib.dec_beheal_rate + subAttrib.dec_beheal_rate; } }
        public double add_heal_fixed { get { return mainAttrib.add_heal_fixed + subAttrib.add_heal_fixed; } }

        /// <summary>
        /// 当前等级
        /// </summary>
        public int Level
        {
            get
            {
                // Computed from star and experience on every access, not cached.
                return Singleton<EquipLvConfig>.instance.GetLevelByExp(this.cfg.Star, this._exp);
            }
        }

        /// <summary>
        /// 是否满级
        /// </summary>
        public bool isTopLevel
        {
            get
            {
                return Singleton<EquipLvConfig>.instance.GetTopLevel(1) == Level;
            }
        }

        /// <summary>
        /// Level derives from this value, and the constructor sets it before anything reads Level.
        /// </summary>
        protected int _exp;

        /// <summary>
        /// 当前经验
        /// </summary>
        public int Exp
        {
            get
            {
                return _exp;
            }
        }

        long _partnerId;
        /// <summary>
        /// 装备的卡牌id
        /// </summary>
        public long PartnerId
        {
            get
            {
                return _partnerId;
            }
        }

        private p_goods_info _goodsInfo;

        public p_goods_info GoodsInfo
        {
            get
            {
                return this._goodsInfo;
            }
        }


        /// <summary>
        /// Order matters here: cfg comes from the base constructor, and _exp must be set before
        /// Level is read for main attribute growth, or the growth would be computed with _exp still
        /// at 0.
        /// </summary>
        public EquipmentInfo(p_goods_info socketInfo)
            : base(socketInfo)
        {
            _goodsInfo = socketInfo;
            _partnerId = socketInfo.partner_unique_id;
            _exp = socketInfo.exp;
            // For a negative id on a subtype-1 item, the main attributes come from the template
            // named in the config and are written back into the received record, so GoodsInfo
            // carries them too.
            if (socketInfo.id < 0 && cfg.Subtype == 1)
            {
                socketInfo.main_attrs = Singleton<TrumpAttrTemplateConfig>.instance.GetAttr(cfg.Main_attr_template_id);
            }
            // Refers to the same list as the record's main_attrs rather than a copy of it.
            baseMainAttrib = socketInfo.main_attrs;
            var growAttrTemplate = Singleton<GrowAttrTemplateConfig>.instance.Get(this.cfg.Grow_attr_template_id);
            // In this class mainAttrib is filled only here, at the Level current during
            // construction.
            mainAttrib.SetAttribInfo(socketInfo.main_attrs, growAttrTemplate, this.Level);
            // Secondary attributes get no growth template and a fixed level of 1.
            subAttrib.SetAttribInfo(socketInfo.vice_attrs, null, 1);
        }
        /// <summary>
        /// 获取升到下一级所有需要消耗的灵石
        /// </summary>
        /// <returns></returns>
        public int GetNeedLingShi()
        {
            // The Lingshi cost is read from the config row for the current level at this star
            // rating.
            TrumpLv lvInfo = Singleton<EquipLvConfig>.instance.GetLevelInfo(cfg.Star, Level);
            return lvInfo.Lingshi;
        }
        /// <summary>
        /// 获取本装备所有可提供的经验
        /// </summary>
        /// <returns></returns>
        public float GetProvideExp()
        {
            TrumpLv lvInfo;
            // Starts from the item's base swallow value, then adds a percentage of each finished
            // level's Need_exp and of the progress into the current level. Example: Swallow_exp
            // 100 and Level 3; levels 1 and 2 with Need_exp 50 and 120 at rate 80 add 40 and 96;
            // _exp 200 against level 3's Need_exp 170 at rate 50 adds 15, for a total of 251.
            float exp = cfg.Swallow_exp;
            for (int i = 1; i < Level; i++)
            {
                lvInfo = Singleton<EquipLvConfig>.instance.GetLevelInfo(cfg.Star, i);
                exp += lvInfo.Need_exp * lvInfo.Swallow_rate / 100f;
            }
            lvInfo = Singleton<EquipLvConfig>.instance.GetLevelInfo(cfg.Star, Level);
            exp += (this._exp - lvInfo.Need_exp) * lvInfo.Swallow_rate / 100f;
            return exp;
        }
        /// <summary>
        /// 获取当前级别属于当前级别的经验
        /// </summary>
        /// <returns></returns>
        public int GetCurLevelExp()
        {
            // Subtracts the value returned for the previous level from the total experience; with
            // _exp 250 and a value of 200, the result is 50.
            int nextLevelExp = Singleton<EquipLvConfig>.instance.GetNextLevelExp(cfg.Star, Level - 1);
            return this._exp - nextLevelExp;
        }
        /// <summary>
        /// 获取当前等级升级到下一级所属经验上限
        /// </summary>
        /// <returns></returns>
        public int GetCurLevelTopExp()
        {
            // Returns the config value for the current level as it is, without subtracting earlier
            // experience.
            int nextLevelExp = Singleton<EquipLvConfig>.instance.GetNextLevelExp(cfg.Star, Level);
            return nextLevelExp;
        }
        /// <summary>
        /// 获取当前装备等级上限
        /// </summary>
        /// <returns></returns>
        public int GetTopLevel()
        {
            return Singleton<EquipLvConfig>.instance.GetTopLevel(cfg.Star);
        }

        public SuitInfo GetSuitInfo()
        {
            // Suit entries are looked up by the partner this item is equipped on; Find returns
            // null when no entry matches the config suit id.
            List<SuitInfo> suitInfos = Proxy<BagProxy>.Instance.GetSuitList(this._partnerId);
            SuitInfo suitInfo = suitInfos.Find(p => p.id == this.cfg.Suit_id);
            return suitInfo;
        }

        /// <summary>
        /// 根据等级预览更高级别时的主属性屬性值
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public List<c_attr> GetMainc_attrList(int level = 0)
        {
            List<c_attr> main = new List<c_attr>();
            var growAttrTemplate = Singleton<GrowAttrTemplateConfig>.instance.Get(this.cfg.Grow_attr_template_id);
            // Without a growth template, a message is logged and an empty list is returned.
            if (growAttrTemplate == null)
            {
                Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(1078));
                return main;
            }
            float per;
            for (int i = 0; i < baseMainAttrib.Count; i++)
            {
                c_attr attr = baseMainAttrib[i];
                per = growAttrTemplate.GetValueByType(attr.attr_type);
                // The current value is base plus growth-per-level times Level, truncated to int;
                // new_value uses the requested level, or is 0 when no level is given. Example:
                // base 100, growth 5, Level 3 and level 5 give 115 and 125.
                main.Add(new c_attr()
                {
                    attr_type = attr.attr_type,
                    attr_value = (int)(attr.attr_value + per * Level),
                    new_value  = level > 0 ? (int)(attr.attr_value + per * level) : 0
                });
            }
            return main;
        }
        /// <summary>
        /// 根据等级预览是否会随机副属性
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public bool HasRandomSubAttrib(int level = 0)
        {
            // There is no preview for level 0 or for the current level; otherwise the Vice_rate in
            // the requested level's config row decides.
            if (level == 0 || level == Level)
            {
                return false;
            }
            TrumpLv lvInfo = Singleton<EquipLvConfig>.instance.GetLevelInfo(cfg.Star, level);
            return lvInfo.Vice_rate > 0;
        }
        /// <summary>
        /// 获取副属性值
        /// </summary>
        /// <returns></returns>
        public List<c_attr> GetSubc_attrList()
        {
            return subAttrib.GetAttribList(false);
        }
        /// <summary>
        /// 获取所有属性
        /// </summary>
        /// <returns></returns>
        public List<c_attr> GetAllAttrList()
        {
            List<c_attr> result = new List<c_attr>();
            // The main entries are copies of the raw values without growth, so adding secondary
            // values to a matching type leaves baseMainAttrib as it is.
            result.AddRange(baseMainAttrib.ConvertAll(attr => new c_attr() { attr_type = attr.attr_type, attr_value = attr.attr_value }));
            var t_added = GetSubc_attrList();
            for (int i = 0; i < t_added.Count; i++)
            {
                // Example: a main att of 100 with a secondary att of 20 and crit of 5 gives att
                // 120, with crit 5 appended at the end.
                int index = result.FindIndex(info => info.attr_type == t_added[i].attr_type);
                if (index == -1)
                {
                    result.Add(t_added[i]);
                }
                else
                {
                    result[index].attr_value += t_added[i].attr_value;
                }
            }
            return result;
        }
    }
}
