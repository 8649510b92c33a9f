/*
 * Turns configured effect IDs into live effect objects and classifies them for the battle code.
 * GenerateBasicEffect reads the config row. CreateBasicEffect maps the row's type through the
 * BasicEffectClasses table, falls back to BasicEffectNormal, and builds the object by reflection.
 * Init then gives the object a running index, the config row and the caller's parameters.
 * IsHealBasicEffect and IsHurtEffect sort effects by type only, and every heal type is excluded
 * from hurt. Clear resets state held statically by BasicEffectReborn and leaves the index counter
 * running.
 */
using System;
using System.Collections.Generic;
using TDStruct;

namespace Battle
{
    /// <summary>
    /// Reached through Singleton&lt;BasicEffectControl&gt;.instance, so one indexId counter and one
    /// type table serve every effect generated while that instance lives.
    /// </summary>
    class BasicEffectControl : Singleton<BasicEffectControl>
    {
        /// <summary>
        /// Next index handed out by GenerateBasicEffect. It is post-incremented, so the first
        /// effect gets 0, the second 1, and so on. Nothing in this class resets it, Clear included.
        /// </summary>
        private int indexId;
        // 类型分发
        private readonly Dictionary<BasicEffectType, Type> BasicEffectClasses = new Dictionary<BasicEffectType, Type>()
        {
            {BasicEffectType.Attack,typeof(BasicEffectAttack)},
            {BasicEffectType.Heal,typeof(BasicEffectHeal)},
            {BasicEffectType.ChangeHPPro,typeof(BasicEffectChangeProHP)},
            {BasicEffectType.ChangeAtt,typeof(BasicEffectAtt)},
            {BasicEffectType.AddHealFixed,typeof(BasicEffectAddHealFixed)},
            {BasicEffectType.AddHealRate,typeof(BasicEffectAddHealRate)},
            {BasicEffectType.ChangeLinghuo,typeof(BasicEffectChangeLinghuo)},
            {BasicEffectType.StrongCtr,typeof(BasicEffectStrongCtr)},
            {BasicEffectType.Super,typeof(BasicEffectSuper)},
            {BasicEffectType.Mirror,typeof(BasicEffectMirror)},
            {BasicEffectType.UnBeDamange,typeof(BasicEffectUnbeDamage)},
            {BasicEffectType.Seal,typeof(BasicEffectSeal)},
            {BasicEffectType.Dispel,typeof(BasicEffectDispel)},
            {BasicEffectType.AttackTurn,typeof(BasicEffectAttackTurn)},
            {BasicEffectType.HealTurn,typeof(BasicEffectHealTurn)},
            {BasicEffectType.Sneer,typeof(BasicEffectSneer)},
            {BasicEffectType.StrikeBack,typeof(BasicEffectStrikeBack)},
            {BasicEffectType.CoAttack,typeof(BasicEffectCoAttack)},
            {BasicEffectType.Nothing,typeof(BasicEffectNothing)},
            {BasicEffectType.NearDeath,typeof(BasicEffectNearDeath)},
            {BasicEffectType.ExtraTurn,typeof(BasicEffectExtraTurn)},
            {BasicEffectType.Disorder,typeof(BasicEffectDisorder)},
            {BasicEffectType.Reborn,typeof(BasicEffectReborn)},
            {BasicEffectType.ReduceDamage,typeof(BasicEffectReduceDamange)},
            {BasicEffectType.Shell,typeof(BasicEffectShell)},
            {BasicEffectType.Codefense,typeof(BasicEffectCodefense)},
            {BasicEffectType.CodefenseHelp,typeof(BasicEffectCodefenseHelp)},
            {BasicEffectType.Dragon,typeof(BasicEffectDragon)},
            {BasicEffectType.Resist,typeof(BasicEffectResist)},
            {BasicEffectType.Awake,typeof(BasicEffectAwake)},
            {BasicEffectType.ToughGoing,typeof(BasicEffectToughGoing)},
            {BasicEffectType.SwordHeart,typeof(BasicEffectSwordHeart)},
            {BasicEffectType.ChangeDis,typeof(BasicEffectChangeDis)},
            {BasicEffectType.Relive,typeof(BasicEffectRelive)},
            {BasicEffectType.SwardThree,typeof(BasicEffectSwardThree)},
            {BasicEffectType.StarShell,typeof(BasicEffectStarShell)},
            {BasicEffectType.RateStrongCtr,typeof(BasicEffectRateStrongCtr)},
            {BasicEffectType.StealCritRate,typeof(BasicEffectStealCritRate)},
            {BasicEffectType.StealCritRateTarget,typeof(BasicEffectStealCritRateTarget)},
            {BasicEffectType.TeachPower,typeof(BasicEffectTeachPower)},
            {BasicEffectType.NineGhost,typeof(BasicEffectNineGhost)},
            {BasicEffectType.SwordShadow,typeof(BasicEffectSwordShadow)},
            {BasicEffectType.ShellFromAttack,typeof(BasicEffectShellFromAttack)},
            {BasicEffectType.RandomDispel,typeof(BasicEffectRandomDispel)},
            {BasicEffectType.ShareDamage,typeof(BasicEffectShareDamage)},
            {BasicEffectType.EveryOneLoves,typeof(BasicEffectEveryoneLoves)},
            {BasicEffectType.ChangeAllDis,typeof(BasicEffectChangeAllDis)},
            {BasicEffectType.GoldBody,typeof(BasicEffectGoldBody)},
            {BasicEffectType.DeathScythe,typeof(BasicEffectDeathScythe)},
            {BasicEffectType.GhostRaper,typeof(BasicEffectGhostRaper)},
            {BasicEffectType.CoidleAttack,typeof(BasicEffectCoidleAttack)},
            {BasicEffectType.BringBasicEffect,typeof(BasicEffectBringBasicEffect)},
            {BasicEffectType.DieReliveAll,typeof(BasicEffectDieReliveAll)},
            {BasicEffectType.HillBless,typeof(BasicEffectHillBless)},
            {BasicEffectType.FreezeBuff,typeof(BasicEffectFreezeBuff)},
            {BasicEffectType.CutGhost,typeof(BasicEffectCutGhost)},
            {BasicEffectType.Sleep,typeof(BasicEffectSleep)},
            {BasicEffectType.AttackRange,typeof(BasicEffectAttackRange)},
            {BasicEffectType.StartDispel,typeof(BasicEffectTurnStartDispel)},
            {BasicEffectType.ReliveResist,typeof(BasicEffectReliveResist)},
            {BasicEffectType.NineLife,typeof(BasicEffectNineLife)},
            {BasicEffectType.ReliveAndAttack,typeof(BasicEffectReliveAndAttack)},
            {BasicEffectType.Summon,typeof(BasicEffectSummon)},
            {BasicEffectType.ClearDis,typeof(BasicEffectClearDis)},
            {BasicEffectType.UpsideDown,typeof(BasicEffectUpsideDown)},
            {BasicEffectType.FairyLand,typeof(BasicEffectFairyLand)},
            {BasicEffectType.Supervise,typeof(BasicEffectSupervise)},
            {BasicEffectType.LinkHurt,typeof(BasicEffectLinkHurt)},
            {BasicEffectType.Nightmare,typeof(BasicEffectNightmare)},
            {BasicEffectType.GhostFire,typeof(BasicEffectGhostFire)},
            {BasicEffectType.ComboChop,typeof(BasicEffectComboChop)},
            {BasicEffectType.BrightSward,typeof(BasicEffectBrightSword)},
            {BasicEffectType.ForceAttack,typeof(BasicEffectForceAttack)},
            {BasicEffectType.HpToLinghuo,typeof(BasicEffectHpToLinghuo)},
            {BasicEffectType.ResistSkill,typeof(BasicEffectResistSkill)},
            {BasicEffectType.ChangeAllDisCopy,typeof(BasicEffectChangeAllDisCopy)},
            {BasicEffectType.SkillBringBuff,typeof(BasicEffectSkillBringBuff)},
            {BasicEffectType.AttackUnwake,typeof(BasicEffectAttackUnwake)},
            {BasicEffectType.TheVoid,typeof(BasicEffectTheVoid)},
            {BasicEffectType.ChangeIdleAnim,typeof(BasicEffectChangeIdleAnim)},
            {BasicEffectType.Boom,typeof(BasicEffectBoom)},
            {BasicEffectType.HPClearCD,typeof(BasicEffectHPClearCD)},
            {BasicEffectType.HurtLimit,typeof(BasicEffectHurtLimit)},
            {BasicEffectType.ChangeDisEnemy,typeof(BasicEffectChangeDisEnemy)},
            {BasicEffectType.Antique,typeof(BasicEffectAntique)},
            {BasicEffectType.BossDetectUp,typeof(BasicEffectBossDetectUp)},
            {BasicEffectType.BossDetectDown,typeof(BasicEffectBossDetectDown)},
            {BasicEffectType.OutsideScreenBack,typeof(BasicEffectOutsideScreenBack)},
            {BasicEffectType.AttackForever,typeof(BasicEffectAttackForever)},
        };

