/*
 * After a skill lands, a single roll at chance paramss[0] decides whether every buff id in
 * paramss[1..] is added from the releaser to the target.
 */
namespace Battle
{
    /// <summary>
    /// 施加技能后概率给目标施加buff：参数1，技能触发概率；参数2~n：buff配置id
    /// </summary>
    class BasicEffectSkillBringBuff : AbsBasicEffect
    {
        public override void OnAfterApplySkill(VOSkill voSkill, IBattleActor releaser, IBattleActor target, int targetCount, CaculateHurtResult result)
        {
            bool isPass = BattleRandom.instance.IsPassRandom(paramss[0]);
            if (isPass)
            {
                for (int i = 1; i < paramss.Length; i++)
                {
                    BattleBuffsControl.instance.AddBuff(paramss[i], releaser, target);
                }
            }
        }
    }
}
