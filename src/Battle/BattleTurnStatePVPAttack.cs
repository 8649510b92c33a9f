/*
 * Plays back in the client a skill that the PVP server has already decided. A battle command's ids
 * are resolved to actors and a skill, and the skill then runs as a coroutine. Playback is sped up
 * so it ends when the server expects it to. Actors standing in front of the target can be moved to
 * a background layer while it plays. Exit and Clear force the running skill and its child
 * coroutines to complete and restore the layer; Exit also restores the normal battle speed and the
 * camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Battle
{

    class BattleTurnStatePVPAttack : AbsBattleTurnState
    {
        /// <summary>
        /// Handles of the running skill, kept so ForceFinishSkill can stop it and force it to
        /// complete.
        /// </summary>
        private Coroutine coroutineSkill;
        private IEnumerator enumeratorSkill;
        private IBattleSkill currentSkill;

        /// <summary>
        /// Actors moved to the background layer by SetActorToBackground; SetActorToFront puts them
        /// back on the Default layer.
        /// </summary>
        private List<IBattleActor> currentBackActors;
        private VOSkill currentVOSkill;
        public BattleTurnStatePVPAttack(BattleTurn battleTurn) : base(battleTurn) { }

        public override void Enter()
        {
        }


        /// <summary>
        /// 计算演示技能的时间缩放，追赶服务器时间，最小为1
        /// </summary>
        /// <param name="voSkill"></param>
        /// <param name="voBattleCommand"></param>
        /// <returns></returns>
        private float GetTimeScale(VOSkill voSkill, VOBattleCommand voBattleCommand)
        {
            // Server now is estimated the same way as in the base countdown: serverTime plus the
            // client time elapsed since clientTime.
            BattleInfo battleInfo = BattleManager.instance.BattleInfo;
            long route = voSkill.cfgSkillEx.Duration;
            long clientCurrentTime = (long)(Time.unscaledTime * 1000);
            long diffTime = clientCurrentTime - battleInfo.clientTime;
            long serverCurrentTime = battleInfo.serverTime + diffTime;
            // The scale is the skill duration divided by the time left before the server's end
            // point. Example: Duration 2000, server_time 100000 and an estimated server now of
            // 101000 give destTime 102000, 1000 ms left, and a scale of 2. Any ratio below 1
            // becomes 1, including a negative one once destTime has passed, so playback is never
            // slowed down.
            long destTime = voBattleCommand.server_time + route;
            float remainTime = destTime - serverCurrentTime;
            float result = route / remainTime;
            if (result < 1f)
            {
                result = 1f;
            }

            return Math.Abs(result);
        }
        private void SetActorToFront()
        {
            if (currentBackActors == null || currentBackActors.Count <= 0)
            {
                return;
            }
            if (BattleManager.instance.IsLoading())
            {
                return;
            }
            BattleHelper.SetLayerRecursively(LayerType.Default, currentBackActors);
        }

        /// <summary>
        /// Does nothing while loading, when Fix_intersection is 0, or when there are no targets.
        /// Otherwise, the actors at the front positions for the first target's position and side
        /// move to the BattleBg layer.
        /// </summary>
        private void SetActorToBackground(VOSkill voSkill, List<IBattleActor> targets)
        {
            if (BattleManager.instance.IsLoading())
            {
                return;
            }

            if (voSkill.cfgSkillEx.Fix_intersection == 0)
            {
                //交战位置不改变
                return;
            }

            if (targets.Count <= 0)
            {
                return;
            }
            List<int> frontPoses = Singleton<BattleSceneControl>.instance.GetFrontTopPos(targets[0].VOBattleActor.posIndex, targets[0].VOBattleActor.side);
            currentBackActors = Singleton<BattleActorControl>.instance.GetActorByPoses(frontPoses, targets[0].VOBattleActor.side);
            if (currentBackActors == null || currentBackActors.Count <= 0)
            {
                return;
            }
            
            BattleHelper.SetLayerRecursively(LayerType.BattleBg, currentBackActors);
        }

        /// <summary>
        /// Resolves the command's ids into the releaser, click target, skill and targets. The
        /// command is attached to the skill because GetTimeScale reads its server_time.
        /// </summary>
        public override void OnPVPBattleCommand(VOBattleCommand voBattleCommand)
        {
            Debug.Log("BattleTurnStatePVPSelect OnPVPBattleCommand ==" + voBattleCommand);
            IBattleActor releaser = Singleton<BattleActorControl>.instance.GetActorByBattleId(voBattleCommand.releaser_id);
            IBattleActor clickTarget = Singleton<BattleActorControl>.instance.GetActorByBattleId(voBattleCommand.click_target_battle_id);
            VOSkill voSkill = Singleton<BattleSkillControl>.instance.GetSkil(voBattleCommand.skill_id, voBattleCommand.releaser_id);
            List<IBattleActor> targets = Singleton<BattleActorControl>.instance.GetActorsByBattleIds(voBattleCommand.target_battle_ids);
            voSkill.voBattleCommand = voBattleCommand;

            ConfirmSkill(voSkill, releaser, clickTarget, targets);
        }

        /// <summary>
        /// When a next-turn auto attack is pending, has not run yet, and belongs to this releaser,
        /// its buff effect is applied now.
        /// </summary>
        private void CheckIfPlayExtraAffect(IBattleActor releaser)
        {
            ITurnAutoAttack autoAttack = BattleManager.instance.NextTurnAutoAttack;
            if (autoAttack != null && !autoAttack.Excuted && releaser.BattleID == autoAttack.Releaser.BattleID)
            {
                AbsBasicEffect.AffectEffect(autoAttack.CfgBattleBuff, autoAttack.Releaser);
            }
        }

        public override void ConfirmSkill(VOSkill voSkill, IBattleActor releaser, IBattleActor clickTarget, List<IBattleActor> targets)
        {
            // The clicked target becomes the main target before the extra effect and the playback
            // run.
            releaser.VOBattleActor.mainTarget = clickTarget;
            CheckIfPlayExtraAffect(releaser);

            AnimateSkill(voSkill, releaser, clickTarget, targets);
        }

        /// <summary>
        /// 播放技能
        /// </summary>
        protected virtual void AnimateSkill(VOSkill voSkill, IBattleActor releaser, IBattleActor clickTarget, List<IBattleActor> targets)
        {
            currentVOSkill = voSkill;

            //skill is async, if force loading, this skill cant finish
            currentVOSkill.isForceRelease = BattleManager.instance.IsLoading();

            // The command is held in a local because OnConfirmSkill takes the skill by ref and may
            // replace it. After that call, the command is put back onto whichever skill results.
            VOBattleCommand voBattleCommand = voSkill.voBattleCommand;
            //clear last hurts
            Singleton<BattleHurtsControl>.instance.ClearTargetHurtAnimats(releaser);

            // This is -1 when isReduceLinghuo was already true, otherwise the skill's id. The flag
            // is then set, so a later release of the same skill object gets -1. The id is passed
            // to ChangeLinghuo.
            int notReduceLinghuoSkillId = voSkill.isReduceLinghuo ? -1 : voSkill.id;
            Debug.LogWarningFormat("^^^^^^^^^^^^^NotReduceLinghuoSkillId ================:{0} ", notReduceLinghuoSkillId);
            voSkill.isReduceLinghuo = true;

            Singleton<BattleBuffsControl>.instance.OnConfirmSkill(ref voSkill, ref releaser, ref clickTarget, ref targets);

            SetActorToBackground(voSkill, targets);

            voSkill.voBattleCommand = voBattleCommand;
            Singleton<BattleLinghControl>.instance.ChangeLinghuo(releaser, voSkill, notReduceLinghuoSkillId);
            currentSkill = new BattleSkill();
            // ReleaseSkill receives a new list holding the same targets.
            enumeratorSkill = currentSkill.ReleaseSkill(voSkill, releaser, targets.ToList<IBattleActor>());
            coroutineSkill = Singleton<BattleCoroutControl>.instance.Start(enumeratorSkill);

            SetTimeScale(voSkill);
        }

        /// <summary>
        /// PVP演示技能时需要加速演示，方便客户端同步
        /// </summary>
        /// <param name="voSkill"></param>
        protected virtual void SetTimeScale(VOSkill voSkill)
        {
            float scaleNeed = GetTimeScale(voSkill, voSkill.voBattleCommand);
            Debug.LogWarningFormat("----------ConfirmSkill ScaleNeed:{0}", scaleNeed);
            // Multiplies the catch-up scale by the player's battle speed; SetTimeScaleBack
            // restores the plain battle speed.
            Time.timeScale = scaleNeed * BattleManager.instance.SpedBattle;
        }

        /// <summary>
        /// 恢复战斗速度
        /// </summary>
        protected virtual void SetTimeScaleBack()
        {
            BattleManager.instance.ChangeBattleSpeed(BattleManager.instance.SpedBattle);
        }

        private int GetSkillReleaseDuration(VOSkill voSkill)
        {
            // Super skills add their Showtime to the duration; for example, 2000 + 1500 gives 3500
            // ms.
            if (voSkill.cfgSuperSkillEx != null)
            {
                //持续时间时间+ 大招动作时间
                return voSkill.cfgSkillEx.Duration + voSkill.cfgSuperSkillEx.Showtime;
            }
            return voSkill.cfgSkillEx.Duration;
        }
        public override void Clear()
        {
            ForceFinishSkill();
            coroutineSkill = null;
            enumeratorSkill = null;
            currentBackActors = null;
        }

        public override void OnPVPServerStateWillFinish(long finishTime)
        {
            base.OnPVPServerStateWillFinish(finishTime);
        }

        public override void Exit()
        {
            Debug.LogWarning("----------BattleTurnStatePVPAttack Exit!!!!!!");
            ForceFinishSkill();

            SetTimeScaleBack();
            Singleton<BattleCamerControl>.instance.ZooBackForce();
            currentBackActors = null;
        }
        /// <summary>
        /// Stops the main coroutine and every coroutine the skill recorded. It then forces the
        /// main, bullet, hurt, target and other enumerators to complete and clears the coroutine
        /// list. The layers are restored even when no skill is running.
        /// </summary>
        private void ForceFinishSkill()
        {
            if (currentSkill != null)
            {
                Singleton<BattleCoroutControl>.instance.Stop(coroutineSkill);
                StopAllSkillCorotines(currentSkill);
                BattleHelper.ForceCompleteEnumerator(enumeratorSkill);
                BattleHelper.ForceCompleteEnumerator(currentSkill.EnumeratorBullets);
                BattleHelper.ForceCompleteEnumerator(currentSkill.EnumeratorHurts);
                BattleHelper.ForceCompleteEnumerator(currentSkill.EnumeratorSkillTarget);
                BattleHelper.ForceCompleteEnumerator(currentSkill.EnumeratorOthers);
                if (!currentSkill.IsHurtComplete)
                {
                    Debug.LogErrorFormat("-------------------- skill: not complete --------------", currentSkill.IsHurtComplete);
                }
                currentSkill.Coroutines.Clear();
            }

            if (currentVOSkill != null)
            {
                currentVOSkill.isForceRelease = false;
            }

            SetActorToFront();
        }

        private void StopAllSkillCorotines(IBattleSkill currentSkill)
        {
            for (int i = 0; i < currentSkill.Coroutines.Count; i++)
            {
                Singleton<BattleCoroutControl>.instance.Stop(currentSkill.Coroutines[i]);
            }
        }
    }
}
