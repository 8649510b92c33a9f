/*
 * Keeps every battle actor in a dictionary sorted by battle ID, and is the single place where
 * actors are created, replaced, removed and looked up. Init must run once to create the
 * dictionary. Reset then builds a root GameObject, spawns the left team and the first right wave,
 * and starts a coroutine that calls Update on each actor every frame. NextRightRound removes the
 * right side and spawns the next wave. The many queries work on a snapshot list and filter it by
 * side, hp, position or type. Clear destroys all actors and sets battleInfo to null, so Reset must
 * run again before anything that reads it.
 */
using UnityEngine;
using System.Collections;
using TDStruct;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;
using System;
using Battle;
namespace Battle
{
    /// <summary>
    /// 与角色相关的接口
    /// </summary>
    class BattleActorControl : Singleton<BattleActorControl>
    {
        //所有角色
        //Key:角色的战斗ID，Value:角色
        private SortedDictionary<int, IBattleActor> battleActors;
        /// <summary>
        /// Next battle ID to hand out. PVE actors always draw from it. Server battles draw from it
        /// only when isAutoBattleID is true, after Reset has moved it past every listed actor.
        /// Example: 3 left actors and waves of 2 and 4 give a first auto ID of 9.
        /// </summary>
        private int battleActorIDIndex;
        private BattleInfo battleInfo;
        /// <summary>
        /// Index into actorInfosRightList of the right wave now on the field.
        /// </summary>
        public int currentBattleRoundIndex
        {
            get;
            private set;
        }
        /// <summary>
        /// Length of the current right wave list, null entries included. AddActors uses the same
        /// count as the right-side layout size.
        /// </summary>
        public int CurrentRightSidePosCount
        {
            get;
            private set;
        }
        /// <summary>
        /// Parent for actor and effect objects. It is created by Reset and destroyed by Clear.
        /// </summary>
        public GameObject BattleActorsRoot
        {
            get;
            private set;
        }

        public BattleActorControl()
        {

        }

        /// <summary>
        /// Must run before Reset, which fills this dictionary. Clear empties the dictionary but
        /// keeps it, so Reset can follow Clear without calling Init again.
        /// </summary>
        public void Init()
        {
			battleActors = new SortedDictionary<int, IBattleActor>();
        }

        /// <summary>
        /// battleInfo is assigned before AddActors because IsServerActor reads
        /// battleInfo.battleType. actorInfosRightList must hold at least one wave, because wave 0
        /// is read directly.
        /// </summary>
        public void Reset(BattleInfo battleInfo)
        {
            BattleActorsRoot = new GameObject("[BattleActors]");
            currentBattleRoundIndex = 0;
            this.battleInfo = battleInfo;
			battleActorIDIndex = 0;


            AddActors(battleInfo.actorInfosLeft, BattleSideType.Left);
            CurrentRightSidePosCount = battleInfo.actorInfosRightList[currentBattleRoundIndex].Count;
            AddActors(battleInfo.actorInfosRightList[currentBattleRoundIndex], BattleSideType.Right);
            
            // Writes back into the shared BattleInfo object, so other readers see the first wave's
            // size.
            battleInfo.rightPosCount = battleInfo.actorInfosRightList[currentBattleRoundIndex].Count;
            
            //服务器战斗
            if(IsServerActor())
            {
                //计算怪物ID，从左边的战斗人员开始算起
                battleActorIDIndex += battleInfo.actorInfosLeft.Count;
                for (int i = 0; i < battleInfo.actorInfosRightList.Count; i++)
                {
                    battleActorIDIndex += battleInfo.actorInfosRightList[i].Count;
                }
            }
            // Starts the per-frame update loop, which keeps running through later waves.
            Singleton<BattleCoroutControl>.instance.Start(UpdateActors());
        }

