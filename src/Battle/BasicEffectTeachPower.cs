namespace Battle
{
    /// <summary>
    /// 自己释放技能后，按目标身上参数1效果类型buff的数量乘以参数2的概率触发：给技能目标施加参数3编号的buff
    /// </summary>
    class BasicEffectTeachPower : AbsBasicEffect
    {
        /// <summary>
        /// Runs only for skills released by the buff's own target.
        /// </summary>
        public override void OnAnyAfterSkill(VOSkill voSkill, CaculateHurtResult hurtResult, IBattleActor releaser, IBattleActor target)
        {
            if (releaser.BattleID != buff.Target.BattleID) {
                return; }
            int count = BattleBuffsControl.instance.GetSameBuffEffectTypeCount(target.BattleID, paramss[0]);
            // Example: 3 matching buffs on the skill target with paramss[1] 10 give a roll of 30;
            // zero matches give 0.
            int rate = count * paramss[1];
            bool isPass = BattleRandom.instance.IsPassRandom(rate);
            if (isPass)
            {
                BattleBuffsControl.instance.AddBuff(paramss[2], releaser, target);
            }
        }
    }
}
