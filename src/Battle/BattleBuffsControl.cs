/*
 * Keeps every actor's active buffs in a map keyed by battle ID, decides whether a new buff may be
 * attached, and passes battle events on to the buffs already attached. AddBuff runs a candidate
 * through a fixed chain of gates before CreateBuff and DoAddBuff store the buff and apply it. The
 * gates are dead target, missing config, stack cap, random roll, repel, super immunity,
 * replacement and a veto from existing buffs. The query and event methods mostly walk one actor's
 * list, or all lists in ascending battle ID order, and skip buffs whose Destroyed flag is set.
 * Removal always goes through RemoveBuff(int, IBattleBuff), which takes the buff out of its list
 * and then calls DisApply. Turn handling (OnTurnOver, OnAnyTurnEnd) removes buffs whose Turns
 * count has reached zero or below.
 */
namespace Battle
{
    using UnityEngine;
    using System.Collections.Generic;
    using NetProtocal;
    using System.Linq;
    using System;

    class BattleBuffsControl : Singleton<BattleBuffsControl>
    {
        /// <summary>
        /// Source of the runtime buff IDs handed out by CreateBuff, post-incremented so the first
        /// buff gets 0. Clear resets it to 0, so IDs are unique only between two calls to Clear.
        /// </summary>
        private int buffIndex = 0;
        /// <summary>
        /// Buff lists per actor, keyed by BattleID. The sorted dictionary makes foreach run in
        /// ascending ID order, and each list keeps buffs in the order they were added, so event
        /// hooks fire in that order. An actor's key stays in the map even after its list is
        /// emptied; only Clear removes keys.
        /// </summary>
        private readonly SortedDictionary<int, List<IBattleBuff>> buffDic = new SortedDictionary<int, List<IBattleBuff>>();

        /// <summary>
        /// Calls Freeze(times) on every live buff of the actor whose Effect_buff_type array
        /// contains effectBuffType. A frozen buff no longer blocks new copies in BuffRepel, and it
        /// can make IsSkillFrozen return true. Does nothing if the actor has no list.
        /// </summary>
        public void FreezeBuff(int battleId, int effectBuffType, int times)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(battleId, out list);
            if (list == null)
            {
                return;
            }

            // Walk a snapshot copy so that any change made to the stored list while a buff is
            // being frozen cannot shift the indices of this loop; the same copy-then-iterate
            // pattern is used by every method that can trigger removals.
            list = list.ToList();

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff battleBuff = list[i];
                if (battleBuff.Destroyed)
                {
                    continue;
                }