        /// <summary>
        /// Pairs the free left positions with NPC infos in list order and stops when either list
        /// runs out. Example: free positions [3,4] and three NPCs put NPC 0 at 3 and NPC 1 at 4;
        /// the third NPC is not spawned. In server battles an NPC keeps the battle_id from its
        /// info, because auto IDs are off.
        /// </summary>
        public void AddNPCs()
        {
            if(battleInfo.actorInfosNPC == null)
            {
                return;
            }
            List<int> posies = Singleton<BattleSceneControl>.instance.GetPosesRemain(BattleSideType.Left);
            for (int i = 0; i < posies.Count; i++)
            {
                if(battleInfo.actorInfosNPC.Count <= i)
                {
                    return;
                }
                int leftPos = posies[i];
                AddActor(battleInfo.actorInfosNPC[i], BattleConsts.POS_TOTAL_LEFT, leftPos , false);
            }
        }

        /// <summary>
        /// Walks the direct children of the root and maps each one back to an actor. Effect objects
        /// map to no actor and are skipped. Dead monsters are skipped in both directions, so they
        /// are never shown again. exceptor must not be null.
        /// </summary>
        public void ShowOrHideActorsExcept(IBattleActor exceptor, bool isShow)
        {
            int childCount = BattleActorsRoot.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                Transform child = BattleActorsRoot.transform.GetChild(i);
                if (child != exceptor.gameobject.transform)
                {
                    IBattleActor actor = TryGetActorByGameObject(child.gameObject);
                    if (actor != null)
                    {
                        if(actor.VOBattleActor.hp <= Fix64.Zero && actor is BattleActorMonster)
                        {
                            continue;
                        }
                        if(isShow)
                        {
                            actor.Show( false);
                            actor.ShowEffects(true);
                        }else
                        {
                            actor.Hide( false);
                            actor.ShowEffects(false);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Runs once per frame and visits actors in ascending battle ID order.
        /// </summary>
        private IEnumerator UpdateActors()
        {
            while (true)
            {
                foreach (var item in battleActors)
                {
                    item.Value.Update();
                }
                yield return null;
            }
        }

        /// <summary>
        /// Example: with 3 waves, index 1 gives 2 &lt; 3, so true; index 2 gives false.
        /// </summary>
        public bool HasNextRightRound()
        {
            return currentBattleRoundIndex + 1 < battleInfo.actorInfosRightList.Count;
        }

        /// <summary>
        /// The right side is cleared before the index advances. When no wave is left, the right
        /// side stays empty.
        /// </summary>
        public void NextRightRound()
        {
            ClearLastRightRound();
            currentBattleRoundIndex++;
            if (currentBattleRoundIndex < battleInfo.actorInfosRightList.Count)
            {
                CurrentRightSidePosCount = battleInfo.actorInfosRightList[currentBattleRoundIndex].Count;
                AddActors(battleInfo.actorInfosRightList[currentBattleRoundIndex], BattleSideType.Right);
            }
        }

        /// <summary>
        /// Takes a copied list first, because RemoveActor changes the dictionary. Every right-side
        /// actor is removed, including ones added by replacement.
        /// </summary>
        private void ClearLastRightRound()
        {
            List<IBattleActor> sideActors = GetSideActors(BattleSideType.Right);
            for (int i = 0; i < sideActors.Count; i++)
            {
                RemoveActor(sideActors[i].BattleID);
            }
        }

        /// <summary>
        /// The ID must exist. For an unknown ID the lookup returns null, Remove does nothing, and
        /// actor.Clear() throws a NullReferenceException.
        /// </summary>
        public void RemoveActor(int battleId)
        {
            IBattleActor actor = GetActorByBattleId(battleId);
            battleActors.Remove(battleId);
            actor.Clear();
        }

        /// <summary>
        /// The new actor takes over the old actor's battle ID, original position and posIndex, so
        /// lookups by ID now return it. Its side comes from actorInfo, not from the replaced actor.
        /// </summary>
        public IBattleActor ReplaceActor(BattleActorInfo actorInfo, int battleId)
        {
            IBattleActor from = GetActorByBattleId(battleId);
            Vector3 pos = from.VOBattleActor.orgPos;
            int posIndex = from.VOBattleActor.posIndex;
            RemoveActor(battleId);

            IBattleActor toActor = CreateBattleActor(actorInfo, pos, battleId, posIndex);
			battleActors.Add(battleId, toActor);

            return toActor;
        }

		/// <summary>
		/// Changes only the left list stored in battleInfo. Actors already spawned are untouched.
		/// </summary>
		public void RemoveBattleActorInfo(BattleActorInfo actorInfo)
		{
            battleInfo.actorInfosLeft.Remove(actorInfo);
		}

        /// <summary>
        /// Puts the new info into the same slot, so the left team order stays the same. Nothing
        /// changes when actorInfoOrg is not in the list.
        /// </summary>
        public void ReplaceBattleActorInfo(BattleActorInfo actorInfo, BattleActorInfo actorInfoOrg)
        {
            int index = battleInfo.actorInfosLeft.FindIndex((BattleActorInfo battleActorInfo) => {
                    return battleActorInfo == actorInfoOrg;
            });
            if(index >= 0)
            {
                battleInfo.actorInfosLeft.RemoveAt(index);
                battleInfo.actorInfosLeft.Insert(index, actorInfo);
            }
        }

        /// <summary>
        /// The left side uses the fixed POS_TOTAL_LEFT layout; the right side's layout size is the
        /// wave length. A null entry is skipped but still uses up its index. Example: right list
        /// [a, null, b] gives a layout of 3, with a at 0 and b at 2.
        /// </summary>
        public void AddActors(List<BattleActorInfo> actorInfos, BattleSideType battleSide)
        {
            int poseTotal = battleSide == BattleSideType.Left ? BattleConsts.POS_TOTAL_LEFT : actorInfos.Count;
            for (int i = 0; i < actorInfos.Count; i++)
            {
                if(actorInfos[i] == null)
                {
                    continue;
                }
                if (IsServerActor())
                {
                    AddActor(actorInfos[i], poseTotal, i, false);
                }
                else
                {
                    AddActor(actorInfos[i], poseTotal, i, false);
                }
            }
        }

        /// <summary>
        /// First removes any actor already on the same side and posIndex, so each slot holds one
        /// actor. The scene turns (poseTotal, posIndex, side) into a world position. The battle
        /// type then picks how the ID is assigned.
        /// </summary>
        public IBattleActor AddActor(BattleActorInfo actorInfo, int poseTotal, int posIndex, bool isAutoBattleID = false)
        {
            IBattleActor existIBattleActor = GetActorBySidePosIndex(actorInfo.side, posIndex);
            if(existIBattleActor != null)
            {
                RemoveActor(existIBattleActor.BattleID);
            }
            float[] pos = Singleton<BattleSceneControl>.instance.GetPos(poseTotal, posIndex, actorInfo.side);
            Vector3 position = BattleHelper.PosToVector3(pos);
            if(IsServerActor())
            {
                return AddActorPVP(actorInfo, position, posIndex, isAutoBattleID);
            }
            else
            {
                return AddActorPVE(actorInfo, position, posIndex);
            }
        }

        /// <summary>
        /// Battle types listed here take IDs from the data; every other type counts IDs locally.
        /// Needs battleInfo, so it is valid only between Reset and Clear.
        /// </summary>
        public bool IsServerActor()
        {
            if(battleInfo.battleType == BattleType.PVP_Test 
                || battleInfo.battleType == BattleType.PVP_Offline
                || battleInfo.battleType == BattleType.Dungeon_Battle 
                || battleInfo.battleType == BattleType.PVP_Online 
                || battleInfo.battleType == BattleType.Record
                || battleInfo.battleType == BattleType.PVP_Recast
                || battleInfo.battleType == BattleType.PVP_Trial
            )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses actorInfo.battle_id unless auto IDs are requested. A duplicate ID makes
        /// Dictionary.Add throw an ArgumentException.
        /// </summary>
        public IBattleActor AddActorPVP(BattleActorInfo actorInfo, Vector3 pos, int posIndex, bool isAutoBattleID)
        {
            int battleId = actorInfo.battle_id;
            if(isAutoBattleID)
            {
                battleId = battleActorIDIndex;
				battleActorIDIndex++;                
            }

            IBattleActor actor = CreateBattleActor(actorInfo, pos, battleId, posIndex);
            battleActors.Add(actor.BattleID, actor);

            return actor;
        }

        /// <summary>
        /// IDs follow spawn order: left first, then each right wave. Example: 3 left and 2 right
        /// actors give IDs 0–2 and 3–4, and the next wave starts at 5. The counter advances only
        /// after Add succeeds.
        /// </summary>
        public IBattleActor AddActorPVE(BattleActorInfo actorInfo, Vector3 pos, int posIndex)
        {
            IBattleActor actor = CreateBattleActor(actorInfo, pos, battleActorIDIndex, posIndex);

            battleActors.Add(actor.BattleID, actor);
            battleActorIDIndex++;

            return actor;
        }
        
        /// <summary>
        /// Builds the actor's VOBattleActor from the battle info and the BattleActorConfig row. It
        /// then creates the class that matches the actor type and calls Reset on it with this data.
        /// </summary>
        private IBattleActor CreateBattleActor(BattleActorInfo actorInfo, Vector3 pos, 
        int battleId, int posIndex)
        {
            TDStruct.BattleActor cfgBactActor = Singleton<BattleActorConfig>.instance.Get(actorInfo.battleCfgId);

            BattleAttribInfo battleAttribInfo = actorInfo.attribInfo;
            
            VOBattleActor voActor = new VOBattleActor();
            voActor.posIndex = posIndex;
            voActor.battleActorInfo = actorInfo;
            voActor.battleId = battleId;
            voActor.orgPos = pos;
            voActor.level = battleAttribInfo.Level;
            voActor.side = actorInfo.side;
            voActor.battleCfgId = actorInfo.battleCfgId;
            //战场真实血量
            voActor.hpShow = battleAttribInfo.curHp;
            //继承最大血量
            voActor.hpMax = battleAttribInfo.hp;
            // 为了UI血条效果，先给个初始值
            voActor.hp = voActor.hpShow;
            voActor.speed = new Fix64((int)(long)actorInfo.attribInfo.speed);
            voActor.cfgBattleActor = cfgBactActor;
            voActor.AB = actorInfo.AB;
            voActor.Model = actorInfo.Model;
            voActor.Icon = actorInfo.icon;
            voActor.chushouIcon = actorInfo.chushouIcon;
            
            
            voActor.attribInfo = battleAttribInfo;
            
            SetActorSkill(voActor, actorInfo);
            
            IBattleActor battleActor = GetNewBattleActor(actorInfo);
            battleActor.Reset(voActor);

            return battleActor;
        }

        /// <summary>
        /// Creates one VOSkill per skill ID, in the same order.
        /// </summary>
        private void SetActorSkill(VOBattleActor voActor, BattleActorInfo actorInfo)
        {
            voActor.skills = new List<VOSkill>();
            for (int j = 0; j < actorInfo.skillIds.Count; j++)
            {
                VOSkill skillInfo = Singleton<BattleSkillControl>.instance.GetVOSkill(actorInfo.skillIds[j]);
                voActor.skills.Add(skillInfo);
            }
        }

        /// <summary>
        /// Dead actors can also be picked. Returns null when the side has no actors.
        /// </summary>
        public IBattleActor GetOneRandomActor(BattleSideType side)
        {
            List<IBattleActor> sideActors = GetSideActors(side);
            if (sideActors.Count > 0)
            {
                return Singleton<BattleRandom>.instance.GetRandomList<IBattleActor>(sideActors);
            }
            return null;
        }

        /// <summary>
        /// Matches on info id and actorType, not on battle ID. The first match in battle ID order
        /// wins.
        /// </summary>
        public IBattleActor GetActorByActorInfo(BattleActorInfo battleActorInfo)
        {
            List<IBattleActor> allActors = GetAllActors();
            for (int i = 0; i < allActors.Count; i++)
            {
                BattleActorInfo info = allActors[i].VOBattleActor.battleActorInfo;
                if (info.id == battleActorInfo.id && info.actorType == battleActorInfo.actorType)
                {
                    return allActors[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Unknown IDs add null entries, so the result is the same length as the input.
        /// </summary>
        public List<IBattleActor> GetActorsByBattleIds(List<int> battleIds)
        {
            List<IBattleActor> actors = new List<IBattleActor>();
            for (int i = 0; i < battleIds.Count; i++)
            {
                actors.Add(GetActorByBattleId(battleIds[i]));
            }
            return actors;
        }

        /// <summary>
        /// Returns null when no actor has that ID.
        /// </summary>
        public IBattleActor GetActorByBattleId(int battleId)
        {
            IBattleActor battleActor;
            battleActors.TryGetValue(battleId, out battleActor);
            return battleActor;
        }

        public List<IBattleActor> GetActorByActorType(BattleSideType side, BattleActorType actorType)
        {
            List<IBattleActor> actors = new List<IBattleActor>();
            List<IBattleActor> sideActors = GetSideActors(side);
            foreach (var item in sideActors)
            {
                if (item.VOBattleActor.battleActorInfo.actorType == actorType)
                {
                    actors.Add(item);
                }
            }
            return actors;
        }

        /// <summary>
        /// Asks the scene for the slot in front of target's original position, then finds whichever
        /// actor stands exactly there.
        /// </summary>
        public IBattleActor GetMyFrontSideActor(IBattleActor target)
        {
            BattleSideType battleSide = target.VOBattleActor.side;
            Vector3 pos = Singleton<BattleSceneControl>.instance.GetFrontPos(target.VOBattleActor.orgPos, target.VOBattleActor.side);
            IBattleActor battleActor = GetBattleActorByPos(pos);
            return battleActor;
        }

        /// <summary>
        /// The result follows battle ID order, not the order of poses.
        /// </summary>
        public List<IBattleActor> GetActorByPoses(List<int> poses, BattleSideType side)
        {
            List<IBattleActor> actors = new List<IBattleActor>();
            List<IBattleActor> sideActors = GetSideActors(side);
            for (int i = 0; i < sideActors.Count; i++)
            {
                if (poses.IndexOf(sideActors[i].VOBattleActor.posIndex ) >= 0)
                {
                    actors.Add(sideActors[i]);
                }
            }
            return actors;
        }

        /// <summary>
        /// Dead actors are counted too.
        /// </summary>
        public int CountActorInBattle(BattleSideType side, BattleActorType actorType)
        {
            int count = 0;
            List<IBattleActor> sideActors = GetSideActors(side);
            foreach (var item in sideActors)
            {
                if (item.VOBattleActor.battleActorInfo.actorType == actorType)
                {
                    count++;
                }
            }
            return count;
        }

        public void TryGetActorById(int battleId, out IBattleActor battleActor)
        {
            battleActors.TryGetValue(battleId, out battleActor);
        }

        /// <summary>
        /// Linear search over all actors. Returns null when no actor owns go.
        /// </summary>
        public void TryGetActorByGameObject(GameObject go, out IBattleActor battleActor)
        {
            List<IBattleActor> allActors = GetAllActors();
            for (int i = 0; i < allActors.Count; i++)
            {
                if (allActors[i].gameobject == go)
                {
                    battleActor = allActors[i];
                    return;
                }
            }
            battleActor = null;
        }

        public IBattleActor TryGetActorByGameObject(GameObject go)
        {
            IBattleActor battleActor;
            this.TryGetActorByGameObject(go, out battleActor);
            return battleActor;
        }

        /// <summary>
        /// Also true when the side has no actors at all, because removed actors are no longer in
        /// the dictionary.
        /// </summary>
        public bool isOneSideAllDead(BattleSideType battleSide)
        {
            List<IBattleActor> allActors = GetAllActors();
            for (int i = 0; i < allActors.Count; i++)
            {
                IBattleActor actor = allActors[i];
                if (actor.VOBattleActor.side == battleSide && actor.VOBattleActor.hp > Fix64.Zero)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same test as isOneSideAllDead, but the actor with battleIdEx is ignored.
        /// </summary>
        public bool IsOneSideAllDeadEx(BattleSideType battleSide, int battleIdEx)
        {
            List<IBattleActor> allActors = GetAllActors();
            for (int i = 0; i < allActors.Count; i++)
            {
                IBattleActor actor = allActors[i];
                if (actor.VOBattleActor.side == battleSide && actor.VOBattleActor.battleId != battleIdEx 
                    && actor.VOBattleActor.hp > Fix64.Zero)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns a new list each call, so callers may add or remove actors while they walk it.
        /// </summary>
        public List<IBattleActor> GetAllActors()
        {
            return battleActors.Values.ToList();
        }

        /// <summary>
        /// Alive means hp &gt; 0. Void buffs are not checked here, unlike GetSideAliveActors.
        /// </summary>
        public List<IBattleActor> GetAllAliveActors()
        {
            List<IBattleActor> allActors = GetAllActors();
            List<IBattleActor> aliveActors = new List<IBattleActor>();
            for (int i = 0; i < allActors.Count; i++)
            {
                if(allActors[i].VOBattleActor.hp > Fix64.Zero)
                {
                    aliveActors.Add(allActors[i]);
                }
            }
            return aliveActors;
        }

        /// <summary>
        /// Returns the first actor in battle ID order whose config Actor_type equals 1, or null.
        /// </summary>
        public IBattleActor GetSideMajorActor(BattleSideType battleSide)
        {
            List<IBattleActor> sideActors = GetSideActors(battleSide);
            for (int i = 0; i < sideActors.Count; i++)
            {
                IBattleActor actor = sideActors[i];
                int actorType = actor.VOBattleActor.cfgBattleActor.Actor_type;
                if(actorType == 1)
                {
                    return actor;
                }
            }
            return null;
        }

        public List<IBattleActor> GetSideActors(BattleSideType battleSide)
        {
            List<IBattleActor> allActors = GetAllActors();
            List<IBattleActor> actors = new List<IBattleActor>();
            for (int i = 0; i < allActors.Count; i++)
            {
                if (allActors[i].VOBattleActor.side == battleSide)
                {
                    actors.Add(allActors[i]);
                }
            }
            return actors;
        }

        public List<BattleActorInfo> GetSideActorInfos(BattleSideType battleSide)
        {
            List<IBattleActor> allActors = GetAllActors();
            List<BattleActorInfo> actors = new List<BattleActorInfo>();
            for (int i = 0; i < allActors.Count; i++)
            {
                if (allActors[i].VOBattleActor.side == battleSide)
                {
                    actors.Add(allActors[i].VOBattleActor.battleActorInfo);
                }
            }
            return actors;
        }

        /// <summary>
        /// Also leaves out actors that BattleBuffsControl reports as void.
        /// </summary>
        public List<IBattleActor> GetSideAliveActors(BattleSideType battleSide)
        {
            List<IBattleActor> allActors = GetAllActors();
            List<IBattleActor> actors = new List<IBattleActor>();
            for (int i = 0; i < allActors.Count; i++)
            {
                if (allActors[i].VOBattleActor.side == battleSide && allActors[i].VOBattleActor.hp > Fix64.Zero && 
                    !Singleton<BattleBuffsControl>.instance.IsVoid(allActors[i].BattleID))
                {
                    actors.Add(allActors[i]);
                }
            }
            return actors;
        }

        /// <summary>
        /// battleActor must not be null; its BattleID is left out of the result.
        /// </summary>
        public List<IBattleActor> GetSideAliveActorsEx(BattleSideType battleSide, IBattleActor battleActor)
        {
            List<IBattleActor> allActors = GetAllActors();
            List<IBattleActor> actors = new List<IBattleActor>();
            for (int i = 0; i < allActors.Count; i++)
            {
                if (allActors[i].VOBattleActor.side == battleSide && allActors[i].VOBattleActor.hp > Fix64.Zero 
                && allActors[i].BattleID != battleActor.BattleID && !Singleton<BattleBuffsControl>.instance.IsVoid(allActors[i].BattleID))
                {
                    actors.Add(allActors[i]);
                }
            }
            return actors;
        }
        

        /// <summary>
        /// Dead means hp &lt;= 0, so these actors are still in the dictionary.
        /// </summary>
        public List<IBattleActor> GetSideDeadActors(BattleSideType battleSide)
        {
            List<IBattleActor> allActors = GetAllActors();
            List<IBattleActor> actors = new List<IBattleActor>();
            for (int i = 0; i < allActors.Count; i++)
            {
                if (allActors[i].VOBattleActor.side == battleSide && allActors[i].VOBattleActor.hp <= Fix64.Zero)
                {
                    actors.Add(allActors[i]);
                }
            }
            return actors;
        }
        
        /// <summary>
        /// Unity's Vector3 == compares with a small tolerance. Only orgPos is checked, not the
        /// current transform position.
        /// </summary>
        public IBattleActor GetBattleActorByPos(Vector3 pos)
        {
            List<IBattleActor> allActors = GetAllActors();
            for (int i = 0; i < allActors.Count; i++)
            {
                IBattleActor actor = allActors[i];
                if (actor.VOBattleActor.orgPos == pos)
                {
                    return actor;
                }
            }
            return null;
        }

        /// <summary>
        /// AddActor relies on this lookup to clear a slot before filling it.
        /// </summary>
        public IBattleActor GetActorBySidePosIndex(BattleSideType side, int posIndex)
        {
            List<IBattleActor> sideActors = GetSideActors(side);
            for (int i = 0; i < sideActors.Count; i++)
            {
                if ( sideActors[i].VOBattleActor.posIndex == posIndex)
                {
                    return sideActors[i];
                }
            }
			return null;
        }

		/// <summary>
		/// Any type other than Major or Monster logs a warning and becomes a BattleActorPlayer.
		/// </summary>
		private IBattleActor GetNewBattleActor(BattleActorInfo actorInfo)
		{
            switch (actorInfo.actorType)
            {
                case BattleActorType.Major:
					return new BattleActorPlayer();
                case BattleActorType.Monster:
                    return new BattleActorMonster();
                default:
                    Debug.LogWarningFormat("Unknown BattleActorType{0} use BattleActorPlayer instead", actorInfo.actorType);
					return new BattleActorPlayer();
            }
		}

        /// <summary>
        /// Returns the first right-side actor marked Boss, or null.
        /// </summary>
        public IBattleActor GetBoss()
        {
            List<IBattleActor> monsters = GetSideActors(BattleSideType.Right);
            for (int i = 0; i < monsters.Count; i++)
            {
                IBattleActor monster = monsters[i];
                if(monster.VOBattleActor.battleActorInfo.monsterType == BattleMonsterType.Boss)
                {
                    return monster;
                }
            }
            return null;
        }

        public List<IBattleActor> GetNPCs()
        {
            List<IBattleActor> npcs = new List<IBattleActor>();
            List<IBattleActor> monsters = GetSideActors(BattleSideType.Left);
            for (int i = 0; i < monsters.Count; i++)
            {
                IBattleActor monster = monsters[i];
                if(monster.VOBattleActor.battleActorInfo.is_npc)
                {
                    npcs.Add(monster);
                }
            }
            return npcs;
        }

        /// <summary>
        /// Checks the configured NPC list, not whether NPCs have been spawned.
        /// </summary>
        public bool hasNPC()
        {
            return battleInfo.actorInfosNPC != null && battleInfo.actorInfosNPC.Count > 0;
        }

        /// <summary>
        /// Every actor object on the side needs a BoxCollider; otherwise GetComponent returns null
        /// and the assignment throws.
        /// </summary>
        public void EnableCollideActors(bool enabled, BattleSideType side)
        {
			List<IBattleActor> actors = GetSideActors(side);
            foreach(IBattleActor actor in actors)
			{
                actor.gameobject.GetComponent<BoxCollider>().enabled = enabled;
			}
        }

		/// <summary>
		/// Each actor is cleared before the dictionary is emptied. After this, battleInfo is null,
		/// so IsServerActor, AddNPCs and the round methods need a new Reset.
		/// </summary>
		public void Clear()
		{
            foreach (var item in battleActors)
            {
                item.Value.Clear();
            }
            battleActors.Clear();
            battleActorIDIndex = 0;
            battleInfo = null;
            
            BattleHelper.Destroy(BattleActorsRoot);
            BattleActorsRoot = null;
        }
    }

}
