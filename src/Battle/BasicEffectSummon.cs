/*
 * Before the skill applies, fills free positions on the releaser's side with monsters whose config
 * ids are paramss[1..], each at paramss[0] percent of its config current HP. Positions are taken
 * from the end of the free list and dropped as they are used, and summoning stops when none
 * remain. Each new actor gets Welcome and joins the turn order, and blood bars are reset once
 * after the loop.
 */
using Newtonsoft.Json;

namespace Battle
{
    class BasicEffectSummon : AbsBasicEffect
    {
        public override void OnBeforApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount)
        {
            BattleSideType side = releaser.VOBattleActor.side;
            var poses = BattleSceneControl.instance.GetPosesRemain(side);
            if (poses.Count > 0)
            {
                Fix64 hpProperty = Fix64.c(paramss[0]) / BattleFormula.rate_denominator;
                for (int i = 1; i < paramss.Length; i++)
                {
                    if (poses.Count > 0)
                    {
                        int pos = poses[poses.Count - 1];
                        var cfgMonster = MonsterConfig.instance.Get(paramss[i]);
                        BattleActorInfo info = new BattleActorInfo(cfgMonster);
                        info.side = side;
                        // Example: a percent of half of rate_denominator halves the monster's
                        // configured current HP.
                        info.attribInfo.curHp *= hpProperty;
                        IBattleActor iActor;

                        // The two calls differ only in the final flag, which follows
                        // IsServerActor.
                        if (BattleActorControl.instance.IsServerActor())
                        {
                            iActor = BattleActorControl.instance.AddActor(info, BattleConsts.POS_TOTAL_LEFT, pos, true);
                        } else
                        {
                            iActor = BattleActorControl.instance.AddActor(info, BattleConsts.POS_TOTAL_LEFT, pos, false);
                        }
                        iActor.Welcome();
                        BattleOrderControl.instance.AddActor(iActor);
                        poses.RemoveAt(poses.Count - 1);
                    } else
                    {
                        break;
                    }
                }
                BattleUIControl.instance.ResetBloodbars();
            }
        }
    }
}