        /// <summary>
        /// Builds and initializes one effect for the config row cfgBasicEffectId. paramss goes to
        /// Init as given, so each effect class reads its own parameter layout from it. Each call
        /// produces a new object and consumes one index.
        /// </summary>
        public IBasicEffect GenerateBasicEffect(int cfgBasicEffectId, int[] paramss)
        {
            TDStruct.BasicEffect cfgBasicEffect = Singleton<BasicEffectConfig>.instance.Get(cfgBasicEffectId);

            // The config stores the type as a number and the cast to BasicEffectType picks the
            // class. A value absent from the table still yields an effect, of class
            // BasicEffectNormal.
            IBasicEffect basicEffect = CreateBasicEffect((BasicEffectType)cfgBasicEffect.Type);
            // Taken before Init so the effect has its index from the start. Two calls never share
            // an index unless the int counter wraps around.
            int index = indexId++;
            basicEffect.Init(index, cfgBasicEffect, paramss);
            return basicEffect;
        }

        /// <summary>
        /// Resolves the class for a type and instantiates it through its parameterless constructor,
        /// so every class listed in the table needs one. A fresh object comes back on each call,
        /// and nothing is pooled or cached.
        /// </summary>
        private IBasicEffect CreateBasicEffect(BasicEffectType type)
        {
            Type effectClass;
            // TryGetValue sets effectClass to null on a miss, and the next check turns that into
            // the BasicEffectNormal fallback.
            BasicEffectClasses.TryGetValue(type, out effectClass);
            if (effectClass == null)
            {
                effectClass = typeof(BasicEffectNormal);
            }

            // Activator.CreateInstance builds an object of the resolved class. The cast throws
            // InvalidCastException if that class does not implement IBasicEffect.
            IBasicEffect ins = (IBasicEffect)Activator.CreateInstance(effectClass);
            return ins;
        }

