/*
 * Holds one actor's client-side state: its config id, quality, skin, the equipped skill list from
 * the server and a computed list of every skill with its level. Config lookups go through
 * singleton tables keyed by id, so Cfg and SkinCfg reflect id and cur_skin_id at the moment they
 * are read. RefreshAttrib rebuilds stats from the base, growth and skin templates, adding the
 * current soul pet only when the actor belongs to the local player. RefreshSkills derives skill
 * levels from a per-level template sequence and raises red points for newly unlocked skills, while
 * Major packs state back into a p_major message.
 */
using System;
using System.Collections.Generic;
using TDStruct;
using UnityEngine;
using NetProtocal;

namespace Assets.Game.Proxy.Player
{
    /// <summary>
    /// Pairs a skill id with a level; Cfg looks the id up in BattleSkillConfig on every read and
    /// caches nothing.
    /// </summary>
    public class ActorSkillInfo
    {
        public int id;
        public int level;
        public BattleSkill Cfg
        {
            get
            {
                return Singleton<BattleSkillConfig>.instance.Get(id);
            }
        }
    }

    public class ActorInfo : BaseAttribInfo
    {
        #region Data
        public int id;
        public int randomId;
        public int quality;
        public int cur_skin_id;
        #endregion

        #region Static Info
        //Net
        private List<p_major_equip_skill> _equipSkillList;
        public List<p_major_equip_skill> EquipSkillList { get { return _equipSkillList; } set { _equipSkillList = value; } }

        /// <summary>
        /// Builds a new list on each read by copying skill_id from every entry of _equipSkillList
        /// in order, so _equipSkillList must already be set through the setter or ResetActorInfo;
        /// GetEquipSkillIdList does the same with a pre-sized list.
        /// </summary>
        public List<int> EquipSkillIdList
        {
            get
            {
                List<int> ids = new List<int>();
                for (int i = 0; i < _equipSkillList.Count; i++)
                {
                    ids.Add(_equipSkillList[i].skill_id);
                }
                return ids;
            }
        }
        public List<int> GetEquipSkillIdList()
        {
            List<int> ids = new List<int>(_equipSkillList.Count);
            for (int i = 0; i < _equipSkillList.Count; i++)
            {
                ids.Add(_equipSkillList[i].skill_id);
            }
            return ids;
        }

        /// <summary>
        /// Compared with the local player's id in RefreshAttrib to decide whether the soul pet
        /// bonus applies.
        /// </summary>
        public long playerId;
        /// <summary>
        /// 获取服务端的武将数据
        /// </summary>
        public p_major Major
        {
            get
            {
                // A fresh p_major is built on every read, but the skill lists are assigned by
                // reference, so editing the returned message's skills or skill_all_list also
                // changes this actor.
                return new p_major()
                {
                    major_id = this.id,
                    quality = this.quality,
                    skill_all_list = this.skill_all_list,
                    skills = this._equipSkillList,
                    skin_id = this.cur_skin_id
                 };
            }
        }
        #endregion


        #region Dynamic Info
        /// <summary>
        /// Stays null until RefreshSkills runs with a nonzero randomId, and GetSkillInfo needs it
        /// to be set.
        /// </summary>
        private List<ActorSkillInfo> _totalSkillList;
        public List<int> skill_all_list;
        #endregion

        public ActorInfo()
        {

        }
        /// <summary>
        /// id is assigned first because Cfg looks up by this.id; quality and skin then come from
        /// that config, and randomId is copied from the local player, which is what later lets
        /// RefreshSkills run.
        /// </summary>
        public ActorInfo(int cfgId)
        {
            this.id = cfgId;
            this.randomId = Proxy<PlayerProxy>.Instance.PlayerInfo.randomId;
            this.quality = Cfg.Init_quality;
            this.cur_skin_id = Cfg.Skin_id;
        }
        public Major Cfg
        {
            get
            {
                return Singleton<ActorConfig>.instance.Get(this.id);
            }
        }

        public MajorSkin SkinCfg
        {
            get
            {
                return Singleton<ActorSkinConfig>.instance.Get(cur_skin_id);
            }
        }
        #region Logic
        /// <summary>
        /// 重新获取重要属性
        /// </summary>
        /// <param name="socketInfo"></param>
        public void ResetActorInfo(p_major socketInfo)
        {
            // Only the equipped skill list is replaced; id, quality, skin and skill_all_list keep
            // their values.
            this._equipSkillList = socketInfo.skills;
        }

        public void ResetHp()
        {
            curHp = (int)(_hp);
        }