                if (HasAny(battleBuff.CfgBattleBuff.Effect_buff_type, effectBuffType))
                {
                    battleBuff.Freeze(times);
                }
            }
        }
        /// <summary>
        /// Tries each config ID on its own through AddBuff. A failed attempt does not stop the
        /// loop, and the individual bool results are discarded.
        /// </summary>
        public void AddBuffs(int[] cfgBuffIds, IBattleActor releaser, IBattleActor target, bool isAddAfterDead = false)
        {
            for (int i = 0; i < cfgBuffIds.Length; i++)
            {
                this.AddBuff(cfgBuffIds[i], releaser, target, isAddAfterDead);
            }
        }

        /// <summary>
        /// Picks the buff config ID from the skill's Skillbuff_id array at effectIndex. Because
        /// isAddAfterDead is left at false, a target whose hp is at or below zero is always
        /// rejected.
        /// </summary>
        public bool AddBuff(VOSkill voSkill, int effectIndex, IBattleActor releaser, IBattleActor target)
        {
            int cfgBuffId = voSkill.cfgSkill.Skillbuff_id[effectIndex];
            return this.AddBuff(cfgBuffId, releaser, target);
        }

        /// <summary>
        /// Returns true only when the buff has passed every gate and been created, stored and
        /// applied; each failing gate logs its reason and returns false. The order matters: the
        /// random roll is reached only after the stack cap passes, and a replaced buff is removed
        /// before the veto check runs.
        /// </summary>
        public bool AddBuff(int cfgBuffId, IBattleActor releaser, IBattleActor target, bool isAddAfterDead = false)
        {
            // A null releaser is allowed here and shows as -1 in the logs; the releaser itself is
            // still passed on to DoAddBuff.
            int releaserId = releaser == null ? -1 : releaser.BattleID;
            Debug.LogWarningFormat(" <<<<<<< R:{0} T:{1} try add CfgBuffID:{2}", releaserId, target.BattleID, cfgBuffId);
            // A target with hp <= 0 is refused unless isAddAfterDead is set, which lets callers
            // attach buffs to a dead actor on purpose.
            if (target.VOBattleActor.hp <= Fix64.Zero && !isAddAfterDead) { return false; }

            var cfgBuff = Singleton<BattleSkillBuffConfig>.instance.Get(cfgBuffId);
            if (cfgBuff == null)
            {
                Debug.LogWarningFormat(" <<<<<<< R:{0} T:{1} try add CfgBuffID:{2} failed cfg not exist", releaserId, target.BattleID, cfgBuffId);
                return false;
            }

            // Stack cap gate: fails when the target already carries Max_count live copies of this
            // config ID.
            if (this.BuffMaxCount(cfgBuff, target))
            {
                Debug.LogWarningFormat(" <<<<<<< R:{0} T:{1} try add CfgBuffID:{2} failed BuffMaxCount", releaserId, target.BattleID, cfgBuffId);
                return false;
            }

            // The chance gate uses the config's Buff_pro and runs before the repel and super
            // checks, so those checks only see buffs that won the roll.
            if (!Singleton<BattleRandom>.instance.IsPassRandom(cfgBuff.Buff_pro))
            {
                Debug.LogWarningFormat(" <<<<<<< R:{0} T:{1} try add CfgBuffID:{2} failed Not PassRandom", releaserId, target.BattleID, cfgBuffId);
                return false;
            }
            if (this.BuffRepel(cfgBuff, target))
            {
                Debug.LogWarningFormat(" <<<<<<< R:{0} T:{1} try add CfgBuffID:{2} failed BuffRepel", releaserId, target.BattleID, cfgBuffId);
                return false;
            }
            if (this.BuffSuper(cfgBuff, target))
            {
                Debug.LogWarningFormat(" <<<<<<< R:{0} T:{1} try add CfgBuffID:{2} failed BuffSuper", releaserId, target.BattleID, cfgBuffId);
                return false;
            }
            // For a Replace-type config, the existing live copy is removed here by its runtime ID.
            // If OnAddBuff then vetoes the new buff, the old one stays removed and the call still
            // returns false.
            IBattleBuff replaceBuff = this.BuffReplace(cfgBuff, target);
            if (replaceBuff != null)
            {
                Debug.LogWarningFormat(" <<<<<<< R:{0} T:{1} try add CfgBuffID:{2} replaceBuffCfgID:{3}", releaserId, target.BattleID, cfgBuffId, replaceBuff.CfgBattleBuff.Id);
                this.RemoveBuff(target.BattleID, replaceBuff.ID);
            }

            // Every live buff already on the target can refuse the incoming config through its
            // basic effect's OnAddBuff.
            if (!this.OnAddBuff(cfgBuff, target))
            {
                Debug.LogWarningFormat(" <<<<<<< R:{0} T:{1} try add CfgBuffID:{2} failed on_add_buff_failed", releaserId, target.BattleID, cfgBuffId);
                return false;
            }
            
            Debug.LogWarningFormat(" <<<<<<< R:{0} T:{1} try add CfgBuffID:{2} Successed!", releaserId, target.BattleID, cfgBuffId);
            this.DoAddBuff(target, releaser, cfgBuff);
            return true;
        }

        /// <summary>
        /// Returns true when the stack is full. A Max_count of 0 means no limit. Example: with
        /// Max_count 2 and two live buffs of the same ID on the target, sameCount is 2, 2 &gt;= 2,
        /// and the add is blocked.
        /// </summary>
        private bool BuffMaxCount(TDStruct.BattleSkillBuff cfgBuff, IBattleActor target)
        {
            if (cfgBuff.Max_count == 0)
            {
                return false;
            }
            int sameCount = this.GetSameBuffIdCount(target.BattleID, cfgBuff.Id);
            return sameCount >= cfgBuff.Max_count;
        }

        /// <summary>
        /// Applies only when Cover_own casts to BuffCoverType.Replace. It returns the first live
        /// buff of the same config ID on the target, or null if there is none, in which case
        /// nothing is removed.
        /// </summary>
        private IBattleBuff BuffReplace(TDStruct.BattleSkillBuff cfgBuff, IBattleActor target)
        {
            BuffCoverType cover = (BuffCoverType)cfgBuff.Cover_own;
            if (cover != BuffCoverType.Replace)
            {
                return null;
            }

            IBattleBuff buff = this.GetBattleBuffByCfgBuffId(cfgBuff.Id, target);
            return buff;
        }

        /// <summary>
        /// For Repel-type configs, a new buff is blocked while a live copy of the same ID exists
        /// and is not freezing. A frozen copy lets the new one through.
        /// </summary>
        private bool BuffRepel(TDStruct.BattleSkillBuff cfgBuff, IBattleActor target)
        {
            BuffCoverType cover = (BuffCoverType)cfgBuff.Cover_own;
            if (cover != BuffCoverType.Repel)
            {
                return false;
            }

            IBattleBuff buff = this.GetBattleBuffByCfgBuffId(cfgBuff.Id, target);

            return buff != null && !buff.IsFreezing();
        }

        /// <summary>
        /// Blocks the new buff if any of its Effect_buff_type values appears in the parameter list
        /// of a live Super-type buff on the target. Example: new types {3,5}, with a Super buff
        /// listing 5, gives true.
        /// </summary>
        private bool BuffSuper(TDStruct.BattleSkillBuff cfgBuff, IBattleActor target)
        {
            foreach (var effect_buff_type in cfgBuff.Effect_buff_type)
            {
                if (this.HasAnySuperEffectBuffType(target.BattleID, effect_buff_type))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Collects the config IDs of live buffs of the given basic effect type across all actors,
        /// in ascending battle ID order. The same ID can appear more than once, once for each
        /// matching buff.
        /// </summary>
        public List<int> FilterOutAllBuffCfgIdByType(BasicEffectType type)
        {
            var result = new List<int>();
            var keys = buffDic.Keys.ToList();
            keys.Sort();
            for(int i = 0; i < keys.Count; i++)
            {
                int battleId = keys[i];
                var list = buffDic[battleId];

                for(int j = 0; j < list.Count; j++)
                {
                    var buff = list[j];
                    if (buff.Destroyed)
                    {
                        continue;
                    }
                    if (buff.BasicEffect.Type == type)
                    {
                        result.Add(buff.CfgBattleBuff.Id);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The buff is placed in the map before Apply runs, so any lookup made during Apply already
        /// finds it on the target.
        /// </summary>
        private void DoAddBuff(IBattleActor target, IBattleActor releaser, TDStruct.BattleSkillBuff cfgBuff)
        {
            var buff = this.CreateBuff(target, releaser, cfgBuff);
            this.AddBuffToDic(target.BattleID, buff);
			buff.Apply();
        }

        /// <summary>
        /// Creates the actor's list the first time a buff is stored for that battle ID.
        /// </summary>
        private void AddBuffToDic(int battleId, IBattleBuff buff)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(battleId, out list);
            if (list == null)
            {
                list = new List<IBattleBuff>();
                this.buffDic[battleId] = list;
            }

            list.Add(buff);
        }


        /// <summary>
        /// Removes live buffs whose Effect_buff_type contains buffType, in list order; a count of
        /// -1 becomes int.MaxValue (no limit). It returns true only when another match is met after
        /// count has reached zero, otherwise false, even if buffs were removed. Example: count 1
        /// with two matches removes the first, then returns true on the second; with one match it
        /// removes it and returns false.
        /// </summary>
        public bool RemoveBuffByType(int battleId, int buffType, int count = -1)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(battleId, out list);
            if (list == null)
            {
                return false;
            }

            list = list.ToList();
            count = count == -1 ? int.MaxValue : count;

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Destroyed)
                {
                    continue;
                }

                var effect_buff_type = list[i].CfgBattleBuff.Effect_buff_type;
                if (this.HasAny(effect_buff_type, buffType)) {
                    if (count <= 0)
                    {
                        return true;
                    }
                    this.RemoveBuff(battleId, list[i]);
                    count--;
                }
            }

            return false;
        }

        /// <summary>
        /// Linear membership test using Equals, so for value types such as int each element is
        /// compared by value.
        /// </summary>
        private bool HasAny<T>(IEnumerable<T> list, T t)
        {
            foreach (var a in list)
            {
                if (a.Equals(t))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes only the first live buff with this config ID, then stops; later copies with the
        /// same ID stay.
        /// </summary>
        public void RemoveBuffByCfgId(int battleId, int cfgBuffID)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(battleId, out list);
            if (list == null)
            {
                return;
            }

            list = list.ToList();

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Destroyed)
                {
                    continue;
                }

                if (list[i].CfgBattleBuff.Id == cfgBuffID)
                {
                    this.RemoveBuff(battleId, list[i]);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes the buff from the actor's list by reference. If the buff is not found it logs an
        /// error but still logs the removal and calls DisApply.
        /// </summary>
        public void RemoveBuff(int battleId, IBattleBuff buff)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(battleId, out list);
            if (!list.Remove(buff))
            {
                Debug.LogError("RemoveBuffError:" + battleId + "[]" + buff.CfgBattleBuff.Id);
            }

            Debug.LogWarningFormat("<><><><><><> Buff Removed! BattleID:{0} BuffID:{1} BuffCfgID:{2}", battleId, buff.ID, buff.CfgBattleBuff.Id);

            buff.DisApply();
        }

        /// <summary>
        /// Looks a buff up by its runtime ID (not its config ID), without checking Destroyed, and
        /// removes the first match. If none matches it only logs a warning.
        /// </summary>
        private void RemoveBuff(int battleId, int buffId)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(battleId, out list);
            list = list.ToList();

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].ID == buffId)
                {
                    this.RemoveBuff(battleId, list[i]);
                    return;
                }
            }

            Debug.LogWarningFormat("RemoveBuff Warning, buffId:{0} not exist in Actor:{1}", buffId, battleId);
        }

        /// <summary>
        /// Resets the ID counter, removes every actor's buffs through ClearAllBuff so each live one
        /// gets DisApply, then drops all keys. Enumerating buffDic here is fine because
        /// ClearAllBuff changes only the inner lists, never the dictionary's keys.
        /// </summary>
        public void Clear()
        {
            this.buffIndex = 0;
            foreach (var kv in this.buffDic)
            {
                this.ClearAllBuff(kv.Key);
            }
            this.buffDic.Clear();
        }

        /// <summary>
        /// Each buff gets the next counter value as its ID, plus a basic effect built from the
        /// config's Basic_effect and Buff_num, before Init wires in the config, target and
        /// releaser.
        /// </summary>
        private IBattleBuff CreateBuff(IBattleActor target, IBattleActor releaser, TDStruct.BattleSkillBuff cfgBuff)
        {
            int buffId = this.buffIndex++;
            var basicEffect = Singleton<BasicEffectControl>.instance.GenerateBasicEffect(cfgBuff.Basic_effect, cfgBuff.Buff_num);

            var ret = new BattleBuff();
            ret.Init(buffId, cfgBuff, target, releaser, basicEffect);
            return ret;
        }


        /// <summary>
        /// After an actor dies, removes only its live buffs whose Clear_after_die equals 1; buffs
        /// with any other value stay attached. The log line runs for every entry, destroyed ones
        /// included.
        /// </summary>
        public void ClearAfterDieBuff(int battleId)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(battleId, out list);

            if (list == null)
            {
                return;
            }

            list = list.ToList();


            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
            Debug.LogWarningFormat("------clear_after_die_buff-------: cfgBuffId:{0} clear_after_die:{1}", buff.CfgBattleBuff.Id, buff.CfgBattleBuff.Clear_after_die);
            
                if (buff.Destroyed)
                {
                    continue;
                }

                if (buff.CfgBattleBuff.Clear_after_die == 1)
                {
                    this.RemoveBuff(battleId, buff);
                }
            }
        }

        /// <summary>
        /// Removes every live buff of the actor; passing null as the exception means no buff is
        /// skipped.
        /// </summary>
        public void ClearAllBuff(int battleId)
        {
            this.ClearAllBuffExcept(battleId, null);
        }

        /// <summary>
        /// buffEx is compared by reference and kept; all other live buffs of the actor are removed
        /// in list order.
        /// </summary>
        public void ClearAllBuffExcept(int battleId, IBattleBuff buffEx)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(battleId, out list);

            if (list == null)
            {
                return;
            }

            list = list.ToList();

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff == buffEx)
                {
                    continue;
                }
                if (buff.Destroyed)
                {
                    continue;
                }

                this.RemoveBuff(battleId, buff);
            }
        }

        /// <summary>
        /// Reads the stored list directly without a copy, since it only reads; returns true at the
        /// first live buff whose basic effect has the given type.
        /// </summary>
        public bool HasAnyBasicEffectBuff(int battleId, BasicEffectType type)
        {
            List<IBattleBuff> list;
            buffDic.TryGetValue(battleId, out list);

            if (list == null)
            {
                return false;
            }

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                if (buff.BasicEffect.Type == type)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when any live buff of the actor lists effectBuffType in its config's
        /// Effect_buff_type array.
        /// </summary>
        public bool HasAnyEffectBuffType(int battleId, int effectBuffType)
        {
            List<IBattleBuff> list;
            buffDic.TryGetValue(battleId, out list);

            if (list == null)
            {
                return false;
            }

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                if (HasAny(buff.CfgBattleBuff.Effect_buff_type, effectBuffType))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks only live buffs of type Super, matching effectBuffType against their effect's
        /// parameter list; BuffSuper uses this to decide immunity.
        /// </summary>
        public bool HasAnySuperEffectBuffType(int battleId, int effectBuffType)
        {
            List<IBattleBuff> list;
            buffDic.TryGetValue(battleId, out list);

            if (list == null)
            {
                return false;
            }

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                if (buff.BasicEffect.Type != BasicEffectType.Super)
                {
                    continue;
                }

                if (HasAny(buff.BasicEffect.Paramss, effectBuffType))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the earliest-added live buff with the given basic effect type, or null.
        /// </summary>
        public IBattleBuff GetOneBuffByBasicEffectType(int battleId, BasicEffectType type)
        {
            List<IBattleBuff> list;
            buffDic.TryGetValue(battleId, out list);
            if (list == null)
            {
                return null;
            }

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }
                if (buff.BasicEffect.Type == type)
                {
                    return buff;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a new list (empty, never null) of live buffs with the given basic effect type,
        /// in insertion order.
        /// </summary>
        public List<IBattleBuff> GetAllsBuffByBasicEffectType(int battleId, BasicEffectType type)
        {
            List<IBattleBuff> list;
            List<IBattleBuff> result = new List<IBattleBuff>();

            buffDic.TryGetValue(battleId, out list);
            if (list == null)
            {
                return result;
            }

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                if (buff.BasicEffect.Type == type)
                {
                    result.Add(buff);
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps live buffs whose basic effect implements IBasicEffectAttr and has the requested
        /// AttrType; buffs of other effect kinds are ignored.
        /// </summary>
        public List<IBattleBuff> GetSameAttrBuff(e_attr_type attrType, int battleId)
        {
            List<IBattleBuff> list;
            buffDic.TryGetValue(battleId, out list);

            var result = new List<IBattleBuff>();
            if (list == null)
            {
                return result;
            }

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                if (buff.BasicEffect is IBasicEffectAttr)
                {
                    IBasicEffectAttr attrBuff = buff.BasicEffect as IBasicEffectAttr;
                    if (attrBuff.AttrType == attrType)
                    {
                        result.Add(buff);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// First live buff on the target with this config ID, or null; shared by the Replace and
        /// Repel checks.
        /// </summary>
        private IBattleBuff GetBattleBuffByCfgBuffId(int cfgBuffId, IBattleActor target)
        {
            List<IBattleBuff> list;
            buffDic.TryGetValue(target.BattleID, out list);

            if (list == null)
            {
                return null;
            }

            return list.Find(buff => !buff.Destroyed && buff.CfgBattleBuff.Id == cfgBuffId);
        }

        /// <summary>
        /// Flattens every actor's list in ascending battle ID order, including destroyed entries;
        /// the result is a new list.
        /// </summary>
        public List<IBattleBuff> GetDebugAllBuffs()
        {
            var list = new List<IBattleBuff>();
            foreach (var v in buffDic)
            {
                list = list.Concat(v.Value).ToList();
            }

            return list;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, or null when the actor has no entry, so
        /// changes a caller makes to it change the stored buffs.
        /// </summary>
        public List<IBattleBuff> GetAllBuffs(int battleId)
        {
            List<IBattleBuff> list;
            buffDic.TryGetValue(battleId, out list);

            return list;
        }

        /// <summary>
        /// Counts live buffs with this config ID; BuffMaxCount compares the result with Max_count.
        /// </summary>
        public int GetSameBuffIdCount(int battleId, int cfgBuffId)
        {
            int count = 0;

            List<IBattleBuff> list = this.GetAllBuffs(battleId);
            if (list == null)
            {
                return 0;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Destroyed)
                {
                    continue;
                }

                if (list[i].CfgBattleBuff.Id == cfgBuffId)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Same result as GetAllsBuffByBasicEffectType: a new list of the actor's live buffs with
        /// the given basic effect type.
        /// </summary>
        public List<IBattleBuff> GetAllSameBasicEffectType(int battleID ,BasicEffectType type)
        {
            List<IBattleBuff> result = new List<IBattleBuff>();
            List<IBattleBuff> list;
            buffDic.TryGetValue(battleID, out list);

            if (list == null)
            {
                return result;
            }

            for (int i = 0; i< list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                if (buff.BasicEffect.Type == type)
                {
                    result.Add(buff);
                }
            }
            return result;
        }

        /// <summary>
        /// New list of live buffs whose Effect_buff_type contains effectBuffType; never null.
        /// </summary>
        public List<IBattleBuff> GetAllSameBuffEffectType(int battleId, int effectBuffType)
        {
            List<IBattleBuff> result = new List<IBattleBuff>();
            List<IBattleBuff> buffs = this.GetAllBuffs(battleId);
            if (buffs == null)
            {
                return result;
            }

            for (int i = 0; i < buffs.Count; i++)
            {
                if (buffs[i].Destroyed)
                {
                    continue;
                }

                if (HasAny(buffs[i].CfgBattleBuff.Effect_buff_type, effectBuffType))
                {
                    result.Add(buffs[i]);
                }
            }
            return result;
        }

        public int GetSameBuffEffectTypeCount(int battleId, int effectBuffType)
        {
            return this.GetAllSameBuffEffectType(battleId, effectBuffType).Count;
        }

        /// <summary>
        /// Gathers matching live buffs from every actor GetSideActors returns for the side,
        /// concatenated in that actor order.
        /// </summary>
        public List<IBattleBuff> GetSideAllSameBasicEffectBuffType(BattleSideType side, BasicEffectType type)
        {
            List<IBattleBuff> result = new List<IBattleBuff>();
            List<IBattleActor> actors = Singleton<BattleActorControl>.instance.GetSideActors(side);
            for (int i = 0; i < actors.Count; i++)
            {
                var actor = actors[i];
                var tempSameBuffs = this.GetAllSameBasicEffectType(actor.BattleID, type);
                result = result.Concat(tempSameBuffs).ToList();
            }

            return result;
        }

        /// <summary>
        /// Count of the buffs collected above, so a buff on any actor of the side counts once.
        /// </summary>
        public int GetSideAllSameBasicEffectBuffCount(BattleSideType side, BasicEffectType type)
        {
            return this.GetSideAllSameBasicEffectBuffType(side, type).Count;
        }

        /// <summary>
        /// Unlike the two side methods above, this uses GetSideAliveActors. It returns each such
        /// actor that carries at least one live buff of the given basic effect type.
        /// </summary>
        public List<IBattleActor> GetAllActorsWithSameBasicEffectBuff(BasicEffectType basicEffectType, BattleSideType side)
        {
            var result = new List<IBattleActor>();
            List<IBattleActor> actors = Singleton<BattleActorControl>.instance.GetSideAliveActors(side);
            for (int i = 0; i < actors.Count; i++)
            {
                IBattleActor actor = actors[i];
                if (this.HasAnyBasicEffectBuff(actor.BattleID, basicEffectType))
                {
                    result.Add(actor);
                }
            }

            return result;
        }

        /// <summary>
        /// Adds up ExtraReleaseTimes from each live buff whose effect implements
        /// IBasicEffectExtraRelease; returns 0 when there are none. Example: two such buffs
        /// returning 1 and 2 give 3.
        /// </summary>
        public int GetExtraRelease(VOSkill VOSkill,  int battleID)
        {
            int count = 0;
            List<IBattleBuff> list;
            buffDic.TryGetValue(battleID, out list);

            if (list == null)
            {
                return count;
            }

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                if (buff.BasicEffect is IBasicEffectExtraRelease)
                {
                    count += (buff.BasicEffect as IBasicEffectExtraRelease).ExtraReleaseTimes(VOSkill, battleID);
                }
            }

            return count;
        }

        /// <summary>
        /// True as soon as any live buff's effect reports that it resists the given effect type.
        /// </summary>
        public bool IsResistSkill(int battleId, int basicEffecType)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(battleId, out list);

            if (list == null)
            {
                return false;
            }

            list = list.ToList();

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                if (buff.BasicEffect.IsResistSkillEffect(buff, basicEffecType))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// True when any live buff of the actor reports IsBlockSkill.
        /// </summary>
        public bool IsStrongCtr(int battleId)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(battleId, out list);
            if (list == null)
            {
                return false;
            }

            list = list.ToList();

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                if (buff.IsBlockSkill())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when any live buff of the actor reports IsInvincible.
        /// </summary>
        public bool IsUnbeDamage(int battleId)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(battleId, out list);
            if (list == null)
            {
                return false;
            }

            list = list.ToList();

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                if (buff.IsInvincible())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when any live buff of the actor reports IsSeal.
        /// </summary>
        public bool IsSeal(int battleId)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(battleId, out list);
            if (list == null)
            {
                return false;
            }

            list = list.ToList();

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                if (buff.IsSeal())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when the actor has a buff whose basic effect type is TheVoid.
        /// </summary>
        public bool IsVoid(int battleId)
        {
            List<IBattleBuff> list;

            this.buffDic.TryGetValue(battleId, out list);
            if (list == null)
            {
                return false;
            }

            list = list.ToList();
            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.BasicEffect.Type == BasicEffectType.TheVoid)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when a buff that belongs to this skill ID is currently freezing.
        /// </summary>
        public bool IsSkillFrozen(int battleId, int skillId)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(battleId, out list);
            if (list == null)
            {
                return false;
            }

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.CfgBattleBuff.Belong_skill == skillId && buff.IsFreezing())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Parameters are passed by ref so each buff effect can replace the skill, releaser,
        /// clicked target or target list; later buffs see the values the earlier ones left. The
        /// buff list is chosen from the releaser before the loop, so a replaced releaser does not
        /// change which buffs run.
        /// </summary>
        public void OnConfirmSkill(ref VOSkill voSkill, ref IBattleActor releaser, ref IBattleActor clickTarget, ref List<IBattleActor> targets)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(releaser.BattleID, out list);
            if (list == null)
            {
                return;
            }
            list = list.ToList();
            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                buff.BasicEffect.OnConfirmSkill(ref voSkill, ref releaser, ref clickTarget, ref targets);
            }
        }

        /// <summary>
        /// Runs only for effects BasicEffectControl counts as hurt effects, and notifies the live
        /// buffs on the target, not the releaser.
        /// </summary>
        public void OnTargetHurt(IBasicEffect basicEffect, VOSkill voSkill, IBattleActor releaser, IBattleActor target)
        {
            if (!Singleton<BasicEffectControl>.instance.IsHurtEffect(basicEffect))
            {
                return;
            }
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(target.BattleID, out list);
            if (list == null)
            {
                return;
            }
            list = list.ToList();
            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }
                buff.BasicEffect.OnTargetHurt(voSkill, releaser, target);
            }
        }

        /// <summary>
        /// Visits every actor in ascending battle ID order, taking a snapshot of each list. After
        /// each buff's end-of-turn hook, a buff with Turns &lt;= 0 is removed from the list of its
        /// own Target.
        /// </summary>
        public void OnAnyTurnEnd(IBattleActor releaser)
        {
            var keys = this.buffDic.Keys.ToList();
            keys.Sort();
            for (int i = 0; i < keys.Count; i++)
            {
                int battleId = keys[i];
                var list = this.buffDic[battleId].ToList();

                for (int j = 0; j < list.Count; j++)
                {
                    IBattleBuff buff = list[j];
                    if (buff.Destroyed)
                    {
                        continue;
                    }

                    buff.BasicEffect.OnAnyTurnEnd(buff, releaser);

                    if (buff.Turns <= 0)
                    {
                        this.RemoveBuff(buff.Target.BattleID, buff);
                    }
                }
            }
        }

        /// <summary>
        /// Broadcasts the finished skill and its damage result to every live buff on every actor,
        /// in ascending battle ID order; nothing is removed here.
        /// </summary>
        public void OnAnyAfterSkill(VOSkill voSkill, CaculateHurtResult hurtResult, IBattleActor releaser, IBattleActor target)
        {
            var keys = this.buffDic.Keys.ToList();
            keys.Sort();
            for (int i = 0; i < keys.Count; i++)
            {
                int battleId = keys[i];
                var list = this.buffDic[battleId].ToList();
                for (int j = 0; j < list.Count; j++)
                {
                    IBattleBuff buff = list[j];
                    if (buff.Destroyed)
                    {
                        continue;
                    }

                    buff.BasicEffect.OnAnyAfterSkill(voSkill, hurtResult, releaser, target);

                }
            }
        }

        /// <summary>
        /// Tells every live buff of every actor that an actor died, in ascending battle ID order.
        /// </summary>
        public void OnAnyActorDie(VOSkill voSkill, IBattleActor releaser, IBattleActor battleActor)
        {
            var keys = this.buffDic.Keys.ToList();
            keys.Sort();
            for (int i = 0; i < keys.Count; i++)
            {
                int battleId = keys[i];
                var list = this.buffDic[battleId].ToList();
                for (int j = 0; j < list.Count; j++)
                {
                    IBattleBuff buff = list[j];
                    if (buff.Destroyed)
                    {
                        continue;
                    }

                    buff.BasicEffect.OnAnyActorDie(voSkill, releaser, battleActor);
                }
            }
        }

        /// <summary>
        /// Reports HP the releaser lost through its own skill to the releaser's live buffs.
        /// </summary>
        public void OnSkillHP(Fix64 skillLostHp, IBattleActor releaser)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(releaser.BattleID, out list);
            if (list == null)
            {
                return;
            }

            list = list.ToList();

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                buff.BasicEffect.OnSkillHP(skillLostHp, releaser);
            }
        }

        /// <summary>
        /// Runs the damage through the target's live buffs in order, each receiving the previous
        /// buff's output. Example: if 100 goes in, the first buff returns 50 and the second returns
        /// 30, the result is 30. With no list the input comes back unchanged.
        /// </summary>
        public Fix64 OnAttackHP(Fix64 willLostHP, IBattleActor releaser, IBattleActor target)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(target.BattleID, out list);
            if (list == null)
            {
                return willLostHP;
            }

            list = list.ToList();

            for (int i = 0; i < list.Count; i++)
            {
            Debug.LogWarningFormat("-OnAttackHP- buff:{0} Destroyed:{1}", list[i].BasicEffect, list[i].Destroyed);
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                willLostHP = buff.BasicEffect.OnAttackHP(willLostHP, releaser);
                Debug.LogWarningFormat("OnAttackHP r:{0} t:{1} bs:{2}, hp:{3}", releaser.BattleID, target.BattleID, buff.BasicEffect, willLostHP.RawValue);
            }

            return willLostHP;
        }

        /// <summary>
        /// Same chained pass as OnAttackHP, for splash damage, using each effect's OnSputterHP.
        /// </summary>
        public Fix64 OnSputterHP(Fix64 willLostHP, IBattleActor releaser, IBattleActor target)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(target.BattleID, out list);
            if (list == null)
            {
                return willLostHP;
            }

            list = list.ToList();

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                willLostHP = buff.BasicEffect.OnSputterHP(willLostHP, releaser);
            }

            return willLostHP;
        }

        /// <summary>
        /// Returns false as soon as one live buff on the target rejects the incoming config; true
        /// if the target has no buffs or none object.
        /// </summary>
        public bool OnAddBuff(TDStruct.BattleSkillBuff buffAdd, IBattleActor target)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(target.BattleID, out list);

            if (list == null)
            {
                return true;
            }

            list = list.ToList();

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                if (!buff.BasicEffect.OnAddBuff(buffAdd))
                {
                    return false;
                }
            }

            return true;
        }

        // Buff计数
        public void OnTurnOver(IBattleActor Releaser)
        {
            // The global end-of-turn pass runs first. The snapshot below is taken after it, so
            // buffs removed there are already gone from the list; each remaining live buff of this
            // actor then counts its turn and is removed once Turns is 0 or below.
            this.OnAnyTurnEnd(Releaser);

            List<IBattleBuff> list;
            this.buffDic.TryGetValue(Releaser.BattleID, out list);
            if (list == null)
            {
                return;
            }

            list = list.ToList();

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                buff.OnTurnOver();

                if (buff.Turns <= 0)
                {
                    this.RemoveBuff(Releaser.BattleID, buff);
                }
            }
        }

        /// <summary>
        /// Runs each live buff's turn-start hook for this actor, then checks the actor's HP.
        /// </summary>
        public void OnTurnStart(IBattleActor battleActor)
        {
            List<IBattleBuff> list;
            this.buffDic.TryGetValue(battleActor.BattleID, out list);
            if (list == null)
            {
                return;
            }

            list = list.ToList();

            for (int i = 0; i < list.Count; i++)
            {
                IBattleBuff buff = list[i];
                if (buff.Destroyed)
                {
                    continue;
                }

                buff.OnTurnStart();
            }

            // HP is checked once after all buffs have run. If it is at or below zero, death is
            // handled with no skill or releaser, and the death animation is started as a
            // coroutine.
            if (battleActor.VOBattleActor.hp <= Fix64.Zero)
            {
                Singleton<BattleHurtsControl>.instance.DieTarget(null, null, battleActor);
                Singleton<BattleCoroutControl>.instance.Start(Singleton<BattleHurtsControl>.instance.DieTargetAnimate(null, battleActor));
            }
        }

        /// <summary>
        /// Logs every stored buff, destroyed ones included, in ascending battle ID order using each
        /// buff's ToString.
        /// </summary>
        public void PrintAllBuffs()
        {
            Debug.LogWarning("Print Buffs Start ---------- -------------- ");
            foreach (var obj in  buffDic) {
                for (int i = 0; i < obj.Value.Count; i++) {
                    Debug.LogWarning(obj.Value[i]);
                }
            }
            Debug.LogWarning("Print Buffs End  ---------- -------------- ");
        }

        /// <summary>
        /// Builds the same listing as one string, one buff per line; an empty map yields an empty
        /// string.
        /// </summary>
        public string GetAllBuffsInfo()
        {
            string result = string.Empty;
            foreach (var obj in  buffDic) {
                for (int i = 0; i < obj.Value.Count; i++) {
                    result = result + obj.Value[i] + "\n";
                }
            }

            return result;
        }
    }
}
