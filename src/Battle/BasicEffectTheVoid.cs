/*
 * On apply, strips every other buff from the target and disables the BoxCollider on its root
 * object; removal re-enables it.
 */
namespace Battle
{
    class BasicEffectTheVoid : AbsBasicEffect
    {
        
        public BasicEffectTheVoid() : base()
        {

        }

        public override void ApplyBuff(IBattleBuff buff)
        {
            Singleton<BattleBuffsControl>.instance.ClearAllBuffExcept(buff.Target.BattleID, buff);
            // GetComponent looks only on the root object and returns null if no BoxCollider is
            // there, so .enabled would throw.
            buff.Target.gameobject.GetComponent<UnityEngine.BoxCollider>().enabled = false;
        }

        public override void OnDisApplyBuff(IBattleBuff buff)
        {
            buff.Target.gameobject.GetComponent<UnityEngine.BoxCollider>().enabled = true;
        }
    }
}
