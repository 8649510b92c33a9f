/*
 * The entry state of a battle actor. Enter starts two coroutines on the shared
 * BattleCoroutControl: one plays the join animation and then the idle animation, the other spawns
 * the join effect after its configured delay. For an NPC, Enter also shows the talk line from the
 * monster config. Exit stops both coroutines and then passes each one to
 * BattleHelper.ForceCompleteEnumerator.
 */
using UnityEngine;
using System.Collections;
using TDStruct;
using System.Collections.Generic;
using DG.Tweening;

namespace Battle
{
    class BattleActorStateWelcome : AbsBattleActorState
    {
        /// <summary>
        /// These are kept so that Exit can stop the same enumerator instances that Enter started.
        /// </summary>
        IEnumerator enterAnim;
        IEnumerator enterEffe;
        public BattleActorStateWelcome(IBattleActor battleActor) : base(battleActor, ActorStateType.Welcome)
        {

        }

        public override void Enter()
        {
            enterAnim = PlayEnterAnim();
            Singleton<BattleCoroutControl>.instance.Start(enterAnim);
            enterEffe = PlayEnterEffect();
            Singleton<BattleCoroutControl>.instance.Start(enterEffe);
            PlayTalk();
        }

        private void PlayTalk()
        {
            bool isNpc = battleActor.VOBattleActor.battleActorInfo.is_npc;
            if (isNpc)
            {
                TDStruct.Monster cfgNpc = Singleton<MonsterConfig>.instance.Get(battleActor.VOBattleActor.battleActorInfo.cfgId);
                // The config writes the literal text "null" when there is no talk line.
                if (cfgNpc.Npc_talk == "null")
                {
                    return;
                }
                Singleton<BattleUIControl>.instance.SkillTalk(cfgNpc.Npc_talk, 0, 2000, battleActor);
            }
        }
        
        #region Play Enter Anim and Effect
        private IEnumerator PlayEnterAnim()
        {
            // AlwaysAnimate keeps the join animation playing even when the renderers are off
            // screen. Culling goes back to BasedOnRenderers once the idle animation starts.
            battleActor.animation.cullingType = AnimationCullingType.AlwaysAnimate;
            yield return BattleHelper.WaitFromAnimationComplete(battleActor, 
                battleActor.VOBattleActor.cfgBattleActor.Join_anim);
            battleActor.PlayAnimation(battleActor.VOBattleActor.cfgBattleActor.Anim_idle);
            battleActor.animation.cullingType = AnimationCullingType.BasedOnRenderers;
        }

        private IEnumerator PlayEnterEffect()
        {
            TDStruct.BattleActor cfgActor = battleActor.VOBattleActor.cfgBattleActor;
            BattleSideType side = battleActor.VOBattleActor.side;
            // The delay is waited out before the effect is checked, so a missing effect still
            // holds this coroutine for the delay.
            yield return  new BattleWait(cfgActor.Join_effect_delay);
            // Both a real null and the text "null" mean there is no join effect.
            if (cfgActor.Join_effect == null || cfgActor.Join_effect == "null")
            {
                yield break;
            }
            Singleton<BattleEffecControl>.instance.AddEffectToSceneAuto(cfgActor.Join_effect, battleActor.gameobject,
                (BindPointType) cfgActor.Join_effect_node, cfgActor.Join_effect_duration, side);
        }

        public override void Exit()
        {
            Singleton<BattleCoroutControl>.instance.Stop(enterAnim);
            Singleton<BattleCoroutControl>.instance.Stop(enterEffe);
            BattleHelper.ForceCompleteEnumerator(enterAnim);
            BattleHelper.ForceCompleteEnumerator(enterEffe);
        }
        #endregion
    }
}
