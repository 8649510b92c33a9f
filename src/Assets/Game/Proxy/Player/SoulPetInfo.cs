/*
 * Holds one soul pet: its identity, config row, experience, skill lists and attributes. The
 * attributes are kept twice: as raw c_attr entries (_attr_list), and as one BaseAttribInfo per
 * entry (_attribList). A pet is built either fresh from a config id and level, or from a server
 * p_pet. Both paths set TotalExp before RefreshAttrib, because RefreshAttrib copies Level into
 * every attribute entry. Each overridden stat is summed over _attribList on every read. The pet
 * getter packs the state back into a p_pet.
 */
using System.Collections.Generic;
using NetProtocal;
using ProtoBuf;
using TDStruct;
using UnityEngine;

namespace Assets.Game.Proxy.Player
{
    public class SoulPetInfo : BaseAttribInfo
    {
        /// <summary>
        /// A fresh pet gets a locally generated id from Utility.GetNewId. A pet from the server
        /// keeps the server's id.
        /// </summary>
        public long id;
        public Pet cfg;
        /// <summary>
        /// Assign only through TotalExp, so that Level stays in step with the experience total.
        /// </summary>
        private int _totalExp;
        private List<int> _activSkills;
        private List<int> _passiveSkills;
        /// <summary>
        /// This list is rebuilt from _attr_list by RefreshAttrib. Each entry holds one attribute,
        /// plus the growth for the current Level.
        /// </summary>
        private List<BaseAttribInfo> _attribList = new List<BaseAttribInfo>();
        private List<c_attr> _attr_list = new List<c_attr>();

        /// <summary>
        /// cfg must be loaded before RefreshAttrib and RefreshSkills run, since both read template
        /// ids from it. The total exp is set to the exp of newLevel, so the TotalExp setter derives
        /// Level back from that total. Passing Attr_template_id adds that template's Rand_attrs to
        /// the raw list before the entries are built.
        /// </summary>
        public SoulPetInfo(int cfgId,int newLevel)
        {
            id = Utility.GetNewId();
            TotalExp = Singleton<SoulPetLvConfig>.instance.GetLevelExp(newLevel);
            cfg = Singleton<SoulPetConfig>.instance.Get(cfgId);
            RefreshAttrib(cfg.Attr_template_id);
            RefreshSkills();
        }

        /// <summary>
        /// Rebuilds a pet from a server record. Stats come only from the record's attr_list,
        /// because RefreshAttrib is called with no template id. The skill lists stay null when
        /// skill_id_list is null.
        /// </summary>
        public SoulPetInfo(p_pet socketInfo)
        {
            _attribList.Clear();
            id = socketInfo.id;
            cfg = Singleton<SoulPetConfig>.instance.Get(socketInfo.pet_id);
            TotalExp = socketInfo.exp;
            // A null or empty attr_list keeps the empty list from the field initializer, which
            // leaves every summed stat at 0. A non-empty list is stored by reference, not copied.
            if (socketInfo.attr_list != null && socketInfo.attr_list.Count > 0)
            {
                _attr_list = socketInfo.attr_list;
            }
            if (socketInfo.skill_id_list != null)
            {
                if (_passiveSkills == null)
                {
                    _passiveSkills = new List<int>();
                }
                else
                {
                    _passiveSkills.Clear();
                }
                if (_activSkills == null)
                {
                    _activSkills = new List<int>();
                }
                else
                {
                    _activSkills.Clear();
                }
                int loop = socketInfo.skill_id_list.Count;
                // Sorts the skills by config: Skill_type 2 goes to the passive list, and every
                // other type goes to the active list. An id with no BattleSkillConfig entry is
                // dropped from both lists.
                for (int i = 0; i < loop; i++)
                {
                    BattleSkill skillCfg = Singleton<BattleSkillConfig>.instance.Get(socketInfo.skill_id_list[i]);
                    if (skillCfg!=null)
                    {
                        if (skillCfg.Skill_type==2)
                        {
                            _passiveSkills.Add(socketInfo.skill_id_list[i]);
                        }
                        else
                        {
                            _activSkills.Add(socketInfo.skill_id_list[i]);
                        }
                    }
                }
            }
            RefreshAttrib();
        }

        /// <summary>
        /// Each read builds a new p_pet. The active skills come first, then the passive skills.
        /// attr_list is handed over as the same list instance, so edits to it reach this pet. lv is
        /// the level that the TotalExp setter derived from exp.
        /// </summary>
        public p_pet pet
        {
            get
            {
                List<int> skills = new List<int>(_activSkills);
                skills.AddRange(_passiveSkills);
                return new p_pet
                {
                    id = id,
                    pet_id = cfg.Pet_id,
                    attr_list = _attr_list,
                    skill_id_list = skills,
                    lv = _level,
                    exp=_totalExp
                };
            }
        }

        public List<c_attr> Attr_list
        {
            get { return _attr_list; }
        }

