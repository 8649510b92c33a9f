/*
 * Skill playback contract. ReleaseSkill is the coroutine form and ForceSkill the immediate form
 * taking the same arguments. The properties expose the parts of a running release: Unity Coroutine
 * handles, enumerator lists split into bullets, hurts and others, and a single target enumerator.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    /// <summary>
    /// 战斗技能:  释放技能包含技能动画效果 + 技能生效状态回调(不包括BUFF状态)
    /// </summary>
    interface IBattleSkill
    {
        /// <summary>
        /// 释放技能
        /// </summary>
        /// <param name="voskill"></param>
        /// <param name="releaser"></param>
        /// <param name="targets">IBattleActor</param>
        /// <returns>先执行协程运行技能动画效果，等协程执行完再执行自身的回调效果</returns>
        System.Collections.IEnumerator ReleaseSkill(VOSkill voskill, IBattleActor releaser, List<IBattleActor> targets);
        /// <summary>
        /// 强制释放
        /// </summary>
        /// <param name="voskill"></param>
        /// <param name="releaser"></param>
        /// <param name="targets"></param>
        void ForceSkill(VOSkill voskill, IBattleActor releaser, List<IBattleActor> targets);
        /// <summary>
        /// Read-only flag that callers can poll while the hurt part of a release is still running.
        /// </summary>
        bool IsHurtComplete
        {
            get;
        }
        /// <summary>
        /// Holds Unity Coroutine handles, which can be passed to StopCoroutine to halt a release
        /// part-way.
        /// </summary>
        List<Coroutine> Coroutines
        {
            get;
        }
        List<System.Collections.IEnumerator> EnumeratorBullets
        {
            get;
        }
        List<System.Collections.IEnumerator> EnumeratorHurts
        {
            get;
        }
        List<System.Collections.IEnumerator> EnumeratorOthers
        {
            get;
        }
        System.Collections.IEnumerator EnumeratorSkillTarget
        {
            get;
        }
        /// <summary>
        /// Destory, spelled as it stands, is the teardown call.
        /// </summary>
        void Destory();
    }
}
