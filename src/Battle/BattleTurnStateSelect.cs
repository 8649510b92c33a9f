/*
 * Lets the player choose a skill and a target for the current releaser. Enter marks the releaser,
 * selects its first skill and shows its skills in the UI. It then listens for UI notifications to
 * switch skill, go automatic or refresh. Each skill switch recomputes the valid targets, tags them
 * for the selection controller and rehooks the hover and pick events. Picking a target switches
 * the turn to Attack and confirms the skill. Exit undoes every hint, tag, observer and event hook
 * and nulls the fields.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Battle
{
    class BattleTurnStateSelect : AbsBattleTurnState
    {
        public BattleTurnStateSelect(BattleTurn battleTurn) : base(battleTurn) { }

        /// <summary>
        /// 当前选择目标
        /// </summary>
        protected IBattleActor currentReleaseActor;
        /// <summary>
        /// 点击选择目标
        /// </summary>
        protected IBattleActor currentSelectTarget;
        /// <summary>
        /// 技能选择目标列表
        /// </summary>
        protected List<IBattleActor> currentSkillTargets;
        /// <summary>
        /// 当前技能目标
        /// </summary>
        protected VOSkill currentVOSkill;

        /// <summary>
        /// Assumes the releaser has at least one skill, because the first one is selected on entry.
        /// </summary>
        public override void Enter()
        {
            currentReleaseActor = battleTurn.CurrentReleaser;
            //标记选择者，打开技能面板
            currentReleaseActor.ShowReleaseHint(true);

            //刷新技能
            battleTurn.SwitchSkill(currentReleaseActor.VOBattleActor.skills[0]);

            //刷新UI
            ShowBattleUI();

            RegisterUINotifications();
        }

        /// <summary>
        /// Observers are registered on every Enter and removed again in Exit.
        /// </summary>
        private void RegisterUINotifications()
        {
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_battlemain_cast_skill, OnUISwitchSkill);
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_battlemain_auto_fight, OnAutoFight);
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_battlemain_refresh_skills, OnRefreshSkill);

        }
        private void OnRefreshSkill(INotification noti)
        {
            ShowBattleUI();
        }
        private void OnAutoFight(INotification noti)
        {
            SwitchAuto();
        }
        private void UnRegisterUINotifications()
        {
            Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.ui_battlemain_cast_skill, OnUISwitchSkill);
            Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.ui_battlemain_auto_fight, OnAutoFight);
            Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.ui_battlemain_refresh_skills, OnRefreshSkill);

        }
        /// <summary>
        /// The notification body is the skill id. The releaser's first skill with that id is
        /// switched to; an unknown id does nothing.
        /// </summary>
        private void OnUISwitchSkill(INotification notification)
        {
            int skillID = (int)notification.Body;
            List<VOSkill> skills = currentReleaseActor.VOBattleActor.skills;
            for (int i = 0; i < skills.Count; i++)
            {
                if (skillID == skills[i].id)
                {
                    SwitchSkill(skills[i]);
                    break;
                }
            }
        }
        /// <summary>
        /// Sends the full list built by GetReleaserAllSkillIds, so a refresh notification rebuilds
        /// the whole skill panel.
        /// </summary>
        private void ShowBattleUI()
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_show_skill, GetReleaserAllSkillIds());
        }

        private void HideBattleUI()
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_hide_skill, null);
        }

        /// <summary>
        /// 获取出手者所有技能req
        /// </summary>
        /// <returns></returns>
        private List<ui_battlemain_skill> GetReleaserAllSkillIds()
        {
            // Seal state is read once and passed to every clickability check. Skills of type Skil2
            // and Action are left out. Each other skill is reported with its cd, type, reason and
            // frozen state, and canCast is true only when the reason is Ok.
            bool isSeal = Singleton<BattleBuffsControl>.instance.IsSeal(currentReleaseActor.BattleID);
            List<VOSkill> releaseSkills = currentReleaseActor.VOBattleActor.skills;
            BattleActorType releaseSkillType = (BattleActorType)currentReleaseActor.VOBattleActor.cfgBattleActor.Actor_type;
            List<ui_battlemain_skill> resultSkills = new List<ui_battlemain_skill>();

            for (int i = 0; i < releaseSkills.Count; i++)
            {
                VOSkill voSkill = releaseSkills[i];
                if ((SkillType)voSkill.cfgSkill.Skill_type == SkillType.Skil2)
                {
                    continue;
                }

                #region 临时处理，暂时屏蔽挑选伙伴
                if ((SkillType)voSkill.cfgSkill.Skill_type == SkillType.Action)
                {
                    continue;
                }
                #endregion

                ui_battlemain_skill skill = new ui_battlemain_skill();
                skill.id = voSkill.cfgSkill.Id;
                skill.cd = voSkill.cd;
                skill.skillType = (SkillType)(voSkill.cfgSkill.Skill_type);
                skill.reason = Singleton<BattleSkillControl>.instance.IsSkillClickable(voSkill, currentReleaseActor, isSeal, null);
                skill.canCast = skill.reason == SkillUnreleasableReason.Ok;
                skill.isFrozen = Singleton<BattleBuffsControl>.instance.IsSkillFrozen(currentReleaseActor.BattleID, voSkill.cfgSkill.Id);
                resultSkills.Add(skill);
            }
            return resultSkills;
        }

        /// <summary>
        /// Hands the releaser to the shared automatic release, which switches the turn to Attack.
        /// </summary>
        public override void SwitchAuto()
        {
            ReleaseAuto(currentReleaseActor);
        }

        public override void SwitchSkill(VOSkill voSkill)
        {
            //等级施法，全部取消目标
            ShowTargetsSelectableHint(currentSkillTargets, false);
            // The hints and tags of the previous skill's targets are undone first. The hint helper
            // skips a null list, as on the first switch.
            BattleHelper.SetTargetsTag(currentSkillTargets, BattleConsts.TAG_FOR_NORMAL);

            //选中目标时对目标的响应函数
            Singleton<BattleSelecControl>.instance.targetSelectEvent -= OnTargetSelectHint;
            // Removing the handlers before adding them again below keeps each handler subscribed
            // at most once, however often the skill is switched. Removing a handler that is not
            // attached has no effect.
            Singleton<BattleSelecControl>.instance.targetSelectedEvent -= OnTargetSelected;
            Singleton<BattleSelecControl>.instance.End();


            currentVOSkill = voSkill;

            //选择技能目标
            //多个目标可以选择，单个目标自动选择
            currentSkillTargets = Singleton<BattleTargetControl>.instance.GetTargetsByAtkType(currentReleaseActor, voSkill);
            // Targets are found in two passes: first by the skill's attack type, then filtered by
            // its target type.
            currentSkillTargets = Singleton<BattleTargetControl>.instance.GetTargetsByTargetType(currentSkillTargets, voSkill);

            // With no targets, a tip is shown, but selection still starts with an empty list.
            if (currentSkillTargets.Count <= 0)
            {
                GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1068));
            }
            
            ShowTargetsSelectableHint(currentSkillTargets, true);
            BattleHelper.SetTargetsTag(currentSkillTargets, BattleConsts.TAG_FOR_SELECT);
            // Selection is started with TAG_FOR_SELECT, the tag the targets were just given.
            Singleton<BattleSelecControl>.instance.Begin(Singleton<BattleUIControl>.instance.BattleMainRayCaster, BattleConsts.TAG_FOR_SELECT);
            Singleton<BattleSelecControl>.instance.targetSelectEvent += OnTargetSelectHint;
            Singleton<BattleSelecControl>.instance.targetSelectedEvent += OnTargetSelected;

            GlobalFunction.SendNotification(ENotificationIDs.battle_switch_skill, voSkill);
        }

        /// <summary>
        /// 处理sel 到 其他战斗对象的相应
        /// </summary>
        /// <param name="gameObject"></param>
        protected void OnTargetSelectHint(GameObject gameObject)
        {

            // Single, SingleDeath and SingleRandom highlight only the actor under the pointer;
            // Some and All highlight every target together. Any other value is logged as a config
            // error.
            switch ((SkillTargetType)currentVOSkill.cfgSkill.Target_type)
            {
                case SkillTargetType.Single:
                case SkillTargetType.SingleDeath:
                case SkillTargetType.SingleRandom:
                    OnTargetSelectSingle(gameObject);
                    break;
                case SkillTargetType.Some:
                case SkillTargetType.All:
                    OnTargetSelectAll(gameObject);
                    break;
                default:
                    Debug.LogError("Skill Target Config Error SkillID:" + currentVOSkill.id);
                    break;
            }
        }


        private void OnTargetSelectSingle(GameObject gameObject)
        {
            // The previously highlighted actor goes back to selectable before the new one is
            // looked up. If the lookup gives null, nothing stays highlighted.
            if (currentSelectTarget != null)
            {
                currentSelectTarget.ShowSelectedHint(false);
                currentSelectTarget.ShowSelectableHint(true);
            }

            Singleton<BattleActorControl>.instance.TryGetActorByGameObject(gameObject, out currentSelectTarget);
            if (currentSelectTarget != null)
            {
                currentSelectTarget.ShowSelectedHint(true);
                currentSelectTarget.ShowSelectableHint(false);
            }
        }

        private void OnTargetSelectAll(GameObject gameObject)
        {
            // A null object clears the highlight on all targets; any other object highlights all
            // of them. All is used only to visit every target, and the lambda's constant true
            // ensures none is skipped.
            if (null == gameObject)
            {
                currentSkillTargets.All(
                    (battleActor) =>
                    {
                        battleActor.ShowSelectedHint(false);
                        return true;
                    }
                );
            }
            else
            {
                currentSkillTargets.All(
                    (battleActor) =>
                    {
                        battleActor.ShowSelectedHint(true);
                        return true;
                    }
                );
            }
        }

        /// <summary>
        /// 目标b选中
        /// </summary>
        /// <param name="gameObject"></param>
        protected virtual void OnTargetSelected(GameObject gameObject)
        {
            // Reports the picked object's name to the guide before handling it, so gameObject must
            // not be null here.
            GlobalFunction.SendNotification(ENotificationIDs.guide_sub_battle_select, gameObject.name);

            currentSkillTargets.All(
                (battleActor) =>
                {
                    battleActor.ShowSelectedHint(false);
                    return true;
                }
            );
            // If the object maps to no actor, nothing more happens and the state stays in Select.
            Singleton<BattleActorControl>.instance.TryGetActorByGameObject(gameObject, out currentSelectTarget);

            //保存选择数据
            if (currentSelectTarget != null)
            {
                //按钮释放者
                IBattleActor actor = currentReleaseActor;
                //目标单位,检测技能目标列表，
                IBattleActor target = currentSelectTarget;
                // The values are copied into locals before SwitchState, with the target list
                // copied as a new list, because Exit clears the fields they come from.
                List<IBattleActor> targets = currentSkillTargets.ToList();
                VOSkill voSkill = currentVOSkill;
                SkillTargetType targetType = (SkillTargetType)currentVOSkill.cfgSkill.Target_type;
                actor.VOBattleActor.mainTarget = target;

                //释放行动
                battleTurn.SwitchState(BattleTurnStateType.Attack);
                // Single-target types confirm with a list holding only the clicked actor; Some and
                // All confirm with every computed target.
                switch (targetType)
                {
                    case SkillTargetType.Single:
                    case SkillTargetType.SingleDeath:
                    case SkillTargetType.SingleRandom:
                        battleTurn.ConfirmSkill(voSkill, actor, target, new List<IBattleActor> { target });
                        break;
                    case SkillTargetType.Some:
                    case SkillTargetType.All:
                        battleTurn.ConfirmSkill(voSkill, actor, target, targets);
                        break;
                    default:
                        Debug.LogError("Skill Target Config Error SkillID:" + voSkill.id);
                        break;
                }
            }

        }

        public override void Exit()
        {
            // Exit can be called, for example through Clear, when this state was never entered or
            // has already exited. A null releaser marks that case.
            if (currentReleaseActor == null)
            {
                //非本回合状态
                return;
            }
            //离开的时候摘除对措施的选择提示
            HideBattleUI();
            UnRegisterUINotifications();
            currentReleaseActor.ShowReleaseHint(false);
            currentSkillTargets.All(
                (battleActor) =>
                {
                    battleActor.ShowSelectableHint(false);
                    return true;
                }
            );
            //战斗对象都回到default状态
            BattleHelper.SetTargetsTag(currentSkillTargets, BattleConsts.TAG_FOR_NORMAL);

            //其他数据
            currentReleaseActor = null;
            currentSelectTarget = null;
            currentSkillTargets = null;
            currentVOSkill = null;

            Singleton<BattleSelecControl>.instance.End();

            Singleton<BattleSelecControl>.instance.targetSelectEvent -= OnTargetSelectHint;
            Singleton<BattleSelecControl>.instance.targetSelectedEvent -= OnTargetSelected;
        }
        public override void Clear()
        {
            Exit();
        }

        private void ShowTargetsSelectableHint(IEnumerable<IBattleActor> targets, bool showHint)
        {
            if (targets == null)
            {
                return;
            }

            foreach (var target in targets)
            {
                target.ShowSelectableHint(showHint);
            }

        }

        /// <summary>
        /// Returns true unless one of the skill's effects has nothing to act on. DieReliveAll needs
        /// a dead ally on the releaser's side, and Summon needs a free position. The first failing
        /// effect returns false, and a skill with no effect ids returns true. Example: effects
        /// DieReliveAll then Summon, with no dead ally, return false at the first effect.
        /// </summary>
        public bool SkillSwitchable(VOSkill voSkill, IBattleActor releaser)
        {
            int[] skillEffectIDs = voSkill.cfgSkill.Skilleffect_id;
            bool switchable = true;

            for (int i = 0; i < skillEffectIDs.Length; i++)
            {
                int skillEffectID = skillEffectIDs[i];
                TDStruct.BattleSkillEffect config = Singleton<BattleSkillEffectConfig>.instance.Get(skillEffectID);
                switch ((BasicEffectType)config.Basic_effect)
                {
                    case BasicEffectType.DieReliveAll:
                        {
                            List<IBattleActor> deadTeamates = Singleton<BattleActorControl>.instance.GetSideDeadActors(releaser.VOBattleActor.side);
                            switchable = deadTeamates.Count > 0;
                        }
                        break;
                    case BasicEffectType.Summon:
                        {
                            List<int> posRemains = Singleton<BattleSceneControl>.instance.GetPosesRemain(releaser.VOBattleActor.side);
                            switchable = posRemains.Count > 0;
                        }
                        break;
                    default:
                        switchable = true;
                        break;
                }
                if (!switchable)
                {
                    return false;
                }
            }

            return switchable;
        }
    }
}