        /// <summary>
        /// Each stat override sums one field over every entry in _attribList, and an empty list
        /// gives 0. For example, two entries with att 10 and 25 give 35. The sum is recomputed on
        /// every read, not cached.
        /// </summary>
        public override double att
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].att;
                }
                return value;
            }
        }
        
        public override double def
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].def;
                }
                return value;
            }
        }
        public override double hp
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].hp;
                }
                return value;
            }
        }
        public override double speed
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].speed;
                }
                return value;
            }
        }
        public override double crit
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].crit;
                }
                return value;
            }
        }
        public override double anti_crit
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].anti_crit;
                }
                return value;
            }
        }
        public override double crit_hurt
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].crit_hurt;
                }
                return value;
            }
        }
        public override double hit
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].hit;
                }
                return value;
            }
        }
        public override double dodge
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].dodge;
                }
                return value;
            }
        }
        public override double att_rate
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].att_rate;
                }
                return value;
            }
        }
        public override double def_rate
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].def_rate;
                }
                return value;
            }
        }
        public override double hp_rate
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].hp_rate;
                }
                return value;
            }
        }
        public override double add_hurt_fixed
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].add_hurt_fixed;
                }
                return value;
            }
        }
        public override double add_hurt_rate
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].add_hurt_rate;
                }
                return value;
            }
        }
        public override double reduce_hurt_fixed
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].reduce_hurt_fixed;
                }
                return value;
            }
        }
        public override double reduce_hurt_rate
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].reduce_hurt_rate;
                }
                return value;
            }
        }
        public override double add_heal_rate
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].add_heal_rate;
                }
                return value;
            }
        }
        public override double reduce_heal_rate
        {
            get
            {
                double value = 0;
                for (int i = 0; i < _attribList.Count; i++)
                {
                    value += _attribList[i].reduce_heal_rate;
                }
                return value;
            }
        }
        /// <summary>
        /// The setter also recomputes Level through GetLevelByExp. Setting exp therefore always
        /// moves the level with it. Assigning Level directly would leave the two out of step.
        /// </summary>
        public int TotalExp
        {
            get { return _totalExp; }
            set
            {
                _totalExp = value;
                Level=Singleton<SoulPetLvConfig>.instance.GetLevelByExp(_totalExp);
            }
        }

        /// <summary>
        /// Returns a new list, active skills first, so that callers can change it without touching
        /// the pet. The capacity is reserved in advance from both counts.
        /// </summary>
        public List<int> SkillIds
        {
            get
            {
                List<int> skills = new List<int>(_activSkills.Count + _passiveSkills.Count);
                skills.AddRange(_activSkills);
                skills.AddRange(_passiveSkills);
                return skills;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy: callers that add or remove ids change the pet itself.
        /// </summary>
        public List<int> ActivSkills
        {
            get { return _activSkills; }
        }
        public List<int> PassiveSkills
        {
            get { return _passiveSkills; }
        }

        public List<BaseAttribInfo> AttribList
        {
            get { return _attribList; }
        }

        /// <summary>
        /// With id 0, the stats are rebuilt from the existing _attr_list only. With a non-zero id,
        /// each Rand_attrs pair becomes a new c_attr appended to _attr_list. The list is not
        /// cleared first, so every such call adds the template's entries again. If the template is
        /// missing, the method returns after clearing _attribList, which leaves every summed stat
        /// at 0.
        /// </summary>
        public void RefreshAttrib(int attr_template_id=0)
        {
            _attribList.Clear();
            if (attr_template_id!=0)
            {
                PetAttrTemplate template = Singleton<SoulPetAttrTemplateConfig>.instance.Get(attr_template_id);
                if (template==null)
                {
                    return;
                }
                foreach (KeyValuePair<int,int> pair in template.Rand_attrs)
                {
                    _attr_list.Add(new c_attr
                    {
                        attr_type = (e_attr_type) pair.Key,
                        attr_value = pair.Value
                    });
                }
            }
            // Turns each raw attribute into its own BaseAttribInfo that holds that single value.
            // This keeps each attribute's growth separate.
            for (int i = 0; i < _attr_list.Count; i++)
            {
                BaseAttribInfo attr = new BaseAttribInfo();
                attr.SetAttribSingleValue(_attr_list[i].attr_type,_attr_list[i].attr_value);
                _attribList.Add(attr);
            }
            // Level must be set before AddGrowAttribPet, because the growth added depends on the
            // entry's level. The grow template comes from cfg's Grow_attr_template_id.
            for (int i = 0; i < _attribList.Count; i++)
            {
                _attribList[i].Level = Level;
                GrowAttrTemplate template = Singleton<GrowAttrTemplateConfig>.instance.Get(cfg.Grow_attr_template_id);
                _attribList[i].AddGrowAttribPet(template);
            }
        }

        /// <summary>
        /// Replaces both skill lists with copies of the config template's lists. A first element of
        /// 0 means that side has no skills and gives an empty list. Otherwise the whole list is
        /// copied as it stands.
        /// </summary>
        public void RefreshSkills()
        {
            PetSkillTemplate template=Singleton<SoulPetSkillTemplateConfig>.instance.Get(cfg.Skill_template_id);
            if (template.Active_skill_rand_list[0]!=0)
            {
                _activSkills = new List<int>(template.Active_skill_rand_list);
            }
            else
            {
                _activSkills = new List<int>();
            }

            if (template.Passive_skill_rand_list[0]!=0)
            {
                _passiveSkills = new List<int>(template.Passive_skill_rand_list);
            }
            else
            {
                _passiveSkills = new List<int>();
            }
        }


    }
}
