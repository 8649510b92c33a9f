/*
 * Singleton that turns skill config into lists of actors. GetTargetsByAtkType builds the candidate
 * pool from Atk_side. GetTargetsByTargetType trims that pool by Target_type, and
 * AutoPickSingleTarget chooses one actor by pick mode. GetEffectTargets hands off to one of the
 * six strategy objects, chosen by effect type. BattleSkillControl.AutoSelectTarget calls the pool
 * builder first and the single picker second.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using System.Linq;


namespace Battle
{
    class BattleTargetControl : Singleton<BattleTargetControl>
    {
        /// <summary>
        /// Built once per instance in the constructor; an effect type missing from this table
        /// throws KeyNotFoundException in GetEffectTargets.
        /// </summary>
        private readonly Dictionary<BattleSkillEffectTargetTypes, IBattleSkillEffectTarget> targetTypes;
        public BattleTargetControl()
        {

            targetTypes = new Dictionary<BattleSkillEffectTargetTypes, IBattleSkillEffectTarget>()
            {
                {BattleSkillEffectTargetTypes.Target, new BattleSkillEffectTargetSkill()},
                {BattleSkillEffectTargetTypes.TargetAll, new BattleSkillEffectTargetSkillAll()},
                {BattleSkillEffectTargetTypes.Self, new BattleSkillEffectTargetSelf()},
                {BattleSkillEffectTargetTypes.SelfAll, new BattleSkillEffectTargetSelfAll()},
                {BattleSkillEffectTargetTypes.Main, new BattleSkillEffectTargetMain()},
                {BattleSkillEffectTargetTypes.Second, new BattleSkillEffectTargetSecond()}
            };
        }
      
        public List<IBattleActor> GetEffectTargets( 
            BattleSkillEffectTargetTypes targetType, 
            VOSkill voSkill,
            IBattleActor releaser,
            List<IBattleActor> targets)
        {
            return targetTypes[targetType].GetEffectTargets(voSkill, releaser, targets);
        }





		public List<IBattleActor> GetTargetsByTargetType (List<IBattleActor> source, VOSkill voSkill)
		{
			List<IBattleActor> targets;
			switch ((SkillTargetType)voSkill.cfgSkill.Target_type) {
			case SkillTargetType.Single:
			case SkillTargetType.All:
			case SkillTargetType.SingleDeath:
			case SkillTargetType.SingleRandom:
				
                // Single types pass the same list instance through, so changes to the result also
                // change source.
                targets = source;
				break;
            
			case SkillTargetType.Some:
				// Take caps the result at Target_count without failing on a shorter pool.
				targets = source.Take (voSkill.cfgSkill.Target_count).ToList<IBattleActor> ();
				break;

			default:
				Debug.LogError ("Skill Target Config Error SkillID:" + voSkill.id);
				targets = null;
				break;
			}

			return targets;
		}

		/// <summary>
		/// Gets the targets by attack type.攻击类型(都是谁,范围是什么)
		/// </summary>
		public List<IBattleActor> GetTargetsByAtkType (IBattleActor battleActor, VOSkill voSkill)
		{
			List<IBattleActor> targets;
			switch ((SkillAtkSide)voSkill.cfgSkill.Atk_side) {
			case SkillAtkSide.EnemyAlive:
				// The enemy side is the opposite of the actor's side (Left against Right).
				BattleSideType friendSide = GetEnemySide (battleActor);
					targets = Singleton<BattleActorControl>.instance.GetSideAliveActors (friendSide);
				break;

			case SkillAtkSide.EnemyDead:
					friendSide = GetEnemySide (battleActor);
					targets = Singleton<BattleActorControl>.instance.GetSideDeadActors (friendSide);
				break;

			case SkillAtkSide.SelfAlive:
					friendSide = GetFriendSide (battleActor);
					targets = Singleton<BattleActorControl>.instance.GetSideAliveActors (friendSide);
				break;

			case SkillAtkSide.SelfDead:
					friendSide = GetFriendSide (battleActor);
					targets = Singleton<BattleActorControl>.instance.GetSideDeadActors (friendSide);
				break;

			case SkillAtkSide.SelfExMe:
					friendSide = GetFriendSide (battleActor);
					// Living allies without the actor itself.
					targets = Singleton<BattleActorControl>.instance.GetSideAliveActorsEx (friendSide, battleActor);
				break;

			case SkillAtkSide.Self:
				// The actor alone, added whether it is alive or dead.
				targets = new List<IBattleActor> { battleActor };
				break;

			default:
				Debug.LogError ("Skill Cfg Target Error!");
				targets = null;
				break;
			}
            
			return targets;
		}

		private BattleSideType GetFriendSide (IBattleActor battleActor)
		{
			return battleActor.VOBattleActor.side;
		}

		private BattleSideType GetEnemySide (IBattleActor battleActor)
		{
			return battleActor.VOBattleActor.side == BattleSideType.Left ? BattleSideType.Right : BattleSideType.Left;
		}

		/// <summary>
		/// Every picker indexes or takes First, so the list must not be empty; AutoSelectTarget
		/// returns early on an empty pool before calling here.
		/// </summary>
		public IBattleActor AutoPickSingleTarget (VOSkill voSkill, SkillAutoPickType pickType, List<IBattleActor> targets)
		{

			switch (pickType) {
			case SkillAutoPickType.RandomClient:
                return PickRandomTargetClient(targets);

			case SkillAutoPickType.Random:
                return PickRandomTarget(targets);

            case SkillAutoPickType.OrderFirst:
                return PickFirstAtkTarget(targets);

            case SkillAutoPickType.HPLess:
                return PickLessHPTarget(targets);

            case SkillAutoPickType.AtkMost:
                return PickTopAtkTarget(targets);

            case SkillAutoPickType.HPPercent:

                return PickPercentHPTarget(voSkill, targets);

			default:
				Debug.LogError ("Auto Pick Single Target Error: pickType Not exist!");

				return null;
			}
		
		}

		private IBattleActor PickRandomTargetClient (List<IBattleActor> targets)
		{
			int size = targets.Count;
			// Uses UnityEngine.Random, not BattleRandom, so this pick stays out of the
			// BattleRandom sequence.
			int randomIndex = UnityEngine.Random.Range (0, size);
			return targets [randomIndex];
		}
	
		private IBattleActor PickRandomTarget (List<IBattleActor> targets)
		{
			return Singleton<BattleRandom>.instance.GetRandomList<IBattleActor> (targets);
        }   

		private IBattleActor PickPercentHPTarget (VOSkill voSkill, List<IBattleActor> targets)
		{
            // The threshold is Target_hp over rate_denominator; with a threshold of half, targets
            // at 80% and 40% HP yield the 40% one, as the first in list order at or below it.
            Fix64 percent = Fix64.c(voSkill.cfgSkill.Target_hp) / BattleFormula.rate_denominator;
			for (int i = 0; i < targets.Count; i++) {
                Fix64 hpPer = targets[i].VOBattleActor.hp / targets[i].VOBattleActor.hpMax ;
				if (hpPer <= percent) {
					return targets [i];
				}
			}
			return null;
		}

		private IBattleActor PickLessHPTarget (IEnumerable<IBattleActor> targets)
		{
			// Skips dead actors and takes the lowest hp; if no one is alive, First throws
			// InvalidOperationException.
			IOrderedEnumerable<IBattleActor> data = targets.Where (e => e.VOBattleActor.hp > Fix64.Zero).OrderBy (e => e.VOBattleActor.hp);
			return data.First ();
		}

		private IBattleActor PickPartnerTarget (IEnumerable<IBattleActor> targets)
		{
			return targets.OrderBy (n => n, new OrderAtkPartner ()).First ();
		}

		private IBattleActor PickFirstAtkTarget (List<IBattleActor> targets)
		{
			// Sorts the caller's list in place, so its order stays changed after this returns.
			targets.Sort (new OrderReleaseActors ());
			return targets [0];
		}

		private IBattleActor PickTopAtkTarget (IEnumerable<IBattleActor> targets)
		{
			// OrderBy is stable, so actors the comparer ranks equal keep their original order.
			return targets.OrderBy (n => n, new OrderAtkActors ()).First ();
		}
	}
}
