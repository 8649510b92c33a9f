/*
 * At the end of the holder's own turn, while active, heals the living actor on its side with the
 * lowest HP share. The heal is paramss[0]/rate_denominator of the holder's max HP for each enemy
 * carrying a Sleep buff. Sort and Compare order the candidates for that pick.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Battle
{
    class BasicEffectNightmare : AbsBasicEffect
    {
        public override void OnAnyTurnEnd(IBattleBuff buff, IBattleActor releaser)
        {
            if (releaser.BattleID != buff.Target.BattleID)
            {
                return;
            }
            if (!buff.IsAffect())
            {
                return;
            }
            BattleSideType target_side = releaser.VOBattleActor.side == BattleSideType.Left ? BattleSideType.Right : BattleSideType.Left;
            int count = Singleton<BattleBuffsControl>.instance.GetAllActorsWithSameBasicEffectBuff(BasicEffectType.Sleep, target_side).Count;
            // Example: a ratio of 0.05, max HP 2000 and 3 sleeping enemies give 300. The int cast
            // drops fractions, and with no sleepers there is no heal.
            Fix64 add_hp = (Fix64)paramss[0] / BattleFormula.rate_denominator * releaser.VOBattleActor.hpMax * (Fix64)count;
            add_hp = (int)add_hp;
            if (add_hp <= Fix64.Zero)
            {
                return;
            }
            List<IBattleActor> actors = Singleton<BattleActorControl>.instance.GetSideAliveActors(releaser.VOBattleActor.side);
            if (actors.Count <= 0)
            {
                return;
            }
            Sort(actors);
            IBattleActor first = actors.First<IBattleActor>();
            first.VOBattleActor.hp += add_hp;
            Singleton<BattleEffecControl>.instance.TextBloodToTarget(first, add_hp);
        }

        /// <summary>
        /// Joins the BattleIDs with a comma after each, for example "3,7,". An empty list gives an
        /// empty string.
        /// </summary>
        private string printActor(List<IBattleActor> actors)
        {
            string result = string.Empty;
            for (int i = 0; i < actors.Count; i++)
            {
                result += actors[i].BattleID + ",";
            }
            return result;
        }

        /// <summary>
        /// Exchange sort in place. After pass i, slot i holds the actor Compare ranks first among
        /// the rest: lowest HP share, with ties going to the higher battleId.
        /// </summary>
        public void Sort(List<IBattleActor> actors)
        {
            for (int i = 0; i < actors.Count; i++)
            {
                for (int j = i + 1; j < actors.Count; j++)
                {
                    int result = Compare(actors[j], actors[i]);
                    if (result == 1)
                    {
                        IBattleActor temp = actors[j];
                        actors[j] = actors[i];
                        actors[i] = temp;
                    }
                }
            }
        }
        /// <summary>
        /// Returns 1 when actor1 has the lower HP share and -1 when it is higher. Equal shares
        /// compare battleId and never return 0, so equal ids yield -1 and no swap.
        /// </summary>
        public int Compare(IBattleActor actor1, IBattleActor actor2)
        {
            Fix64 hp1 = actor1.VOBattleActor.hp / actor1.VOBattleActor.hpMax;
            Fix64 hp2 = actor2.VOBattleActor.hp / actor2.VOBattleActor.hpMax;
            if (hp1 > hp2)
            {
                return -1;
            }
            else if (hp1 < hp2)
            {
                return 1;
            }
            else
            {
                return actor1.VOBattleActor.battleId > actor2.VOBattleActor.battleId ? 1 : -1;
            }
        }
    }
}
