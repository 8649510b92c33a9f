/*
 * Gathers the asset bundle names an actor needs for battle and loads them one at a time. Load
 * records the request, and SetActorLoadList fills loadArr by walking the actor config, its skills,
 * their buffs and effects, and any summoned monsters, then removes duplicates and registers the
 * names with the battle loader. LoadAsset then takes one name per load callback until the list is
 * empty, marks the actor as loaded and invokes the callback. Because actorInfo, OnLoadAllComplete,
 * loadArr and addedMonsterIds are shared fields, they hold one request at a time.
 */
using AssetBundles;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Battle {
    /// <summary>控制战场资源加载</summary>
    class BattleLoadControl : Singleton<BattleLoadControl> {
        /// <summary>
        /// Keyed by battleCfgId, and entries are removed only by Clear. Load checks LoadedDic
        /// first, so an id that has finished loading takes that path instead.
        /// </summary>
        Dictionary<int, BattleActorInfo> LoadingDic = new Dictionary<int, BattleActorInfo>();
        /// <summary>
        /// Ids whose bundles have all loaded. A later Load for one of them calls back at once
        /// without loading anything.
        /// </summary>
        Dictionary<int, BattleActorInfo> LoadedDic = new Dictionary<int, BattleActorInfo>();
        List<string> loadArr;
        /// <summary>
        /// Monster ids already expanded during the current Load. A summon that leads back to the
        /// same monster does not recurse again or add its bundles twice.
        /// </summary>
        HashSet<int> addedMonsterIds = new HashSet<int>();
        BattleActorInfo actorInfo;
        Action<BattleActorInfo> OnLoadAllComplete;
        public void Load(BattleActorInfo actorInfo, Action<BattleActorInfo> OnLoadAllComplete) {
            if (LoadedDic.ContainsKey(actorInfo.battleCfgId))//已经加载
            {
                OnLoadAllComplete(actorInfo);
                return;
            }
            if (LoadingDic.ContainsKey(actorInfo.battleCfgId))//加载中
            {
                // A request for an id that is still loading returns without keeping its callback,
                // so only the first caller is notified.
                return;
            }
            this.actorInfo = actorInfo;
            this.OnLoadAllComplete = OnLoadAllComplete;
            loadArr = new List<string>();
            addedMonsterIds.Clear();
            // The id is marked as loading before its list is built, so a Load for the same id in
            // the meantime returns at the check above.
            LoadingDic[actorInfo.battleCfgId] = actorInfo;
            SetActorLoadList(actorInfo);
            LoadAsset();
        }

        /// <summary>加载</summary>
        public void LoadAsset() {
            if (loadArr.Count > 0) {
                // Takes the first name and loads it asynchronously. OnLoadComplete calls LoadAsset
                // again, so bundles load one after another in list order.
                string bundleName = loadArr[0];
                loadArr.RemoveAt(0);
                UnityEngineHelper.LoadAssetBundleAsset(bundleName, bundleName, this.OnLoadComplete);
            } else {
                // Reached when the queue is empty, including when the actor needed no bundles at
                // all.
                LoadedDic[actorInfo.battleCfgId] = actorInfo;
                OnLoadAllComplete(actorInfo);
            }
        }

        private void OnLoadComplete(string ab) {
            LoadAsset();
        }
        /// <summary>将战场信息的资源加载加入队列</summary>
        public void SetActorLoadList(BattleActorInfo actorInfo)
        {
            TDStruct.BattleActor actorCfg = BattleActorConfig.instance.Get(actorInfo.battleCfgId);
            AddActorLoad(actorInfo, actorCfg);
            AddSkillsLoad(actorInfo);
            // Duplicates are removed after every name has been added and before any is handed to
            // the loader, so each bundle is registered and loaded once per actor.
            FilterOutSameLoad();
            AddLoadArrToBattleLoader();
        }

        void AddLoadArrToBattleLoader()
        {
            for (int i = 0; i < loadArr.Count; i++)
            {
                BattleManager.instance.LoaderCurrent.AddToLoadList(loadArr[i]);
            }
        }

        /// <summary>去掉重复的</summary>
        void FilterOutSameLoad() {
            loadArr = loadArr.Distinct().ToList();
        }

        /// <summary>增加战斗角色资源加载</summary>
        void AddActorLoad(BattleActorInfo actorInfo, TDStruct.BattleActor battleActorCfg) {
            AddToLoadList(actorInfo.AB);
            AddToLoadList(battleActorCfg.Join_effect);
            AddToLoadList(battleActorCfg.Die_effect);
        }

        /// <summary>增加某角色战斗技能中资源加载</summary>
        void AddSkillsLoad(BattleActorInfo battleActorInfo) {
            for (int i = 0; i < battleActorInfo.skillIds.Count; i++) {
                // Each skill is wrapped separately, so one bad skill id logs an error while the
                // other skills still get their bundles added.
                try {
                    AddSkillEffectList(battleActorInfo.skillIds[i]);
                } catch (Exception e) {
                    //不在每种角色的技能表里 配技能之后没有在创建角色时候加入到loader 需要加入
                    Debug.LogError(CommonMsgConfig.instance.GetString(1059)+battleActorInfo + CommonMsgConfig.instance.GetString(1060) + e);
                }
            }
        }

        /// <summary>增加战斗角色的战斗技能中资源加载</summary>
        void AddSkillEffectList(int skillId) {
            TDStruct.BattleSkill battleSkillCfg = BattleSkillConfig.instance.Get(skillId);
            TDStruct.BattleSkillEx battleSkillExCfg = BattleSkillExConfig.instance.Get(battleSkillCfg.Skillex_id);
            TDStruct.BattleSuperSkillEx battleSuperSkillExCfg = BattleSuperSkillExConfig.instance.Get(battleSkillCfg.Super_skillex_id);
            // A missing super ex, ex or bullet config is skipped. A missing skill config throws
            // instead, and AddSkillsLoad catches and logs it.
            if (battleSuperSkillExCfg != null) AddToLoadList(battleSuperSkillExCfg.Scene1);
            if (battleSuperSkillExCfg != null) AddToLoadList(battleSuperSkillExCfg.Scene2);
            AddBuffEffectList(battleSkillCfg.Skillbuff_id);
            AddBasicEffect(battleSkillCfg.Skilleffect_id);
            if (battleSkillExCfg != null) AddToLoadList(battleSkillExCfg.Skill_effect_ab);
            if (battleSkillExCfg != null) AddToLoadList(battleSkillExCfg.Hurt_effect_ab);
            if (battleSkillExCfg != null) AddToLoadList(battleSkillExCfg.Move_f_effect_ab);
            if (battleSkillExCfg != null) AddToLoadList(battleSkillExCfg.Move_b_effect_ab);
            if (battleSkillExCfg != null) {
                TDStruct.BattleSkillBulletEx battleSkillBulletExCfg = BattleSkillBulletExConfig.instance.Get(battleSkillExCfg.Bullet_id);
                if (battleSkillBulletExCfg != null) AddToLoadList(battleSkillBulletExCfg.Fly_ab);
                if (battleSkillBulletExCfg != null) AddToLoadList(battleSkillBulletExCfg.Fly_explore_ab);
            }
        }

        void AddBasicEffect(int[] skillEffectIds) {
            for (int i = 0; i < skillEffectIds.Length; i++) {
                TDStruct.BattleSkillEffect cfg = BattleSkillEffectConfig.instance.Get(skillEffectIds[i]);
                if (cfg == null) {
                    continue;
                }
                if (cfg.Basic_effect == 70) {
                    //召唤角色 第一个数子是召唤角色池子id后面都是monster表id
                    for (int j = 1; j < cfg.Effect_num.Length; j++) {
                        int monsterId = cfg.Effect_num[j];
                        if (!addedMonsterIds.Add(monsterId)) continue;
                        TDStruct.Monster monsterCfg = MonsterConfig.instance.Get(monsterId);
                        BattleActorInfo bInfo = new BattleActorInfo(monsterCfg);
                        TDStruct.BattleActor battleActorCfg = BattleActorConfig.instance.Get(bInfo.battleCfgId);
                        AddActorLoad(bInfo, battleActorCfg);
                        AddSkillsLoad(bInfo);
                    }
                } else {
                    // Effects other than this kind contribute only their extra buffs.
                    AddBuffEffectList(cfg.Buff_extra_ids);
                }
            }
        }

        void AddBuffEffectList(List<int> buffIds) {
            if (buffIds == null) {
                return;
            }
            AddBuffEffectList(buffIds.ToArray());
        }

        void AddBuffEffectList(int[] buffIds) {
            if (buffIds == null) {
                return;
            }
            for (int i = 0; i < buffIds.Length; i++) {
                int buffId = buffIds[i];
                TDStruct.BattleSkillBuff cfg = BattleSkillBuffConfig.instance.Get(buffId);
                if (cfg != null) {
                    AddToLoadList(cfg.Ex_ab);
                }
                if (cfg != null) {
                    TDStruct.BasicEffect effectCfg = BasicEffectConfig.instance.Get(cfg.Basic_effect);
                    if (effectCfg != null) {
                        // Extra buffs are followed only when the buff's basic effect config
                        // exists, and nested extra ids are walked depth first.
                        AddBuffEffectList(cfg.Buff_extra_ids);
                    }
                }
            }
        }

        protected void AddToLoadList(string ab) {
            // Both null and the literal text "null" are treated as no bundle.
            if (ab != null && "null" != ab) {
                loadArr.Add(ab);
            }
        }
        public void Clear()
        {
            // Emptying both dictionaries means any later Load for an id starts from scratch.
            LoadingDic.Clear();
            LoadedDic.Clear();
            if (loadArr != null)
            {
                for (int i = 0; i < loadArr.Count; i++)
                {
                    AssetManager.UnloadAssetBundle(loadArr[i], true);
                }
                loadArr.Clear();
            }
            actorInfo = null;
            OnLoadAllComplete = null;
        }
    }
}