        /// <summary>
        /// True for exactly five types: Heal, ChangeHPPro, HealTurn, AddHealFixed and AddHealRate.
        /// The decision uses only basicEffect.Type, not its parameters or state, so a ChangeHPPro
        /// effect counts as healing whatever its values are.
        /// </summary>
        public bool IsHealBasicEffect(IBasicEffect basicEffect)
        {
            if (basicEffect.Type == BasicEffectType.Heal || basicEffect.Type == BasicEffectType.ChangeHPPro || basicEffect.Type == BasicEffectType.HealTurn || basicEffect.Type == BasicEffectType.AddHealFixed || basicEffect.Type == BasicEffectType.AddHealRate)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Treats an effect as harmful unless it is a heal type or one of RandomDispel, Dispel,
        /// StartDispel or ChangeLinghuo. Everything else counts, including Nothing and Mirror. For
        /// example, a Sleep effect returns true and a HealTurn effect returns false.
        /// </summary>
        public bool IsHurtEffect(IBasicEffect basicEffect)
        {
            // The heal check runs first, so the result for heal types never depends on the list
            // that follows.
            if (IsHealBasicEffect(basicEffect))
            {
                return false;
            }
            if (basicEffect.Type == BasicEffectType.RandomDispel || basicEffect.Type == BasicEffectType.Dispel || basicEffect.Type == BasicEffectType.StartDispel || basicEffect.Type == BasicEffectType.ChangeLinghuo)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only forwards to the static BasicEffectReborn.Clear; indexId is left as it is.
        /// </summary>
        public void Clear() 
        {
            BasicEffectReborn.Clear();
        }
    }
}
