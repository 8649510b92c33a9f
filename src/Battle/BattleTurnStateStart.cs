/*
 * Starts each turn: it counts the turn, recomputes and shows the release order, picks the next
 * actor and routes to the fitting state. A pending counterattack that is still valid takes
 * precedence over the order. Strongly controlled actors and actors killed by turn-start buffs go
 * straight to Over. Auto battle, right-side and NPC actors go to AutoSelect, and the rest go to
 * Select once the end rules and the first-in-order check pass.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Battle
{
    class BattleTurnStateStart : AbsBattleTurnState
    {
        public BattleTurnStateStart(BattleTurn battleTurn) : base(battleTurn) { }

        public override void Enter()
        {
            BattleManager.instance.AddTurn();

            CaculateReleaseOrder();

            UpdateUIOrder();

            ReadySelect();
        }
        private void BeControlAndOver(IBattleActor nextActor)
        {
            ITurnAutoAttack autoAttack = BattleManager.instance.NextTurnAutoAttack;
            // For the counterattacker, this only marks the counterattack executed and skips the
            // turn-start buffs. Any other actor has its turn-start buffs applied. Both cases then
            // end the turn.
            if (autoAttack != null && autoAttack.Releaser.BattleID == nextActor.BattleID)
            {
                //这里是指如果本回合是反击，而受击者回合开始没有被眩晕，则出现一种情况
                BattleManager.instance.NextTurnAutoAttack.Excuted = true;
            }
            else
            {
                Singleton<BattleBuffsControl>.instance.OnTurnStart(nextActor);
            }

            battleTurn.SwitchState(BattleTurnStateType.Over);
        }

        private void ToSelectTarget(IBattleActor nextActor)
        {
            // Turn-start buffs run before the checks, so damage they deal ends the turn when HP
            // falls to zero or below.
            Singleton<BattleBuffsControl>.instance.OnTurnStart(nextActor);

            //判定状态
            if (nextActor.VOBattleActor.hp <= Fix64.Zero)
            {
                Debug.LogWarning("BattleTurnStateStart Kill by Buff");

                battleTurn.SwitchState(BattleTurnStateType.Over);
                return;
            }

            if (BattleManager.instance.AutoBattle || nextActor.VOBattleActor.side == BattleSideType.Right || nextActor.VOBattleActor.battleActorInfo.is_npc)
            {
                battleTurn.SwitchState(BattleTurnStateType.AutoSelect);
                return;
            }

            //验证结束条件
            List<IBattleOverReason> overReasons = BattleTurnStateOver.GetBattleOverReasons(BattleManager.instance.BattleInfo.battle_over_rules);
            if (Singleton<BattleOverControl>.instance.CheckBattleOver(overReasons, battleTurn))
            {
                battleTurn.SwitchState(BattleTurnStateType.Over);
                return;
            }
            // Select is reached only when the order's LastFirstActor is this actor; otherwise the
            // turn ends.
            if (Singleton<BattleOrderControl>.instance.LastFirstActor != nextActor)
            {
                battleTurn.SwitchState(BattleTurnStateType.Over);
                return;
            }
            battleTurn.SwitchState(BattleTurnStateType.Select);
        }
        /// <summary>
        /// Returns true only when a counterattack is pending, its target's VOBattleActor exists,
        /// and both target and releaser have HP above zero. Any other case also clears the pending
        /// counterattack.
        /// </summary>
        public static bool CheckNextTurnAutoAttackable()
        {
            if (BattleManager.instance.NextTurnAutoAttack != null)
            {
                ITurnAutoAttack autoAttack = BattleManager.instance.NextTurnAutoAttack;
                if (autoAttack.Target.VOBattleActor != null)
                {
                    if (autoAttack.Target.VOBattleActor.hp > Fix64.Zero && autoAttack.Releaser.VOBattleActor.hp > Fix64.Zero)
                    {
                        return true;
                    }
                }
            }
            BattleManager.instance.NextTurnAutoAttack = null;
            return false;
        }

        private IBattleActor GetNextActor()
        {
            //如果是反击
            if (CheckNextTurnAutoAttackable())
            {
                // The counterattack is marked executed as soon as its releaser is chosen.
                BattleManager.instance.NextTurnAutoAttack.Excuted = true;
                return BattleManager.instance.NextTurnAutoAttack.Releaser;
            }
            return Singleton<BattleOrderControl>.instance.NextActor();
        }

        private void ReadySelect()
        {
            IBattleActor nextActor = GetNextActor();
            battleTurn.CurrentReleaser = nextActor;
            if (Singleton<BattleBuffsControl>.instance.IsStrongCtr(nextActor.BattleID))
            {
                BeControlAndOver(nextActor);
                return;
            }

            // Reached only when a counterattack was kept, because an invalid one is cleared when
            // the next actor is chosen.
            if (BattleManager.instance.NextTurnAutoAttack != null)
            {
                battleTurn.SwitchState(BattleTurnStateType.AutoAttack);
                return;
            }
            else
            {
                ToSelectTarget(nextActor);
                return;
            }
        }


        private void UpdateUIOrder()
        {
            Singleton<BattleOrderControl>.instance.UpdateUIOrder();
        }

        private void CaculateReleaseOrder()
        {
            Singleton<BattleOrderControl>.instance.CaculaterReleaseOrders();
            Singleton<BattleOrderControl>.instance.PrintOrder();
        }
    }
}
