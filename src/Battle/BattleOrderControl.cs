/*
 * Decides which actor acts next in battle with a distance-and-time race. Each actor moves toward
 * ORDER_MAX_LENGTH at its final speed. NextActor advances every actor by the first actor's
 * remaining time, and AfterReleaseResetSpeed subtracts a full length from the actor that just
 * acted. InitActors must run first. CaculaterReleaseOrders then sorts by rest time, speed and
 * battle id and moves force-attacking actors to the front.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using NetProtocal;

namespace Battle
{
    class BattleOrderControl : Singleton<BattleOrderControl>
    {
        /// <summary>
        /// Set by AddActor and NextActor to the actor that was first at that moment.
        /// </summary>
        public IBattleActor LastFirstActor { get; private set; }

        /// <summary>
        /// 出手先后顺序
        /// </summary>
        private List<IBattleActor> AttackOrder;

        /// <summary>
        /// Returns a copy, so callers cannot reorder the live list; before InitActors or after
        /// Clear it returns an empty list.
        /// </summary>
        public List<IBattleActor> GetAttackOrder()
        {
            if (AttackOrder == null)
            {
                return new List<IBattleActor>();
            }
            return AttackOrder.GetRange(0, AttackOrder.Count);
        }

        /// <summary>
        /// 初始化所有战斗者
        /// </summary>
        public void InitActors()
        {
            // Takes every alive actor, breaks speed ties, then gives each actor a full-length rest
            // time and zero distance.
            this.AttackOrder = Singleton<BattleActorControl>.instance.GetAllAliveActors();
            HandleSameSpeed(this.AttackOrder);
            this.AttackOrder.ForEach(this.InitActorBeforeBattle);
        }

        public void CaculaterReleaseOrders()
        {
            Sort();
            SortForceAttack();
        }

        /// <summary>
        /// 出手后重置速度相关数据，主要包括已走距离和剩余时间
        /// </summary>
        /// <param name="battleActor"></param>
        public void AfterReleaseResetSpeed(IBattleActor battleActor)
        {
            VOBattleActor voActor = battleActor.VOBattleActor;
            // The overflow past a full length carries over, so with length L and distance L+20 the
            // new distance is 20; ChangeActorAlreaDis clamps negatives to 0.
            Fix64 speed = CacualteFinalSpeed(battleActor);

            Fix64 newDistance = voActor.alreaDis - BattleConsts.ORDER_MAX_LENGTH;
            ChangeActorAlreaDis(newDistance, battleActor);

            //考虑到出手之后移动过一段时间，这样的处理不够准确但是合理
            if (voActor.alreaDis < BattleConsts.ORDER_MAX_LENGTH)
            {
                voActor.restTime = (BattleConsts.ORDER_MAX_LENGTH - voActor.alreaDis) / speed;
            }
            else
            {
                voActor.restTime = 0;
            }
        }

        /// <summary>
        /// 当前第一位出手者
        /// </summary>
        /// <returns></returns>
        public IBattleActor FirstActor()
        {
            // Throws on an empty list; the list is ordered only after CaculaterReleaseOrders.
            return AttackOrder.First();
        }

        /// <summary>
        /// 增加后加入顺序列表
        /// </summary>
        /// <param name="battleActor"></param>
        public void AddActor(IBattleActor battleActor)
        {
            if (AttackOrder == null)
            {
                return;
            }
            //已存在是合理的,避免开始战斗也加了一次
            if (AttackOrder.IndexOf(battleActor) >= 0)
            {
                return;
            }

            InitActorBeforeBattle(battleActor);
            AttackOrder.Add(battleActor);
            CaculaterReleaseOrders();
            LastFirstActor = FirstActor();

            Debug.LogWarningFormat("Speed Order Add:{0}++++++ ", battleActor.BattleID);
        }

        /// <summary>
        /// 死亡后从顺序列表中移除
        /// </summary>
        /// <param name="battleActor"></param>
        public void RemoveActorWhenDie(IBattleActor battleActor)
        {
            // Builds a new list without the actor and swaps it in, without re-sorting.
            List<IBattleActor> originList = AttackOrder.ToList();
            bool removeResult = originList.Remove(battleActor);
            Debug.LogWarningFormat("Speed Order Remove:{0}====== Result:{1}", battleActor.BattleID, removeResult);
            AttackOrder = originList;
        }

        /// <summary>
        /// 找到下一位出手者，并做状态修正
        /// </summary>
        /// <returns></returns>
        public IBattleActor NextActor()
        {
            // For a normal actor, every actor is moved forward by the time the first one needs to
            // reach the end. With length L, distance L-30 and speed 10 that is 3, so an actor at
            // speed 20 gains 60. A forced actor moves no one and only clears its flag.
            IBattleActor first = AttackOrder.First();

            if (first.VOBattleActor.forceAttack == false)
            {
                //修正剩余时间,并计算进度条
                Fix64 speed = CacualteFinalSpeed(first);
                Fix64 restTime = (BattleConsts.ORDER_MAX_LENGTH - first.VOBattleActor.alreaDis) / speed;
                if (restTime > 0)
                {
                    MoveActors(AttackOrder, restTime);
                }
            }
            else
            {
                //重设强制
                first.VOBattleActor.forceAttack = false;
            }

            LastFirstActor = first;
            return first;
        }

        public void UpdateUIOrder()
        {
            if (AttackOrder == null)
            {
                return;
            }

            List<ui_battlemain_seqInfo> listUI = new List<ui_battlemain_seqInfo>();
            List<IBattleActor> sortedActors = GetAttackOrder();
            for (int i = 0; i < sortedActors.Count(); i++)
            {
                IBattleActor actor = sortedActors[i];
                //等同值传递
                ui_battlemain_seqInfo info = new ui_battlemain_seqInfo();
                info.id = actor.BattleID;
                info.iconId = actor.VOBattleActor.chushouIcon;
                info.isSelfSide = actor.VOBattleActor.side == BattleSideType.Left ? true : false;
                listUI.Add(info);
            }

            //通知UI
            GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_show_seq, listUI);
        }

        /// <summary>
        /// 速度相同的情况下，可以随机初始话
        /// </summary>
        /// <param name="actors"></param>
        private void HandleSameSpeed(List<IBattleActor> actors)
        {
            // Skipped for server actors. Otherwise, after shuffling, the actor at index i gains i
            // times ORDER_INCREMENT in speed, so equal speeds become distinct in a random order,
            // and speedOrg is set to match.
            if (Singleton<BattleActorControl>.instance.IsServerActor())
            {
                return;
            }
            actors = BattleHelper.ListShuffle(actors);
            for (int i = 0; i < actors.Count; i++)
            {
                VOBattleActor voActor = actors[i].VOBattleActor;
                voActor.speed += (Fix64)i * BattleConsts.ORDER_INCREMENT;
                voActor.speedOrg = voActor.speed;
            }
        }

        /// <summary>
        /// 速度计算
        /// </summary>
        /// <param name="battleActor"></param>
        /// <returns></returns>
        private Fix64 CacualteFinalSpeed(IBattleActor battleActor)
        {
            // Final speed is (speed + fixed bonus) × (1 + rate bonus), clamped to the battle speed
            // limits. Speed 100, fixed 20 and rate 0.5 give 180.
            Fix64 speedAdd1 = BattleFormula.CaculateChangeAttFixed(battleActor, e_attr_type.speed);
            Fix64 speedAdd2 = BattleFormula.CaculateChangeAttRated(battleActor, e_attr_type.speed);
            Fix64 num = (battleActor.VOBattleActor.speed + speedAdd1) * (1 + speedAdd2);
            if (num > BattleConsts.BATTLE_SPEED_MAX)
            {
                num = BattleConsts.BATTLE_SPEED_MAX;
            }
            else if (num < BattleConsts.BATTLE_SPEED_MIN)
            {
                num = BattleConsts.BATTLE_SPEED_MIN;
            }

            return num;
        }

        private void InitActorBeforeBattle(IBattleActor actor)
        {
            Fix64 speed = CacualteFinalSpeed(actor);
            // Time to cover a full length from zero distance at the current final speed.
            actor.VOBattleActor.restTime = BattleConsts.ORDER_MAX_LENGTH / speed;
            actor.VOBattleActor.alreaDis = 0;
        }

        /// <summary>
        /// 根据时间，跳转
        /// </summary>
        /// <param name="actors"></param>
        /// <param name="time"></param>
        private void MoveActors(List<IBattleActor> actors, Fix64 time)
        {
            // Each actor moves time × its own final speed and loses that time from restTime.
            foreach (IBattleActor actor in actors)
            {
                Fix64 speed = CacualteFinalSpeed(actor);
                Fix64 newDistance = actor.VOBattleActor.alreaDis + time * speed;
                actor.VOBattleActor.restTime -= time;
                ChangeActorAlreaDis(newDistance, actor);
            }
        }


        /// <summary>
        /// Distances never go below zero.
        /// </summary>
        public void ChangeActorAlreaDis(Fix64 Dis, IBattleActor BattleActor)
        {
            if (Dis < Fix64.Zero)
            {
                Dis = Fix64.Zero;
            }
            BattleActor.VOBattleActor.alreaDis = Dis;
        }

        public void ResetTimeByDis(IBattleActor battleActor)
        {
            Fix64 speed = CacualteFinalSpeed(battleActor);
            // restTime becomes zero when the actor has already reached or passed the full length.
            Fix64 distance = BattleConsts.ORDER_MAX_LENGTH - battleActor.VOBattleActor.alreaDis;
            Fix64 restTime;
            if (distance > 0)
            {
                restTime = distance / speed;
            }
            else
            {
                restTime = Fix64.Zero;
            }
            battleActor.VOBattleActor.restTime = restTime;
        }

        /// <summary>
        /// Puts the actor at the finish line with zero rest time; SortForceAttack moves it to the
        /// front and NextActor then clears the flag.
        /// </summary>
        public void ForceAttack(IBattleActor actor)
        {
            Debug.Log("ForceAttack:------------" + actor.VOBattleActor.cfgBattleActor.Name);
            actor.VOBattleActor.forceAttack = true;
            actor.VOBattleActor.alreaDis = BattleConsts.ORDER_MAX_LENGTH;
            actor.VOBattleActor.restTime = 0;
        }

        public void PrintOrder()
        {
            Debug.LogWarning(" Speed Order Print------------------------------------------------------------");
            if (AttackOrder == null)
            {
                return;
            }
            for (int i = 0; i < AttackOrder.Count; i++)
            {
                IBattleActor actor = AttackOrder[i];
                PrintActor(actor);
            }
            Debug.LogWarning("Speed Order Print =============================================================");
        }

        private void PrintActor(IBattleActor actor)
        {
            VOBattleActor voActor = actor.VOBattleActor;
            string s = "BattleID: {4}, Actor Name:{0} HP:{6}:{8} Speed:{1} RestTime:{2} Dis:{3} DisReal:{5} ForceAttack:{7}";
            // Format slots 5 and 8 print raw Fix64 values next to the readable ones.
            Debug.LogWarningFormat(s, voActor.cfgBattleActor.Name, voActor.speed, voActor.restTime, (int)voActor.alreaDis, voActor.battleId, voActor.alreaDis.RawValue, voActor.hp, voActor.forceAttack, voActor.hp.RawValue);
        }

        public void Clear()
        {
            if (AttackOrder != null)
            {
                AttackOrder.Clear();
                // Leaves the field null, so AddActor and UpdateUIOrder do nothing, and FirstActor,
                // NextActor and Sort need InitActors to run again.
                AttackOrder = null;
            }
        }

        /// <summary>
        /// 按顺序排序
        /// </summary>
        public void Sort()
        {
            // Swaps whenever Compare returns 1, so after pass i the earliest actor of the rest
            // sits at i.
            for (int i = 0; i < AttackOrder.Count; i++)
            {
                for (int j = i + 1; j < AttackOrder.Count; j++)
                {
                    int result = Compare(AttackOrder[i], AttackOrder[j]);
                    if (result == 1)
                    {
                        IBattleActor temp = AttackOrder[j];
                        AttackOrder[j] = AttackOrder[i];
                        AttackOrder[i] = temp;
                    }
                }
            }
        }

        /// <summary>
        /// 将强制出手的人，顺次排到前面去
        /// </summary>
        public void SortForceAttack()
        {
            List<IBattleActor> sortedList = new List<IBattleActor>();
            // Scans from the end so RemoveAt does not shift unscanned items. Forced actors
            // therefore end up in the reverse of their sorted order, ahead of all other actors in
            // their sorted order.
            for (int i = AttackOrder.Count - 1; i >= 0; i--)
            {
                if (AttackOrder[i].VOBattleActor.forceAttack)
                {
                    sortedList.Add(AttackOrder[i]);
                    AttackOrder.RemoveAt(i);
                }
            }

            while (AttackOrder.Count > 0)
            {
                sortedList.Add(AttackOrder[0]);
                AttackOrder.RemoveAt(0);
            }
            AttackOrder = sortedList;
        }
        public bool CompareForce(IBattleActor actor1, IBattleActor actor2)
        {
            VOBattleActor voActor1 = actor1.VOBattleActor;
            VOBattleActor voActor2 = actor2.VOBattleActor;
            if (voActor1.forceAttack == false)
            {
                return true;
            }

            if (voActor2.forceAttack == false)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns 1 when actor1 should come later. A smaller restTime comes first, then a higher
        /// final speed, then a larger battleId. With rest times 2 and 3, the actor with 2 is first.
        /// </summary>
        public int Compare(IBattleActor actor1, IBattleActor actor2)
        {
            VOBattleActor voActor1 = actor1.VOBattleActor;
            VOBattleActor voActor2 = actor2.VOBattleActor;

            Fix64 speed1 = CacualteFinalSpeed(actor1);
            Fix64 speed2 = CacualteFinalSpeed(actor2);

            if (voActor1.restTime == voActor2.restTime)
            {
                if (speed1 == speed2)
                {
                    if (voActor1.battleId < voActor2.battleId)
                    {
                        return 1;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    return speed1 < speed2 ? 1 : -1;
                }
            }
            else
            {
                return voActor1.restTime > voActor2.restTime ? 1 : -1;
            }
        }
    }

}
