/*
 * Ends a PVP turn. It resets the releaser's speed, reduces the releaser's skill cooldowns, and
 * either settles a counterattack or runs the turn-over hooks. It then checks two end rules in
 * order: all dead, then the turn limit. A Left result records 1 as a win and a Right result
 * records 0 as a loss.
 */
using UnityEngine;
using Battle;
using System.Collections.Generic;

namespace Battle
{
    class BattleTurnStatePVPOver : AbsBattleTurnState
    {
        List<IBattleOverReason> battleOverReasons;
        public BattleTurnStatePVPOver(BattleTurn battleTurn) : base(battleTurn)
        {
            Init();
        }


        //结束分为 ① 全灭 ② 达到回合数
        void Init()
        {
            battleOverReasons = new List<IBattleOverReason>();
            battleOverReasons.Add(new BattleOverWhyAllDead());
            battleOverReasons.Add(new BattleOverWhyReachLimitTurn());
        }

        public override void Enter()
        {
            ResetSpeed();
            Singleton<BattleSkillControl>.instance.ReduceSKillCDS(battleTurn.CurrentReleaser);
            CheckAutoAttack();
            WaitForOver();
        }

        /// <summary>
        /// If a next-turn auto attack exists and has already executed, the releaser keeps its
        /// speed. Otherwise, including when none is pending, the speed is reset.
        /// </summary>
        private void ResetSpeed()
        {
            var autoAttack = BattleManager.instance.NextTurnAutoAttack;
            if (autoAttack != null)
            {
                if (!autoAttack.Excuted)
                {
                    //如果上一个人是一个反击者，那么他不因为释放技能而重置速度属性
                    Singleton<BattleOrderControl>.instance.AfterReleaseResetSpeed(battleTurn.CurrentReleaser);
                }
            }
            else
            {
                Singleton<BattleOrderControl>.instance.AfterReleaseResetSpeed(battleTurn.CurrentReleaser);
            }
        }

        /// <summary>
        /// Rules are checked in list order. None moves on to the next rule, Next stops with the
        /// battle continuing, and Left or Right writes the result and stops.
        /// </summary>
        private void WaitForOver()
        {
            for (int i = 0; i < battleOverReasons.Count; i++)
            {
                var item = battleOverReasons[i];
                switch (item.isBattleOver(battleTurn))
                {
                    case BattleResultType.None:
                        break;
                    case BattleResultType.Next:
                        return;
                    case BattleResultType.Left:
                        Win();
                        return;
                    case BattleResultType.Right:
                        Lose();
                        return;
                    default:
                        break;
                }
            }
        }

        private void Win()
        {
            BattleManager.instance.BattleInfo.result.result = 1;
        }

        private void Lose()
        {
            BattleManager.instance.BattleInfo.result.result = 0;
        }

        public override void Exit()
        {
            // Clears the main target set during the turn.
            battleTurn.CurrentReleaser.VOBattleActor.mainTarget = null;
            Debug.LogWarning("Battle Turn Complete!");
        }

        /// <summary>
        /// An executed counterattack is cleared and skips the turn-over hooks. Otherwise, the buff
        /// and Linghuo controllers run their turn-over for the releaser.
        /// </summary>
        private void CheckAutoAttack()
        {
            ITurnAutoAttack autoAttack = BattleManager.instance.NextTurnAutoAttack;
            //如果上回合是反击回合，反击的效果要被保存到start回合当中
            if (autoAttack != null && autoAttack.Excuted)
            {
                BattleManager.instance.NextTurnAutoAttack = null;
            }
            else
            {
                Singleton<BattleBuffsControl>.instance.OnTurnOver(battleTurn.CurrentReleaser);
                Singleton<BattleLinghControl>.instance.OnTurnOver(battleTurn.CurrentReleaser);
            }
        }
    }
}
