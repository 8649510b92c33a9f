/*
 * Singleton that drives skill choice and release checks. It builds VOSkill objects from the config
 * tables and picks a skill by priority, at random, or as the first one that costs no energy. It
 * decides whether a skill can be used by checking type, HP cost, seal, energy and cooldown, and
 * then whether any target can be found through BattleTargetControl. It also manages cooldowns:
 * SetSkillCDAfterRelease sets them and ReduceSKillCDS counts them down. Bullet and facing
 * destinations are resolved through the location table kept on AbsBattleActorSkill.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace Battle
{
	class BattleSkillControl:Singleton<BattleSkillControl>
	{
        public BattleSkillControl()
		{
		}

        /// <summary>
        /// Looks the actor up by battle id and returns the first of its skills whose VOSkill.id
        /// matches, or null when none does.
        /// </summary>
        public VOSkill GetSkil(int skillId ,int BattleID)
        {
           IBattleActor actor= Singleton<BattleActorControl>.instance.GetActorByBattleId(BattleID);
           List<VOSkill> skills= actor.VOBattleActor.skills;//此角色的技能列表
           for (int i = 0; i < skills.Count; i++)
           {

               if (skills[i].id==skillId)
               {
                   return skills[i];
               }
           }
           return null;
        }

        /// <summary>
        /// 技能初始化
        /// </summary>
        public VOSkill GetVOSkill(int id)
        {
            // Bullet, super-skill and camera configs are only filled when the extra skill config
            // exists; otherwise they stay unset.
            VOSkill voSkill = new VOSkill();

            TDStruct.BattleSkill cfgSkill = Singleton<BattleSkillConfig>.instance.Get(id);

            TDStruct.BattleSkillEx cfgSkillEx = Singleton<BattleSkillExConfig>.instance.Get(cfgSkill.Skillex_id);
            if (cfgSkillEx != null)
            {
                TDStruct.BattleSkillBulletEx cfgBulletEx = Singleton<BattleSkillBulletExConfig>.instance.Get(cfgSkillEx.Bullet_id) ;
                TDStruct.BattleSuperSkillEx cfgSuperSkillEx = Singleton<BattleSuperSkillExConfig>.instance.Get(cfgSkill.Super_skillex_id);

                TDStruct.BattleCamera cfgCamera = Singleton<BattleCameraConfig>.instance.Get(cfgSkillEx.Camera_id);

                voSkill.cfgBulletEx = cfgBulletEx;
                voSkill.cfgSuperSkillEx = cfgSuperSkillEx;
                voSkill.cfgCamera = cfgCamera;
            }

            voSkill.cfgSkill = cfgSkill;
            voSkill.cfgSkillEx = cfgSkillEx;

            // A new skill starts with its configured initial cooldown, so it may be locked out
            // from the first turn.
            voSkill.cd = cfgSkill.Init_cd;
            voSkill.id = id;

            return voSkill;
        }

        public bool IsHealSkill(VOSkill voSkill)
        {
            // A skill counts as healing exactly when its Target_hp threshold is positive;
            // PickPercentHPTarget uses the same value.
            return voSkill.cfgSkill.Target_hp >0;
        }

		/// <summary>
		/// 自动选择目标,用于AI
		/// </summary>
		public List<IBattleActor> AutoSelectTarget(VOSkill voSkill, SkillAutoPickType pickType, IBattleActor releaser, IBattleActor focusTarget)
		{
            // The candidate pool comes from Atk_side (whose side, alive or dead); the switch below
            // narrows it by Target_type.
            List<IBattleActor> targets = Singleton<BattleTargetControl>.instance.GetTargetsByAtkType(releaser, voSkill);
            if (targets.Count <= 0)
            {
                return new List<IBattleActor>();
            }

            switch ((SkillTargetType)voSkill.cfgSkill.Target_type)
            {
                case SkillTargetType.All:
                    return targets;

                case SkillTargetType.Some:
                    // Take returns fewer than Target_count when the pool is smaller, and never
                    // more.
                    return targets.Take(voSkill.cfgSkill.Target_count).ToList();

                case SkillTargetType.Single:
                case SkillTargetType.SingleDeath:
                case SkillTargetType.SingleRandom:
                    // A live focus target overrides auto-picking only for Left-side releasers;
                    // Right-side actors always auto-pick.
                    if (focusTarget != null && 
                        focusTarget.VOBattleActor.hp > Fix64.Zero && 
                        releaser.VOBattleActor.side == BattleSideType.Left)///focused target first
                    {
                        return new List<IBattleActor>() { focusTarget };
                    }
                    IBattleActor autoPickTarget = Singleton<BattleTargetControl>.instance.AutoPickSingleTarget(voSkill, pickType, targets);
                    if (autoPickTarget == null)
                    {
                        // A pick can come back null, for example when no one is under the HP
                        // threshold; that becomes an empty list so callers can test Count.
                        return new List<IBattleActor>();
                    }
                    return new List<IBattleActor>() { autoPickTarget };

                default:
                    // An unknown Target_type is logged and ends in the null return below, not an
                    // empty list.
                    Debug.LogError(string.Empty);
                    break;
            }

            return null;
		}

        /// <summary>
        /// 获取最后一个技能.
        /// </summary>
        public VOSkill GetLastSkill(IBattleActor battleActor)
        {
            // Returns the actor's skill at the highest index; an empty skill list throws
            // ArgumentOutOfRangeException.
            List<VOSkill> skilllist = battleActor.VOBattleActor.skills.ToList();
            return battleActor.VOBattleActor.skills[skilllist.Count -1 ];
        }

		/// <summary>
		/// 根据技能优先级查找能够释放的技能返回
		/// </summary>
		public VOSkill GetPrioritySkill (IBattleActor releaser , IBattleActor focusTarget)
		{
            // Sorting a copy leaves the actor's own skill order unchanged.
            List<VOSkill> skillsByPriority = releaser.VOBattleActor.skills.ToList();
            skillsByPriority.Sort(delegate (VOSkill voSkill1, VOSkill voSkill2)
            {
                if (voSkill1.cfgSkill.Id == voSkill2.cfgSkill.Id)
                {
                    return 0;
                }
                if (voSkill1.cfgSkill.Skill_priority == voSkill2.cfgSkill.Skill_priority)
                {
                    // Two different skills with equal priority are ordered by a coin flip, so the
                    // choice among them varies from call to call.
                    return UnityEngine.Random.Range(0f, 1f) > 0.5f ? -1 : 1;
                }

                
                // Higher Skill_priority sorts first.
                return voSkill1.cfgSkill.Skill_priority > voSkill2.cfgSkill.Skill_priority ? -1 : 1;
            });

            // Seal state is read once and shared by every check in the loop.
            bool isSeal = Singleton<BattleBuffsControl>.instance.IsSeal(releaser.BattleID);
            for (int i = 0; i < skillsByPriority.Count; i++)
            {
                if (IsSkillReleasable(skillsByPriority[i], releaser,isSeal,focusTarget))
                {
                    return skillsByPriority[i];
                }
            }
          
            return null;
		}

        /// <summary>
        /// 随机选取一个没有CD的主动技能
        /// </summary>
        public VOSkill GetRandomSkill(IBattleActor battleActor)
        {
            List<VOSkill> skilllist = battleActor.VOBattleActor.skills.ToList();

            // Walks backwards so RemoveAt does not shift entries that have not been checked yet.
            for (int i = skilllist.Count - 1; i >= 0; i--)
            {
                // Keeps only skills of type 1 whose cooldown has reached 0.
                if (skilllist[i].cfgSkill.Skill_type != 1 || skilllist[i].cd > 0)
                {
                    skilllist.RemoveAt(i);
                }
            }
            int size = skilllist.Count;
            if (size == 0)
            {
                return null;
            }
            // The integer Range excludes its maximum, so the index falls in 0..size-1.
            int randomIndex = UnityEngine.Random.Range(0, size);

            return skilllist[randomIndex];
        }

        /// <summary>
        /// 随机选取一个不消耗灵火的CD（释放小招）
        /// </summary>
        public VOSkill GetNoLinghuoCDSkill(IBattleActor battleActor)
        {
            // Returns the first match in list order, not a random one: a type-1 skill with no
            // energy cost and no cooldown left.
            for (int i = 0; i < battleActor.VOBattleActor.skills.Count; ++i)
            {
                VOSkill skill = battleActor.VOBattleActor.skills[i];
                if (skill.cfgSkill.Energy <= 0 && skill.cd <= 0 && skill.cfgSkill.Skill_type == 1)
                {
                    return skill;
                }
            }

            return null;
        }
		public Vector3 GetBulletDestination (VOSkill voSkill , IBattleActor releaser , List<IBattleActor> targets)
		{
            TDStruct.BattleSkillBulletEx cfgBulletEx = voSkill.cfgBulletEx;

            // Fly_drop_type is cast to SkillMoveLocationType and used as the key into the shared
            // location table.
            SkillMoveLocationType skillMoveLocationType = (SkillMoveLocationType)cfgBulletEx.Fly_drop_type;

            IBattleSkillLocation skil = AbsBattleActorSkill.SkillLocationFuns[skillMoveLocationType];
            Vector3 destination = skil.GetMoveDestination(voSkill, releaser, targets); 
            return destination;
		}

		public Vector3 GetSkillFaceLocation(VOSkill voSkill, IBattleActor releaser, Vector3 target_des, IEnumerable<IBattleActor> targets)
		{
            // SingleDeath, SingleRandom and any other type fall to the default and face
            // Vector3.zero.
            switch ((SkillTargetType)voSkill.cfgSkill.Target_type)
            {
                case SkillTargetType.Single:
                    return target_des;

                case SkillTargetType.All:
                    return BattleHelper.GetSceneLeftRightCenter(releaser.VOBattleActor.side);

                case SkillTargetType.Some:
                    return BattleHelper.GetTargetsCenter(targets);

                default:
                    return Vector3.zero;
            }
		}

       public void SetSkillCDAfterRelease(VOSkill voSkill)
        {
            TDStruct.BattleSkill cfgSkill = voSkill.cfgSkill;
            // Adds one to the configured cooldown: with Skill_cd 2 the cooldown becomes 3, and
            // after three ReduceSKillCDS calls it reaches 0 and the StillInCD check passes.
            voSkill.cd = cfgSkill.Skill_cd + 1;
        }

        /// <summary>
        /// Counts down every skill of the actor by one, stopping at 0.
        /// </summary>
        public void ReduceSKillCDS(IBattleActor battleActor)
        {
           List<VOSkill> skills= battleActor.VOBattleActor.skills;
            for (int i = 0; i < skills.Count; i++)
            {
                VOSkill skill= skills[i];
                if (skill.cd > 0)
                {
                    skill.cd--;
                }
            }
        }

        /// <summary>
        /// The player-facing check. It uses the client-side random pick, which does not touch
        /// BattleRandom, and it reports healing skills as Ok without looking for a target.
        /// </summary>
        public SkillUnreleasableReason IsSkillClickable(
            VOSkill voSkill,
            IBattleActor releaser,
            bool isSeal, 
            IBattleActor focusTarget)
        {
            SkillUnreleasableReason mainLogicalReady = CheckSkillReleaseableMainLogical(voSkill, releaser, isSeal, focusTarget);
            if (mainLogicalReady != SkillUnreleasableReason.Ok)
            {
                return mainLogicalReady;
            }

            if (IsHealSkill(voSkill))
            {
                return SkillUnreleasableReason.Ok;
            }

            SkillAutoPickType pickType = SkillAutoPickType.RandomClient;
            List<IBattleActor> targets = AutoSelectTarget(voSkill, pickType, releaser, focusTarget);
            if (targets.Count > 0)
            {
                return SkillUnreleasableReason.Ok;
            }

            return SkillUnreleasableReason.NoTarget;
        }

        /// <summary>
        /// The AI check. Healing skills need a target at or below the HP threshold, and other
        /// skills pick at random through BattleRandom.
        /// </summary>
        public bool  IsSkillReleasable(
		VOSkill voSkill ,
            IBattleActor releaser, 
            bool isSeal , 
            IBattleActor focusTarget)
        {
            SkillUnreleasableReason mainLogicalReady = CheckSkillReleaseableMainLogical(voSkill, releaser, isSeal, focusTarget);
            if (mainLogicalReady != SkillUnreleasableReason.Ok)
            {
                return false;
            }

			SkillAutoPickType pickType = IsHealSkill(voSkill) ? SkillAutoPickType.HPPercent : SkillAutoPickType.Random;
			List<IBattleActor> targets = AutoSelectTarget (voSkill, pickType, releaser, focusTarget);
			return targets.Count > 0;
		}
		
		/// <summary>
		/// The checks run in a fixed order and the first failure is returned, so an unaffordable
		/// skill reports NotEnoughtHp even while it is also on cooldown.
		/// </summary>
		public SkillUnreleasableReason CheckSkillReleaseableMainLogical(VOSkill voSkill, IBattleActor releaser, bool isSeal, IBattleActor focusTarget)
		{
            //1.此技能是否是主动技能
            if (voSkill.cfgSkill.Skill_type != 1)
            {
                return SkillUnreleasableReason.NotActive;
            }

            //2 .是否满足需要Hp消耗的限制
            Fix64 needHpAmount = Fix64.c(voSkill.cfgSkill.Hp_cost_rate) * releaser.VOBattleActor.hpMax / BattleFormula.rate_denominator;
            if (needHpAmount >= releaser.VOBattleActor.hp)
            {
                return SkillUnreleasableReason.NotEnoughtHp;
            }
            //3 是否处于封印状态且 此技能需要消耗灵火
            if (isSeal &&(voSkill.cfgSkill.Energy > 0))
            {
                return SkillUnreleasableReason.Sealed;
            }
        //4  如果是我方 判定释放技能是否满足需要的灵火值
			if (releaser.VOBattleActor.side == BattleSideType.Left &&
				voSkill.cfgSkill.Energy > Singleton<BattleLinghControl>.instance.Linghuo)
			{
				return SkillUnreleasableReason.NotEnoughLingh;
			}
			if (voSkill.cd > 0)
			{
				return SkillUnreleasableReason.StillInCD;
			}
			return SkillUnreleasableReason.Ok;
		}

        /// <summary>
        /// 技能的持续时间，总时间是小技能时间+大招时间
        /// </summary>
        public int GetSkillReleaseDuration(VOSkill voSkill)
        {
            // With Duration 1500 and Showtime 2000 the result is 3500; with no super-skill config
            // only Duration counts.
            if (voSkill.cfgSuperSkillEx != null)
            {
                return voSkill.cfgSkillEx.Duration + voSkill.cfgSuperSkillEx.Showtime;
            }
            else
            {
                return voSkill.cfgSkillEx.Duration;
            }
        }
	}
}
