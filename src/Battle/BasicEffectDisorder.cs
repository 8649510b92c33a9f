/*
 * Confusion effect. While it is active, and unless the releaser holds Codefense or Sneer, it swaps
 * the chosen skill for the releaser's first skill. The target becomes a random enemy other than
 * the clicked one.
 */
using System.Collections.Generic;

namespace Battle
{
    class BasicEffectDisorder : AbsBasicEffect
    {
        public override void OnConfirmSkill(ref VOSkill voSkill, ref IBattleActor releaser, ref IBattleActor clickTarget, ref List<IBattleActor> targets)
        {
            if (!buff.IsAffect())
            {
                return;
            }

            // 有护主或嘲讽则不生效
            if (Singleton<BattleBuffsControl>.instance.HasAnyBasicEffectBuff(releaser.BattleID, BasicEffectType.Codefense))
            {
                return;
            }
            if (Singleton<BattleBuffsControl>.instance.HasAnyBasicEffectBuff(releaser.BattleID, BasicEffectType.Sneer))
            {
                return;
            }
            // Resolves to the releaser's opposite side either way: a clicked ally flips to the
            // other side, and a clicked enemy keeps its own side.
            BattleSideType side = clickTarget.VOBattleActor.side == releaser.VOBattleActor.side ? GetOpsiteSide(releaser.VOBattleActor.side) : clickTarget.VOBattleActor.side;

            voSkill = releaser.VOBattleActor.skills[0];

            List<IBattleActor> sideActors = Singleton<BattleActorControl>.instance.GetSideAliveActors(side);
            // Enemies A, B and C with A clicked yields B or C at random. With one or no living
            // enemy the list is used unchanged, so targets may be the clicked actor or empty.
            if (sideActors.Count > 1)
            {
                sideActors.Remove(clickTarget);
                IBattleActor oneTarget = Singleton<BattleRandom>.instance.GetRandomList<IBattleActor>(sideActors);
                targets = new List<IBattleActor> { oneTarget };

            }
            else
            {
                targets = sideActors;
            }
        }

        private static BattleSideType GetOpsiteSide(BattleSideType side)
        {
            return side == BattleSideType.Left ? BattleSideType.Right : BattleSideType.Left;
        }
    }
}