        public void RefreshAttrib()
        {
            // The order is ResetData, then the base, growth and skin templates and the optional
            // pet, then MultiplyRate last, so the rate step sees every added source.
            ResetData();
            Major cfg = Cfg;
            BaseAttrTemplate baseTem = Singleton<BaseAttrTemplateConfig>.instance.Get(cfg.Base_attr_template_id);
            GrowAttrTemplate growTem = Singleton<GrowAttrTemplateConfig>.instance.Get(cfg.Grow_attr_template_id);
            MajorSkin majorSkin = Singleton<ActorSkinConfig>.instance.Get(this.cur_skin_id);
            BaseAttrTemplate skinTem = Singleton<BaseAttrTemplateConfig>.instance.Get(majorSkin.Skin_attr_template_id);
            AddBaseAttribTemplate(baseTem);
            AddGrowAttribTemplate(growTem);
            AddBaseAttribTemplate(skinTem);
            SoulPetInfo petInfo = null;
            // For another player's actor petInfo stays null and the pet is skipped.
            if (this.playerId == Proxy<PlayerProxy>.Instance.PlayerInfo.id)
            {
                petInfo = Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo;
            }
            if (petInfo != null)
            {
                Add(petInfo);
            }
            MultiplyRate();
        }
        /// <summary>
        /// 随机获取技能
        /// </summary>
        public void RefreshSkills()
        {
            Major cfg = Cfg;
            // With a zero randomId no skill template can be chosen, so _totalSkillList is left
            // unchanged.
            if (this.randomId == 0)
            {
                return;
            }
            int[] skillsTemIds = Singleton<ActorSkillTemplateConfig>.instance.Get(id, randomId);
            Dictionary<int, int> skillN = new Dictionary<int, int>();
            int k;
            // Every skill in Total_skill starts at level 0; a duplicate id there would make
            // Dictionary.Add throw.
            for (int i = 0; i < cfg.Total_skill.Length; i++)
            {
                skillN.Add(cfg.Total_skill[i], 0);
            }
            // Each template entry up to _level adds one level to the skill it names; for example,
            // with _level 3, Total_skill {A, B} and template {A, B, A}, the result is A=2, B=1,
            // and template ids that are not in Total_skill are ignored.
            for (int i = 0; i < _level; i++)
            {
                if (skillN.TryGetValue(skillsTemIds[i], out k))
                {
                    skillN[skillsTemIds[i]] = ++k;
                }
            }

            // The previous list is copied aside so each rebuilt entry can be compared with its old
            // level.
            List<ActorSkillInfo> tempS = new List<ActorSkillInfo>();
            if (_totalSkillList != null)
            {
                tempS.AddRange(_totalSkillList);
            }

            _totalSkillList = new List<ActorSkillInfo>(cfg.Total_skill.Length);
            ActorSkillInfo tempInfo;
            foreach (var skill in skillN)
            {
                tempInfo = new ActorSkillInfo() { id = skill.Key, level = skill.Value };
                _totalSkillList.Add(tempInfo);
            }
            for (int i = 0; i < _totalSkillList.Count; i++)
            {
                ActorSkillInfo old = tempS.Find((ActorSkillInfo a) => { return a.id == _totalSkillList[i].id; });
                // A red point is raised only for a skill that was at level 0 before, now has level
                // 1 or more, is not equipped and belongs to the local player's current actor; on
                // the first refresh tempS is empty, so nothing is flagged.
                if (old != null && old.level == 0 && _totalSkillList[i].level >= 1)
                {
                    if (GetSkillIsEquip(_totalSkillList[i].id) == false)
                    {
                        if (this.id == Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId)
                        {
                            Proxy<RedPointProxy>.Instance.AddRedPoint(RedPointEnum.e_role_skill, _totalSkillList[i].id);
                        }
                    }
                }
            }
            tempS.Clear();
        }

        public List<ActorSkillInfo> GetTotalSkillList()
        {
            return _totalSkillList;
        }

        /// <summary>
        /// Each equipped id is turned into its Initial_skill_id plus a level of skill_id -
        /// Initial_skill_id + 1, so initial 1000 and equipped 1002 give id 1000 at level 3; ids
        /// with no config are logged and left out.
        /// </summary>
        public List<ActorSkillInfo> GetEquipSkillInfoList()
        {
            List<ActorSkillInfo> result = new List<ActorSkillInfo>();
            for (int i = 0; i < _equipSkillList.Count; i++)
            {
                BattleSkill cfg = Singleton<BattleSkillConfig>.instance.Get(_equipSkillList[i].skill_id);
                if (cfg == null)
                {
                    Debug.LogError("BattleSkill id == " + _equipSkillList[i].skill_id + "not find.");
                    continue;
                }
                ActorSkillInfo info = new ActorSkillInfo();
                info.id = cfg.Initial_skill_id;
                info.level = _equipSkillList[i].skill_id - cfg.Initial_skill_id + 1;
                result.Add(info);
            }
            return result;
        }

        /// <summary>
        /// Does the same conversion for one id, but returns null instead of logging when the id has
        /// no config.
        /// </summary>
        public ActorSkillInfo GetEquipSkillInfo(int p_skill_id)
        {
            BattleSkill cfg = Singleton<BattleSkillConfig>.instance.Get(p_skill_id);
            if (cfg == null)
            {
                return null;
            }
            ActorSkillInfo info = new ActorSkillInfo();
            info.id = cfg.Initial_skill_id;
            info.level = p_skill_id - cfg.Initial_skill_id + 1;
            return info;
        }

        /// <summary>
        /// Linear scan of _equipSkillList for an exact skill_id match.
        /// </summary>
        public bool GetSkillIsEquip(int skillId)
        {
            for (int i = 0; i < _equipSkillList.Count; i++)
            {
                if (_equipSkillList[i].skill_id == skillId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null when no entry has this id.
        /// </summary>
        public ActorSkillInfo GetSkillInfo(int skillId)
        {
            return _totalSkillList.Find((ActorSkillInfo info) => { return info.id == skillId; });
        }

        public void EquipSkill(int skillId, int index)
        {

        }

        #endregion

        #region Static Logic
        /// <summary>
        /// 获取皮肤属性
        /// </summary>
        /// <param name="p_skin_id"></param>
        /// <returns></returns>
        public static BaseAttribInfo GetSkinAttrib(int p_skin_id)
        {
            // Only the skin's template is added before MultiplyRate, so the result has no base,
            // growth or pet stats.
            BaseAttribInfo infoTem = new BaseAttribInfo();
            MajorSkin majorSkin = Singleton<ActorSkinConfig>.instance.Get(p_skin_id);
            BaseAttrTemplate skinTem = Singleton<BaseAttrTemplateConfig>.instance.Get(majorSkin.Skin_attr_template_id);
            infoTem.AddBaseAttribTemplate(skinTem);
            infoTem.MultiplyRate();
            return infoTem;
        }
        #endregion
    }
}
