/*
 * Buff base class that links one configured buff to a target actor and a basic effect, and runs
 * the buff's visual effect. Init copies the config, actors and effect, and also saves the type,
 * battle id and actor name for use after teardown. Apply hands the buff to its basic effect and
 * starts a delayed coroutine that spawns the visual. The turn hooks count down turns and the
 * freeze counter, and forward to the basic effect only while not frozen. DisApply runs once: it
 * notifies the effect, stops or removes the visual, then drops its references.
 */
using System.Collections;
using UnityEngine;

namespace Battle
{
	internal abstract class AbsBattleBuff : IBattleBuff
	{
		protected int id;
		protected int turns;
		protected TDStruct.BattleSkillBuff cfgBuff;//buff基表id
		protected IBasicEffect basicEffect;//buff对应的基础效果
		protected IBattleActor target;
		protected GameObject effectGO;
		private Coroutine viewAddCoroutine;

		protected bool viewApplied = false;

		public TDStruct.BattleSkillBuff CfgBattleBuff { get { return cfgBuff; } }
		public IBasicEffect BasicEffect { get { return basicEffect; } }
		public int ID { get { return id; } }
		public int ShowTurns { get; private set; }
		public int Turns { get { return turns; } }
		public IBattleActor Target { get { return target; } }
		public IBattleActor Releaser { get; private set; }
		public bool Destroyed { get; private set; }

		protected AbsBattleBuff() { }

		public void Init(int id, TDStruct.BattleSkillBuff cfgBuff, IBattleActor target, IBattleActor releaser, IBasicEffect basicEffect)
		{
			this.id = id;
			this.turns = cfgBuff.Buff_turns;
			this.cfgBuff = cfgBuff;
			this.target = target;
			this.Releaser = releaser;
			this.basicEffect = basicEffect;
			// These three copies outlive DisApply, which nulls target, cfgBuff and basicEffect, so
			// ToString can still describe a destroyed buff.
			type = basicEffect.Type;
			battleId = target.BattleID;
			name = target.VOBattleActor.cfgBattleActor.Name;
			// The displayed count starts equal to the config turns and is then refreshed only in
			// OnTurnOver.
			ShowTurns = turns;
		}


		protected void RemoveView()
		{
			// The view is torn down only if AddView ran and its coroutine handle is still held.
			if(!viewApplied)
			{
				return;
			}
			if(null == viewAddCoroutine)
			{
				return;
			}
			//异步操作 尚未执行，则停止之。异步操作 已经删除buff 之后的操作无效

			BattleCoroutControl.instance.Stop(viewAddCoroutine);
			viewAddCoroutine = null;
			if (null == effectGO)
			{
				return;
			}
			this.target.RemoveBindWorldPosEffect(effectGO);
		}


		protected void AddView()
		{
			if(viewApplied)
			{
				return;
			}
			// Set before the resource check, so a buff with no effect resource still counts as
			// shown and AddView will not run twice.
			viewApplied = true;
			string ab = cfgBuff.Ex_ab;
			// The config uses the literal text "null", as well as a real null, to mean no effect
			// resource.
			if ("null" == ab || null == ab)
			{
			    return;
			}
			viewAddCoroutine = BattleCoroutControl.instance.Start(AddEx(ab));
		}


		private IEnumerator AddEx(string ab)
		{
			yield return new BattleWait(cfgBuff.Ex_delay);
			// DisApply nulls target, so if the delay ends after teardown nothing is spawned.
			if ( null != this.target )
			{
				GameObject ownerGO = this.target.gameobject;
				BindPointType bindType = (BindPointType)cfgBuff.Ex_node;
				// SideCenter effects go at the centre of the target's side, not on a bind point of
				// the actor; Ex_floor equal to 1 passes true for the bound case.
				if (BindPointType.SideCenter == bindType)
				{
					this.effectGO = BattleHelper.AddEffectToSideCenter(ab, this.target.VOBattleActor.side);
				}
				else
				{
				    this.effectGO = this.target.AddBindWorldPosEffect(ab, bindType, 1 == cfgBuff.Ex_floor);
				}
			}
		}

		//冰冻 回合数
		public void Freeze(int Times)
		{
			// OnTurnStart decrements before it checks. Freeze(2) therefore skips the next turn
			// start and its turn end (counter 1), and the effect resumes at the second turn start
			// (counter 0).
			freezeTimes = Times;
		}

		public void Apply()
		{
			// The basic effect is applied before the view is queued.
			basicEffect.ApplyBuff(this);
			AddView();
		}

		public void DisApply()
		{
			if (Destroyed)
			{
				return;
			}
			// Set before the callbacks, so a second DisApply call returns at once.
			Destroyed = true;
			basicEffect.OnDisApplyBuff(this);
			basicEffect = null;//解除 基础效果 的引用
			// RemoveView must run before target is nulled, because it unbinds the effect from the
			// target.
			RemoveView();
			cfgBuff = null;
			target = null;
		}

		public bool IsBlockSkill()
		{
			// A frozen buff never blocks; otherwise four effect types block skills.
			return !IsFreezing() && (basicEffect.Type == BasicEffectType.StrongCtr || basicEffect.Type == BasicEffectType.NearDeath ||
				basicEffect.Type == BasicEffectType.Sleep || basicEffect.Type == BasicEffectType.TheVoid);
		}

		public bool IsInvincible()
		{
			return !IsFreezing() && basicEffect.Type == BasicEffectType.UnBeDamange;
		}

		public bool IsSeal()
		{
			return !IsFreezing() && basicEffect.Type == BasicEffectType.Seal;
		}

		public bool IsSupper()
		{
			return !IsFreezing() && basicEffect.Type == BasicEffectType.Super;
		}

		public bool IsAffect()
		{
			// A frozen buff always fails; otherwise the result depends on a random roll against
			// Affect_pro.
			if(IsFreezing())
			{
				return false;
			}

			UnityEngine.Debug.LogWarningFormat("^^^^^^Check Buff Pass Cfg:{0} R:{1}", cfgBuff.Affect_pro, BattleRandom.instance.GetCurrentRandom());
			return BattleRandom.instance.IsPassRandom(cfgBuff.Affect_pro);
		}

		public bool IsFreezing()
		{
			return freezeTimes > 0;
		}

		public virtual void OnTurnOver()
		{
			// The display is synced to turns even while frozen; only the effect callback is
			// skipped.
			ShowTurns = turns;
			if (IsFreezing())
			{
				return;
			}

			basicEffect.OnTurnEnd(this);
		}

		public virtual void OnTurnStart()
		{
			// Both counters fall on every turn start, frozen or not. freezeTimes can go below
			// zero, which IsFreezing still treats as not frozen.
			turns--;
			freezeTimes--;
			if (IsFreezing())
			{
				return;
			}
			basicEffect.OnTurnStart(this);
		}

		private int freezeTimes = 0;//冰冻

		private BasicEffectType type;
		private int battleId;
		private string name;


		public override string ToString()
		{
			string infoFormatter = "Buff battleID:{0} actorName:{1} buffType:{2} buffTurns:{3} cfgId:{4} Freeze:{5}";
			string destroyedFormatter = "Buff Destoryed buffType:{0} name:{1} buffTurns:{2}";
			// After DisApply the live references are null, so only the saved snapshot is printed.
			if(Destroyed)
			{
				return  string.Format(destroyedFormatter, type, name, turns);
			}

			return  string.Format(infoFormatter, target.BattleID, target.VOBattleActor.cfgBattleActor.Name, basicEffect.Type, turns, cfgBuff.Id, freezeTimes);
		}

	}
}
