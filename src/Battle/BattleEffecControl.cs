/*
 * Spawns, orients and times out the visuals of battle skills: forward and back move effects, the
 * skill's own effect, hurt effects and floating HP numbers. Each public entry point first checks
 * the skill config for a missing asset name. It then runs a coroutine through BattleCoroutControl
 * that may wait, builds the prefab with AddEffectToTarget or AddEffectToScene, waits for the
 * configured time and destroys the prefab in AutoDestroy. Effects not parented to an actor go into
 * the shared effects list, so Clear can destroy any that are still alive, and AutoDestroy removes
 * each one from that list when it ends. A prefab with exactly two children named left_side and
 * right_side shows only the child that matches the target's side.
 */
using System;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    internal class BattleEffecControl : Singleton<BattleEffecControl>
    {
        /// <summary>
        /// Tracks effects that sit loose in the scene. Effects parented to an actor in
        /// AddEffectToTarget are never added here, so Clear does not reach them.
        /// </summary>
        private List<GameObject> effects = new List<GameObject>();

        public void MoveF_EffectToTarget(VOSkill voSkill, IBattleActor target)
        {
            var cfgSkillEx = voSkill.cfgSkillEx;
            // A null name or the literal text "null", with surrounding spaces trimmed, means the
            // skill has no forward move effect, so no coroutine is started.
            if (cfgSkillEx.Move_f_effect_ab == null || cfgSkillEx.Move_f_effect_ab.Trim() == "null")
            {
                return;
            }
            Singleton<BattleCoroutControl>.instance.Start(AddMoveF_EffectToTarget(voSkill, target));
        }

        public void MoveB_EffectToTarget(VOSkill voSkill, IBattleActor target)
        {
            var cfgSkillEx = voSkill.cfgSkillEx;
            if (cfgSkillEx.Move_b_effect_ab == null || cfgSkillEx.Move_b_effect_ab.Trim() == "null")
            {
                return;
            }
            Singleton<BattleCoroutControl>.instance.Start(AddMoveB_EffectToTarget(voSkill, target));
        }

        /// <summary>
        /// Unlike the other public entry points, this returns its coroutine for the caller to yield
        /// on or start, rather than starting it itself.
        /// </summary>
        public IEnumerator SkillEffectToTarget(VOSkill voSkill, IBattleActor target)
        {
            if (voSkill.isForceRelease)
            {
                yield break;
            }
            // Here the name is compared to "null" as given, with no trimming.
            if (voSkill.cfgSkillEx.Skill_effect_ab == null || voSkill.cfgSkillEx.Skill_effect_ab == "null")
            {
                yield break;
            }

            // Only target types 4 and 5 request parenting. The request is ignored when
            // Hide_duration is positive, because the scene branch in AddSkillEffectToTarget always
            // tracks the effect.
            bool isParent = (voSkill.cfgSkill.Target_type == 5 || voSkill.cfgSkill.Target_type == 4);
            yield return AddSkillEffectToTarget(voSkill, target, isParent);
        }

        public void HurtEffectToTarget(VOSkill voSkill, IBattleActor target, CaculateHurtResult result, int hurt_duration, bool showEffect = true)
        {
            // When no HP is lost, nothing is shown at all unless Is_force_hurt_effect is non-zero.
            if (result.lostHp == Fix64.Zero && voSkill.cfgSkillEx.Is_force_hurt_effect == 0)
            {
                return;
            }

            // Lost HP is negated for display, so a loss of 25 is shown through the int overload as
            // -25.
            this.HurtEffectToTarget(voSkill, target, -(int)(long)result.lostHp, hurt_duration, showEffect, result.isCrit);
        }

        public void HurtEffectToTarget(VOSkill voSkill, IBattleActor target, int lostHP, int hurt_duration, bool showEffect = true, bool isCrit = false)
        {
            // The HP display is refreshed even for force-released skills, which then skip both the
            // number and the effect.
            target.UpdateHpShow();
            if (voSkill.isForceRelease)
            {
                return;
            }
            // The number is shown before the showEffect check, so showEffect false still shows the
            // number. A value of 0 is dropped in AddTextBloodToTarget.
            this.AddTextBloodToTarget(target, lostHP, isCrit);
            if (!showEffect)
            {
                return;
            }
            if (voSkill.cfgSkillEx.Hurt_effect_ab == null || voSkill.cfgSkillEx.Hurt_effect_ab == "null")
            {
                return;
            }

            // Hurt effects take parenting from the Is_parent_node flag, while skill effects take
            // it from the target type.
            bool isParent = voSkill.cfgSkillEx.Is_parent_node == 1;
            Singleton<BattleCoroutControl>.instance.Start(AddHurtEffectToTarget(voSkill, target, hurt_duration, isParent));
        }

        public void TextBloodToTarget(IBattleActor target, Fix64 healHp)
        {
            // The Fix64 amount is narrowed through long to int and passed on without negation,
            // unlike the hurt path.
            this.TextBloodToTarget(target, (int)(long)healHp);
        }

        public void TextBloodToTarget(IBattleActor target, int healHp)
        {
            target.UpdateHpShow();
            AddTextBloodToTarget(target, healHp, false);
        }

        private IEnumerator AddMoveB_EffectToTarget(VOSkill voSkill, IBattleActor target)
        {
            var cfgSkillEx = voSkill.cfgSkillEx;
            // The wait is skipped when the delay is zero or negative.
            if (cfgSkillEx.Move_b_effect_delay > 0)
            {
                yield return new BattleWait(cfgSkillEx.Move_b_effect_delay);
            }
            var side = target.VOBattleActor.side;
            GameObject effectGO = this.AddEffectToTarget(cfgSkillEx.Move_b_effect_ab, cfgSkillEx.Move_b_effect_pfb, target.gameobject,
                                (BindPointType)cfgSkillEx.Move_b_effect_node, side);
            yield return this.AutoDestroy(effectGO, cfgSkillEx.Move_b_effect_duration);
        }

        private IEnumerator AddMoveF_EffectToTarget(VOSkill voSkill, IBattleActor target)
        {
            var cfgSkillEx = voSkill.cfgSkillEx;
            if (cfgSkillEx.Move_f_effect_delay > 0)
            {
                yield return new BattleWait(cfgSkillEx.Move_f_effect_delay);
            }
            var side = target.VOBattleActor.side;
            GameObject effectGO = this.AddEffectToTarget(cfgSkillEx.Move_f_effect_ab, cfgSkillEx.Move_f_effect_pfb, target.gameobject,
                              (BindPointType)cfgSkillEx.Move_f_effect_node, side, true);
            yield return this.AutoDestroy(effectGO, cfgSkillEx.Move_f_effect_duration);
        }

        private IEnumerator AddHurtEffectToTarget(VOSkill voSkill, IBattleActor target, int hurt_duration, bool isParent)
        {
            var cfgSkillEx = voSkill.cfgSkillEx;
            var side = target.VOBattleActor.side;
            GameObject effectGO = this.AddEffectToTarget(cfgSkillEx.Hurt_effect_ab, cfgSkillEx.Hurt_effect_prefab, target.gameobject,
                                (BindPointType)cfgSkillEx.Hurt_effect_node, side, isParent);
            // The lifetime comes from the caller's hurt_duration, not from the skill config.
            yield return this.AutoDestroy(effectGO, hurt_duration);
        }

        private IEnumerator AddSkillEffectToTarget(VOSkill voSkill, IBattleActor target, bool isParent = false)
        {
            var cfgSkillEx = voSkill.cfgSkillEx;
            // Waits even when the delay is zero, unlike the move effects, which skip non-positive
            // delays.
            yield return new BattleWait(cfgSkillEx.Skill_effect_delay);
            var side = target.VOBattleActor.side;
            GameObject effectGO;
            // With Hide_duration positive, the effect is placed in the scene at the bind point's
            // position, set as a world position, and is never parented. Otherwise the bind point
            // position is applied as a local position.
            if (cfgSkillEx.Hide_duration <= 0)
            {
                effectGO = this.AddEffectToTarget(cfgSkillEx.Skill_effect_ab, cfgSkillEx.Skill_effect_pfb, target.gameobject,
                                    (BindPointType)cfgSkillEx.Skill_effect_node, side, isParent);
            }
            else
            {
                effectGO = this.AddEffectToScene(cfgSkillEx.Skill_effect_ab, cfgSkillEx.Skill_effect_pfb, target.gameobject,
                                    (BindPointType)cfgSkillEx.Skill_effect_node, side);
            }
            yield return this.AutoDestroy(effectGO, cfgSkillEx.Skill_effect_duration);
        }

        private void AddTextBloodToTarget(IBattleActor target, int value, bool isCrit)
        {
            // Skipping zero keeps a "0" from floating over the actor.
            if (value == 0)
            {
                return;
            }
            Singleton<BattleBloodControl>.instance.AddTextBloodToTarget(target, value, isCrit);
        }

        public GameObject AddEffectToTarget(string abName, string animName, GameObject target, BindPointType bpt, BattleSideType side, bool isParent = false)
        {
            // When the prefab cannot be created, an empty untracked GameObject is returned so
            // callers never get null. AutoDestroy later destroys it.
            GameObject effect = BattleHelper.InstantiateGO(abName, animName);
            if (effect == null)
            {
                return new GameObject();
            }
            BindPoint bindPoint = target.GetComponentInChildren<BindPoint>();
            GameObject bindPointGO = BattleHelper.GetBindPointGO(bindPoint, bpt);
            bool hasLeftRight = CheckEffectHasLeftRight(effect);
            // CheckEffectHasLeftRight has just hidden both children, so only the child for this
            // side becomes visible.
            if (hasLeftRight)
            {
                int index = (side == BattleSideType.Left) ? 0 : 1;
                effect.transform.GetChild(index).gameObject.SetActive(true);
            }
            UnionTargetDirection(target, effect, hasLeftRight, side);
            // Position is set before SetParent, which keeps world position, so a parented effect
            // stays where it was placed.
            effect.transform.localPosition = BattleHelper.GetBindPointPos(bindPoint, bpt);
            if (isParent)
            {
                effect.transform.SetParent(target.transform, true);
            }
            else
            {
                effects.Add(effect);
            }
            return effect;
        }

        /// <summary>
        /// Returns true only for exactly two children named left_side then right_side, in that
        /// order, and hides both of them. Any other shape returns false and leaves the children as
        /// they are.
        /// </summary>
        private bool CheckEffectHasLeftRight(GameObject effect)
        {
            if (effect == null)
            {
                return false;
            }

            var t = effect.transform;
            if (t.childCount == 2)
            {
                if (t.GetChild(0).name == "left_side" && t.GetChild(1).name == "right_side")
                {
                    t.GetChild(0).gameObject.SetActive(false);
                    t.GetChild(1).gameObject.SetActive(false);
                    return true;
                }
            }
            return false;
        }

        private void UnionTargetDirection(GameObject target, GameObject effect, bool hasLeftRight, BattleSideType side)
        {
            if (effect == null)
            {
                return;
            }
            if (!hasLeftRight)
            {
                // A single-sided effect copies the target's local scale and world rotation.
                effect.transform.localScale = target.transform.localScale;
                effect.transform.rotation = target.transform.rotation;
                return;
            }
            // A two-sided effect is yawed by the target's yaw, minus 180 on the right side. For
            // example, a right-side target at yaw 180 gives 0. Rotate adds to the prefab's own
            // rotation, and the scale is left unchanged.
            float angleY = (side == BattleSideType.Left) ? (target.transform.eulerAngles.y) : (target.transform.eulerAngles.y - 180);
            effect.transform.Rotate(0, angleY, 0);
        }

        private void UnionSceneDirection(GameObject target, GameObject effect)
        {
            if (target.transform.lossyScale.x < 0)
            {
                Vector3 effectScale = effect.transform.localScale;
                effectScale.z *= -1;
                effect.transform.localScale = effectScale;
                float angleY = target.transform.eulerAngles.y;
                effect.transform.Rotate(new Vector3(0, angleY - 180, 0));
            }
            else
            {
                effect.transform.localRotation = target.transform.localRotation;
            }
        }

        public void AddEffectToSceneAuto(string abName, GameObject target, BindPointType bpt, int duration, BattleSideType side)
        {
            // With one name given, the asset name is also used as the prefab name.
            if (abName == null || abName == "null")
            {
                return;
            }
            this.AddEffectToSceneAuto(abName, abName, target, bpt, duration, side);
        }

        public void AddEffectToSceneAuto(string abName, string animName, GameObject target, BindPointType bpt, int duration, BattleSideType side)
        {
            if (abName == null || abName == "null")
            {
                return;
            }
            GameObject effect = this.AddEffectToScene(abName, animName, target, bpt, side);
            // The effect is handed to AutoDestroy for its lifetime, which the caller owns from
            // here.
            Singleton<BattleCoroutControl>.instance.Start(AutoDestroy(effect, duration));
        }

        /// <summary>
        /// This base scene overload applies side and scale but no position. The overload at 289
        /// sets the position afterward.
        /// </summary>
        public GameObject AddEffectToScene(GameObject target, string abName, string animName, BattleSideType side)
        {
            // As in AddEffectToTarget, a failed load returns an empty, untracked object.
            GameObject effect = BattleHelper.InstantiateGO(abName, animName);
            if (effect == null)
            {
                return new GameObject();
            }
            bool hasLeftRight = CheckEffectHasLeftRight(effect);
            if (hasLeftRight)
            {
                int index = (side == BattleSideType.Left) ? 0 : 1;
                effect.transform.GetChild(index).gameObject.SetActive(true);
            }
            // Scales uniformly by the target's local y scale. For example, an effect of (1,1,1) on
            // a target of (-1.5,1.5,1) becomes (1.5,1.5,1.5), so the target's x mirroring is not
            // carried over.
            CopyScaleValue(effect, target);
            effects.Add(effect);
            return effect;
        }

        public GameObject AddEffectToScene(string abName, GameObject target, BindPointType bpt, BattleSideType side)
        {
            return this.AddEffectToScene(abName, abName, target, bpt, side);
        }

        public GameObject AddEffectToScene(string abName, string animName, GameObject target, BindPointType bpt, BattleSideType side)
        {
            // The bind point position feeds the world-position overload below, unlike
            // AddEffectToTarget, which applies it as a local position.
            BindPoint bindPoint = target.GetComponentInChildren<BindPoint>();
            Vector3 pos = BattleHelper.GetBindPointPos(bindPoint, bpt);
            return AddEffectToScene(abName, animName, target, pos, side);
        }

        public GameObject AddEffectToScene(string abName, GameObject target, Vector3 pos, BattleSideType side)
        {
            return this.AddEffectToScene(abName, abName, target, pos, side);
        }

        public GameObject AddEffectToScene(string abName, string animName, GameObject target, Vector3 pos, BattleSideType side)
        {
            GameObject effect = AddEffectToScene(target, abName, animName, side);
            effect.transform.position = pos;
            return effect;
        }

        private void CopyScaleValue(GameObject go1, GameObject go2)
        {
            var yScale = go2.transform.localScale.y;
            var scale = go1.transform.localScale * yScale;
            go1.transform.localScale = scale;
        }

        /// <summary>
        /// The float and int overloads differ only in how the duration is passed to BattleWait. The
        /// Remove call does nothing for parented effects, which were never listed.
        /// </summary>
        private IEnumerator AutoDestroy(GameObject go, float duration)
        {
            yield return new BattleWait(duration);
            BattleHelper.Destroy(go);
            effects.Remove(go);
        }

        private IEnumerator AutoDestroy(GameObject go, int duration)
        {
            yield return new BattleWait(duration);
            BattleHelper.Destroy(go);
            effects.Remove(go);
        }

        public void Clear()
        {
            // Only tracked effects are destroyed here. Effects parented to actors are left for
            // their own AutoDestroy.
            for (var i = 0; i < effects.Count; i++)
            {
                BattleHelper.Destroy(effects[i]);
            }
            effects.Clear();
        }
    }
}
