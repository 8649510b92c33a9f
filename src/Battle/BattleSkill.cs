/*
 * Runs one skill release for a battle actor as a set of coroutines. ReleaseSkill fires talk, HP
 * cost, screen shake and an opening camera move, then waits for any super-skill cutscene and the
 * forward move. It then starts the release animation, the hide effects, and either a direct hurt
 * pass or a bullet sequence, and sets the skill cooldown. Bullet and hurt coroutines keep their
 * enumerators in EnumeratorBullets and EnumeratorHurts, and the animation routine keeps its
 * enumerator in EnumeratorSkillTarget. HurtTargets walks the configured hurt timings, re-resolving
 * targets and applying each skill effect and buff. When voSkill.isForceRelease is set, much of the
 * presentation (talk, camera, movement, hiding, bullet flight) is skipped, but HP cost and damage
 * still happen.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Battle
{
    /// <summary>
    /// Concrete skill releaser on AbsBattleActorSkill; it uses the inherited StartCoroutine
    /// overloads and enumerator lists to run and record the coroutines of one release.
    /// </summary>
    class BattleSkill : AbsBattleActorSkill
    {
        public BattleSkill()
        {
            // Each instance starts with empty lists, and bullet and hurt coroutines add their
            // enumerators as they start.
            Coroutines = new List<Coroutine>();
            EnumeratorBullets = new List<IEnumerator>();
            EnumeratorHurts = new List<IEnumerator>();
            EnumeratorOthers = new List<IEnumerator>();
        }

        /// <summary>
        /// Order matters here. The presentation effects fire without waiting. The super-skill
        /// cutscene and the forward move are awaited, so the release animation and the hits begin
        /// at the destination. The targets passed in are only the starting choice, because
        /// HurtTargets may replace them at each hurt step.
        /// </summary>
        public override IEnumerator ReleaseSkill(VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
        {
            // Kept on the instance for the rest of this release.
            this.voSkill = voSkill;
            var cfgSkillEx = voSkill.cfgSkillEx;
            Debug.LogWarningFormat("~~~~~~~~~~~~~ Actor:{0} : release Skill:{1} -------", releaser.BattleID, voSkill.cfgSkill.Id);
            SkillTalk(voSkill, releaser);
            // The HP cost is applied even for a forced release, before any wait.
            ReduceSkillRequireHP(voSkill, releaser);
            ShakeScreen(voSkill, cfgSkillEx.Scene_shake_delay, cfgSkillEx.Scene_shake_duration, cfgSkillEx.Scene_shake_scale, cfgSkillEx.Scene_shake_object);
            CameraMoveWhenSkillStart(voSkill, releaser);
            // Blocks for the whole cutscene when a super-skill config exists, and returns at once
            // otherwise or for a forced release.
            yield return SuperSkillRelease(releaser, voSkill);

            // Hiding the other actors runs alongside the move instead of delaying it.
            StartCoroutine(HideOthers(voSkill, releaser, targets), true);
            yield return MoveForward(voSkill, releaser, targets);
            // The release animation coroutine starts only after the releaser has arrived. It later
            // walks back and returns to idle.
            SkillTarget(voSkill, releaser);
            StartCoroutine(HideTarget(voSkill, releaser), true);
            StartCoroutine(Singleton<BattleEffecControl>.instance.SkillEffectToTarget(voSkill, releaser), true);

            // Without a bullet config, damage starts now. With one, each bullet decides when its
            // own hurt pass starts.
            if (voSkill.cfgBulletEx == null)
            {
                StartHurtTargets(voSkill, releaser, targets);
            }
            else
            {
                StartCoroutine(BulletsRelease(voSkill, releaser, targets), true); // 有子弹，进入子弹直到结束再打断。
            }
            // The cooldown is set as soon as the hurt or bullet coroutines have been started, not
            // when they finish.
            Singleton<BattleSkillControl>.instance.SetSkillCDAfterRelease(voSkill);
        }

        /// <summary>
        /// 技能开始时释放大招。
        /// </summary>
        protected IEnumerator SuperSkillRelease(IBattleActor releaser, VOSkill voSkill)
        {
            // Switches to Scene1 with every other actor hidden and moves the releaser there with
            // the configured outline and face. It then plays the animation with the UI hidden for
            // Showtime, restores UI, position, outline and face, and switches to Scene2. The
            // return to the original scene continues in SuperSkillReleaseBack without blocking the
            // caller.
            var cfgSuperSkillEx = voSkill.cfgSuperSkillEx;
            if (cfgSuperSkillEx == null || voSkill.isForceRelease == true)
            {
                yield break;
            }
            Singleton<BattleActorControl>.instance.ShowOrHideActorsExcept(releaser, false);
            Singleton<BattleSceneControl>.instance.SwitchToScene(cfgSuperSkillEx.Scene1);
            BattleHelper.ChangeSenceCamera();
            // The position is captured before the move so AddReleaserBackAfterSuperSkill can put
            // the actor back.
            var orgReleaserPos = AddReleaserToSuperSkillScene(releaser);
            // The current outline is read before SetSuperSkillCartoonOutline replaces it.
            var orgCartoonOutline = BattleHelper.GetOrgCartoonOutline(releaser.gameobject);
            SetSuperSkillCartoonOutline(releaser);
            // ChangeRoleFace hands back the previous face, which is restored after Showtime.
            var oldFace = BattleHelper.ChangeRoleFace(releaser, BattleHelper.RoleFaceType.dazhao);

            releaser.PlayAnimation(BattleConsts.ANIM_DAZHAO);
            Singleton<BattleUIControl>.instance.ShowAllUI(false);
            yield return new BattleWait(cfgSuperSkillEx.Showtime);

            Singleton<BattleUIControl>.instance.ShowAllUI(true);
            Singleton<BattleActorControl>.instance.ShowOrHideActorsExcept(releaser, true);
            Singleton<BattleSceneControl>.instance.SwitchToScene(cfgSuperSkillEx.Scene2);
            AddReleaserBackAfterSuperSkill(releaser, orgReleaserPos);
            BattleHelper.SetCartoonOutline(releaser.gameobject, orgCartoonOutline);
            BattleHelper.ChangeRoleFace(releaser, oldFace);

            Singleton<BattleCamerControl>.instance.SwitchCamera();

            Singleton<BattleLightControl>.instance.SwitchLights(Singleton<BattleSceneControl>.instance.SceneGOCurre);
            // Not awaited, so ReleaseSkill goes on to the forward move while this waits out
            // cfgSkillEx.Duration.
            StartCoroutine(SuperSkillReleaseBack(releaser, voSkill), true);
        }

        /// <summary>
        /// Waits the skill's Duration, then returns scene, camera, lights and fog to the original
        /// scene. The blood-UI hide runs alongside it.
        /// </summary>
        protected IEnumerator SuperSkillReleaseBack(IBattleActor releaser, VOSkill voSkill)
        {
            StartCoroutine(HideBloodUIAfterSuperSkill(voSkill), true);
            yield return new BattleWait(voSkill.cfgSkillEx.Duration);
            Singleton<BattleSceneControl>.instance.SwitchBackScene();
            Singleton<BattleCamerControl>.instance.SwitchCamera();
            Singleton<BattleCamerControl>.instance.ForceResetDummy();
            Singleton<BattleCamerControl>.instance.ZooBack();
            Singleton<BattleLightControl>.instance.SwitchLights(Singleton<BattleSceneControl>.instance.SceneGOOrgin);
            Singleton<BattleSceneControl>.instance.SwitchFog();
        }

        /// <summary>
        /// Swaps in the outline from GetCfgCartoonOutline. SuperSkillRelease restores the saved
        /// outline after Showtime.
        /// </summary>
        protected void SetSuperSkillCartoonOutline(IBattleActor releaser)
        {
            var sceneOutline = BattleHelper.GetCfgCartoonOutline(releaser.gameobject);
            BattleHelper.SetCartoonOutline(releaser.gameobject, sceneOutline);
        }

        /// <summary>
        /// Shows the configured talk bubble and starts the talk audio with its delay. Both are
        /// skipped for a forced release.
        /// </summary>
        protected void SkillTalk(VOSkill voSkill, IBattleActor releaser)
        {
            if (voSkill.isForceRelease == true)
            {
                return;
            }
            var cfgSkillEx = voSkill.cfgSkillEx;
            if (voSkill.isForceRelease == false)
            {
                Singleton<BattleUIControl>.instance.SkillTalk(cfgSkillEx.Talk_content, cfgSkillEx.Talk_delay, cfgSkillEx.Talk_duration, releaser);
            }
            StartCoroutine(BattleHelper.PlayFightAudio(voSkill, cfgSkillEx.Talk_audio, cfgSkillEx.Talk_audio_delay, releaser.gameobject));
        }

        /// <summary>
        /// Hides the actor's effects and zeroes its world position before
        /// AddActorToSceneSpecialSpot places it. The old position is returned for the later
        /// restore.
        /// </summary>
        protected Vector3 AddReleaserToSuperSkillScene(IBattleActor releaser)
        {
            releaser.ShowEffects(false);
            var org = releaser.gameobject.transform.position;
            releaser.gameobject.transform.position = new Vector3(0, 0, 0);
            Singleton<BattleSceneControl>.instance.AddActorToSceneSpecialSpot(releaser.gameobject);
            return org;
        }

        /// <summary>
        /// The object is reparented under BattleActorsRoot before the world position is set, so the
        /// saved world position holds whatever the new parent's transform is.
        /// </summary>
        protected void AddReleaserBackAfterSuperSkill(IBattleActor releaser, Vector3 orgPos)
        {
            releaser.ShowEffects(true);
            releaser.gameobject.transform.SetParent(Singleton<BattleActorControl>.instance.BattleActorsRoot.transform);
            releaser.gameobject.transform.position = orgPos;
        }

        /// <summary>
        /// Does nothing without a super-skill config. Otherwise it hides the blood UI after
        /// Hide_ui_delay and shows it again after Hide_ui_duration.
        /// </summary>
        protected IEnumerator HideBloodUIAfterSuperSkill(VOSkill voSkill)
        {
            var cfgSuperSkillEx = voSkill.cfgSuperSkillEx;
            if (cfgSuperSkillEx == null)
            {
                yield break;
            }
            // -1 marks "never hide the blood UI".
            if (cfgSuperSkillEx.Hide_ui_delay == -1)
            {
                yield break;
            }
            yield return new BattleWait(cfgSuperSkillEx.Hide_ui_delay);
            Singleton<BattleUIControl>.instance.ShowBloodUI(false);
            yield return new BattleWaitTest(cfgSuperSkillEx.Hide_ui_duration);
            Singleton<BattleUIControl>.instance.ShowBloodUI(true);
        }

        /// <summary>
        /// Hides every living actor except the releaser and the targets for Hide_other_duration,
        /// starting after Hide_other_delay.
        /// </summary>
        protected IEnumerator HideOthers(VOSkill voSkill, IBattleActor releaser, IEnumerable<IBattleActor> targets)
        {
            if (voSkill.isForceRelease == true)
            {
                yield break;
            }
            // Hide_other works as a switch, and zero or negative turns it off.
            if (voSkill.cfgSkillEx.Hide_other <= 0)
            {
                yield break;
            }
            yield return new BattleWait(voSkill.cfgSkillEx.Hide_other_delay);
            var battleActors = Singleton<BattleActorControl>.instance.GetAllAliveActors();
            // Except also removes duplicates. The releaser is dropped separately, and Remove takes
            // out only its first occurrence.
            battleActors = battleActors.Except(targets).ToList();
            battleActors.Remove(releaser);
            foreach (var battleActor in battleActors)
            {
                // HP is checked on each pass because actors can die during the wait. Dead actors
                // are neither hidden nor shown.
                if (battleActor.VOBattleActor.hp <= Fix64.Zero)
                {
                    continue;
                }
                battleActor.Hide(false);
            }
            yield return new BattleWait(voSkill.cfgSkillEx.Hide_other_duration);
            foreach (var battleActor in battleActors)
            {
                // An actor that died during Hide_other_duration is skipped here, so Show is not
                // called for it.
                if (battleActor.VOBattleActor.hp <= Fix64.Zero)
                {
                    continue;
                }
                battleActor.Show(false);
            }
        }

        /// <summary>
        /// Fires Bullet_count bullets, waiting Bullet_interval before each one after the first, so
        /// three bullets at interval 200 start at 0, 200 and 400. Bullets are not awaited and may
        /// overlap. A count of zero or less fires none, and then no hurt pass starts at all.
        /// </summary>
        protected IEnumerator BulletsRelease(VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
        {
            for (var i = 0; i < voSkill.cfgSkillEx.Bullet_count; i++)
            {
                if (i > 0)
                {
                    yield return new BattleWait(voSkill.cfgSkillEx.Bullet_interval);
                }
                IEnumerator EnumeratorBullet = BulletRelease(voSkill, releaser, targets);
                StartCoroutine(EnumeratorBullet);
                EnumeratorBullets.Add(EnumeratorBullet);
            }
        }

        /// <summary>
        /// Each bullet may start its own hurt pass, at launch or after its flight depending on
        /// Hurt_wait_for_bullet. N bullets therefore give N hurt passes.
        /// </summary>
        protected IEnumerator BulletRelease(VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
        {
            var cfgBulletEx = voSkill.cfgBulletEx;
            var cfgSkillEx = voSkill.cfgSkillEx;
            if (cfgSkillEx.Hurt_wait_for_bullet == false)
            {
                StartHurtTargets(voSkill, releaser, targets);
            }
            // A forced release skips the visible flight entirely, so a hurt pass that waits for
            // the bullet starts at once.
            if (voSkill.isForceRelease == false)
            {
                yield return new BattleWait(cfgBulletEx.Fly_anim_delay);
                var bulletGO = AddBulletToScene(voSkill, releaser, targets);
                // The birth offset is resolved with the releaser's side.
                BattleHelper.SetOffset(bulletGO, cfgBulletEx.Fly_birth_offset, releaser.VOBattleActor.side);

                yield return new BattleWait(cfgBulletEx.Fly_move_delay);
                var destination = Singleton<BattleSkillControl>.instance.GetBulletDestination(voSkill, releaser, targets);
                // The drop offset is also resolved with the releaser's side and added to the
                // computed destination.
                destination += BattleHelper.GetOffset(cfgBulletEx.Fly_drop_offset, releaser.VOBattleActor.side);

                // Face_location 1 turns the bullet toward its destination before it moves.
                if (cfgBulletEx.Face_location == 1)
                {
                    BattleHelper.FaceTo(bulletGO, destination);
                }
                // With Is_location_y 1 the destination's height is adjusted through CopyPosY, and
                // later the explosion point is dropped to y = 0.
                if (cfgBulletEx.Is_location_y == 1)
                {
                    BattleHelper.CopyPosY(bulletGO, ref destination);
                }
                // Unless the flight must finish first, the explosion starts now and counts its own
                // Fly_explore_delay in parallel with the flight.
                if (cfgBulletEx.Is_wait_fly_complete != 1)
                {
                    StartCoroutine(BulletExplore(cfgBulletEx, releaser, destination));
                }

                var distance = BattleHelper.Distance(bulletGO, destination);
                // Fly_speed is scaled by 0.001, so 500 gives a 0.5 tween duration. The sign picks
                // the mode. Negative means no movement, only an optional stretch and a wait of the
                // negated value (-300 waits 0.3). Zero snaps to the destination, and positive
                // tweens with DOMove.
                var duration = cfgBulletEx.Fly_speed * 0.001f;
                if (duration < 0)
                {
                    if (cfgBulletEx.Is_stretch_to_location == 1)
                    {
                        // Stretches along z so a model of length Org_length reaches the target. A
                        // distance of 6 with Org_length 2 gives a z scale of 3.
                        bulletGO.transform.localScale = new Vector3(1, 1, distance / cfgBulletEx.Org_length);
                    }
                    yield return new BattleWait(-duration);
                }
                else if (duration == 0)
                {
                    bulletGO.transform.position = destination;
                }
                else
                {
                    // WaitForCompletion yields until the tween ends, so the rest of this bullet
                    // waits for the flight.
                    yield return bulletGO.transform.DOMove(destination, duration).WaitForCompletion();
                }
                yield return new BattleWait(cfgBulletEx.Fly_destroy_delay);
                // The final position is read before the bullet is destroyed so the explosion can
                // use it.
                var bulletLocation = bulletGO.transform.position;
                BattleHelper.Destroy(bulletGO);
                if (cfgBulletEx.Is_location_y == 1)
                {
                    bulletLocation.y = 0;
                }
                // In this mode the explosion is awaited, so a hurt pass that waits for the bullet
                // starts only after the explosion effect is destroyed.
                if (cfgBulletEx.Is_wait_fly_complete == 1)
                {
                    yield return BulletExplore(cfgBulletEx, releaser, bulletLocation);
                }
            }
            if (cfgSkillEx.Hurt_wait_for_bullet == true)
            {
                StartHurtTargets(voSkill, releaser, targets);
            }
        }

        private IEnumerator BulletExplore(TDStruct.BattleSkillBulletEx cfgBulletEx, IBattleActor releaser, Vector3 location)
        {
            // A null asset name or the literal string "null" skips the explosion. Otherwise the
            // effect appears at location after Fly_explore_delay and is destroyed after
            // Fly_explore_duration.
            if (cfgBulletEx.Fly_explore_ab != "null" && cfgBulletEx.Fly_explore_ab != null)
            {
                yield return new BattleWait(cfgBulletEx.Fly_explore_delay);
                var exploreGO = Singleton<BattleEffecControl>.instance.AddEffectToScene(releaser.gameobject, cfgBulletEx.Fly_explore_ab, cfgBulletEx.Fly_explore_ab, releaser.VOBattleActor.side);
                exploreGO.transform.position = location;
                yield return new BattleWait(cfgBulletEx.Fly_explore_duration);
                BattleHelper.Destroy(exploreGO);
            }
        }

        /// <summary>
        /// 子弹起始位置在哪里。
        /// </summary>
        protected GameObject AddBulletToScene(VOSkill voSkill, IBattleActor releaser, IEnumerable<IBattleActor> targets)
        {
            // Fly_birth_type picks the spawn point: the releaser with a bind point, the scene
            // centre, a centre that depends on the side, or the targets' centre. Unlisted values
            // fall back to the targets' centre, the same as SomeCenter.
            var cfgBulletEx = voSkill.cfgBulletEx;
            var type = (SkillBulletBirthType)cfgBulletEx.Fly_birth_type;
            var side = releaser.VOBattleActor.side;
            switch (type)
            {
                case SkillBulletBirthType.Releaser:
                    // Only this case uses the overload that takes a prefab name and bind point, so
                    // the bullet starts on the releaser's body.
                    return Singleton<BattleEffecControl>.instance.AddEffectToScene(cfgBulletEx.Fly_ab, cfgBulletEx.Fly_prefab, releaser.gameobject, (BindPointType)cfgBulletEx.Fly_amin_bp, releaser.VOBattleActor.side);
                case SkillBulletBirthType.Center:
                    var centerPos = Singleton<BattleSceneControl>.instance.SceneCenter;
                    return Singleton<BattleEffecControl>.instance.AddEffectToScene(cfgBulletEx.Fly_ab, releaser.gameobject, centerPos, side);
                case SkillBulletBirthType.LeftRightCenter:
                    var leftRigthPos = BattleHelper.GetSceneLeftRightCenter(releaser.VOBattleActor.side);
                    return Singleton<BattleEffecControl>.instance.AddEffectToScene(cfgBulletEx.Fly_ab, releaser.gameobject, leftRigthPos, side);
                case SkillBulletBirthType.SomeCenter:
                default:
                    var targetCenter = BattleHelper.GetTargetsCenter(targets);
                    return Singleton<BattleEffecControl>.instance.AddEffectToScene(cfgBulletEx.Fly_ab, releaser.gameobject, targetCenter, side);
            }
        }

        /// <summary>
        /// 回到出发前的站位点。
        /// </summary>
        protected IEnumerator MoveBackward(VOSkill voSkill, IBattleActor releaser)
        {
            if (voSkill.isForceRelease == true)
            {
                yield break;
            }
            Singleton<BattleEffecControl>.instance.MoveB_EffectToTarget(voSkill, releaser);
            // The destination is the orgPos stored on the actor's data.
            Vector3 destination = releaser.VOBattleActor.orgPos;
            var distance = BattleHelper.Distance(releaser.gameobject, destination);
            // Move_b_anims is parsed with the same helper as the forward animations.
            var moveBAnims = GetSkillMoveFAnims(voSkill.cfgSkillEx.Move_b_anims);
            FaceBack(voSkill, releaser);
            // Move calls this callback to zoom the camera back. Its position and time arguments
            // are ignored.
            yield return releaser.Move(destination, moveBAnims, voSkill.cfgSkillEx.Move_b_durations,
                            voSkill.cfgSkillEx.Move_b_index, (Vector3 dest, int time) => { MoveBackwardCameraMove(voSkill); });
        }

        /// <summary>
        /// Gets the destination from the SkillLocationFuns entry for Move_f_location, turns the
        /// releaser, and walks there with the configured animations. Move's callback zooms the
        /// camera toward the targets' centre.
        /// </summary>
        protected IEnumerator MoveForward(VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
        {
            if (voSkill.isForceRelease == true)
            {
                yield break;
            }
            var cfgSkillEx = voSkill.cfgSkillEx;
            StartCoroutine(BattleHelper.PlayFightAudio(voSkill, cfgSkillEx.Move_f_audio, cfgSkillEx.Move_f_audio_delay, releaser.gameobject));

            var moveLocationType = (SkillMoveLocationType)cfgSkillEx.Move_f_location;
            // A Move_f_location with no registered entry makes the dictionary indexer throw
            // KeyNotFoundException.
            var skillLocationFun = SkillLocationFuns[moveLocationType];
            Vector3 destination = skillLocationFun.GetMoveDestination(voSkill, releaser, targets);
            Vector3 faceLocation = Singleton<BattleSkillControl>.instance.GetSkillFaceLocation(voSkill, releaser, destination, targets);

            // Turning happens even when no move animation is set, so a skill without a move still
            // faces faceLocation.
            FaceToLocation(voSkill, releaser, faceLocation);
            if (cfgSkillEx.Move_f_anims == null || "null" == cfgSkillEx.Move_f_anims)
            {
                yield break;
            }
            Singleton<BattleEffecControl>.instance.MoveF_EffectToTarget(voSkill, releaser);
            // The targets' centre is captured before the move, so the camera aims where the
            // targets stood when the walk began.
            Vector3 cameraToLocation = BattleHelper.GetTargetsCenter(targets);
            var distance = BattleHelper.Distance(releaser.gameobject, destination);
            var moveFAnims = GetSkillMoveFAnims(cfgSkillEx.Move_f_anims);
            yield return releaser.Move(destination, moveFAnims, cfgSkillEx.Move_f_durations,
                            cfgSkillEx.Move_f_index, (Vector3 dest, int time) => { MoveForwardCameraMove(voSkill, cameraToLocation, releaser); });
        }

        /// <summary>
        /// Zooms only when the camera config targets the enemy. DoSwitchTargets passes
        /// isImmediately after teleporting the releaser, so there is no animated zoom.
        /// </summary>
        public void MoveForwardCameraMove(VOSkill voSkill, Vector3 pos, IBattleActor releaser, bool isImmediately = false)
        {
            var cfgCamera = voSkill.cfgCamera;
            var targetType = (CameraTargetType)cfgCamera.Target_type;
            if (targetType == CameraTargetType.Enemy)
            {
                if (isImmediately == true)
                {
                    Singleton<BattleCamerControl>.instance.ZooInImmediately(cfgCamera, pos, releaser.VOBattleActor.side);
                }
                else
                {
                    Singleton<BattleCamerControl>.instance.ZooIn(cfgCamera, pos, releaser.VOBattleActor.side);
                }
            }
        }

        /// <summary>
        /// Undoes the enemy-targeted zoom when the releaser walks back.
        /// </summary>
        public void MoveBackwardCameraMove(VOSkill voSkill)
        {
            var cfgCamera = voSkill.cfgCamera;
            var targetType = (CameraTargetType)cfgCamera.Target_type;
            if (targetType == CameraTargetType.Enemy)
            {
                Singleton<BattleCamerControl>.instance.ZooBack(cfgCamera);
            }
        }

        /// <summary>
        /// 持续伤害，伤害过程中不让目标死亡。
        /// </summary>
        protected bool IsDontDie(VOSkill voSkill, int index, int extraReleaseTime, int time)
        {
            // True when this hit must not kill the target. That covers every round but the last
            // when the skill repeats, and every hurt step but the last otherwise, except for the
            // ImFriendHp100 and ImSelf target types. For example, with extraReleaseTime 2 and
            // three Hurt_duration entries, round 0 is true throughout, and in round 1 indices 0
            // and 1 are true and index 2 is false.
            if (extraReleaseTime > 1 && time != extraReleaseTime - 1)
            {
                return true;
            }
            return voSkill.cfgSkillEx.Hurt_duration.Length - 1 != index && voSkill.cfgSkill.Target_type != (int)SkillTargetType.ImFriendHp100 && voSkill.cfgSkill.Target_type != (int)SkillTargetType.ImSelf;
        }

        protected List<List<IBattleActor>> GetSkillEffectTargetList(VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
        {
            // Builds one target list per Effect_target_types entry, in the same order, so list e
            // pairs with Skilleffect_id[e] and buff index e.
            var cfgSkill = voSkill.cfgSkill;
            var cfgSkillEx = voSkill.cfgSkillEx;
            var targetListOrg = new List<List<IBattleActor>>();
            for (int e = 0; e < cfgSkill.Effect_target_types.Length; e++)
            {
                var effectTargetType = (BattleSkillEffectTargetTypes)cfgSkill.Effect_target_types[e];
                var targetOrg = Singleton<BattleTargetControl>.instance.GetEffectTargets(effectTargetType, voSkill, releaser, targets);
                targetListOrg.Add(targetOrg);
            }
            return targetListOrg;
        }

        private bool IsAllTargetDead(List<List<IBattleActor>> targetListOrg)
        {
            // True when no actor in any list has HP above zero, and also when all lists are empty.
            for (int e = 0; e < targetListOrg.Count; e++)
            {
                var targetOrg = targetListOrg[e];
                for (int t = 0; t < targetOrg.Count; t++)
                {
                    var target = targetOrg[t];
                    if (target.VOBattleActor.hp > Fix64.Zero)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 自动切换目标，暂时只支持，单体随机，单体残血
        /// </summary>
        protected List<List<IBattleActor>> SwitchTargets(VOSkill voSkill, IBattleActor releaser, List<List<IBattleActor>> targetListOrg)
        {
            // SingleRandom picks a new random target on every call, so on every hurt step.
            // SingleDeath keeps the current lists while any target lives and picks again with
            // HPLess only when all are dead. Every other type keeps the lists.
            var cfgSkill = voSkill.cfgSkill;
            var type = (SkillTargetType)cfgSkill.Target_type;
            switch (type)
            {
                case SkillTargetType.SingleRandom:
                    return DoSwitchTargets(voSkill, releaser, SkillAutoPickType.Random);
                case SkillTargetType.SingleDeath:
                    if (IsAllTargetDead(targetListOrg) == false)
                    {
                        return targetListOrg;
                    }
                    return DoSwitchTargets(voSkill, releaser, SkillAutoPickType.HPLess);
                default:
                    return targetListOrg;
            }
        }

        protected List<List<IBattleActor>> DoSwitchTargets(VOSkill voSkill, IBattleActor releaser, SkillAutoPickType pickType)
        {
            // Rebuilds the candidates by attack type and then target type, picks one, moves the
            // releaser straight to that target's move destination, and snaps the camera.
            var cfgSkillEx = voSkill.cfgSkillEx;
            var targets = Singleton<BattleTargetControl>.instance.GetTargetsByAtkType(releaser, voSkill);
            targets = Singleton<BattleTargetControl>.instance.GetTargetsByTargetType(targets, voSkill);
            if (targets.Count <= 0)
            {
                // An empty outer list makes HurtTargets skip the current hurt step.
                return new List<List<IBattleActor>>();
            }
            var target = Singleton<BattleTargetControl>.instance.AutoPickSingleTarget(voSkill, pickType, targets);
            targets = new List<IBattleActor>() { target };
            var moveLocationType = (SkillMoveLocationType)cfgSkillEx.Move_f_location;
            var skillLocationFun = SkillLocationFuns[moveLocationType];
            Vector3 destination = skillLocationFun.GetMoveDestination(voSkill, releaser, targets);
            // The position is set directly, with no move animation, so the releaser jumps to the
            // new target.
            releaser.Position = destination;
            Vector3 cameraToLocation = BattleHelper.GetTargetsCenter(targets);
            MoveForwardCameraMove(voSkill, cameraToLocation, releaser, true);
            return GetSkillEffectTargetList(voSkill, releaser, targets);
        }

        protected void StartHurtTargets(VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
        {
            // Each call adds a separate hurt pass. With bullets, several passes may run at the
            // same time.
            IEnumerator EnumeratorHurt = HurtTargets(voSkill, releaser, targets);
            StartCoroutine(EnumeratorHurt);
            EnumeratorHurts.Add(EnumeratorHurt);
        }

        protected IEnumerator HurtTargets(VOSkill voSkill, IBattleActor releaser, List<IBattleActor> targets)
        {
            // Runs the whole damage schedule extraReleaseTime times. Each round rebuilds the
            // target lists, then for each Hurt_duration entry it waits and applies every skill
            // effect and buff to every target.
            var extraReleaseTime = Singleton<BattleBuffsControl>.instance.GetExtraRelease(voSkill, releaser.BattleID) + 1; //+1 原本的攻击
            Debug.LogWarningFormat("((( extraReleaseTime s:{0} ))))", extraReleaseTime);
            for (var time = 0; time < extraReleaseTime; time++)
            {
                var cfgSkill = voSkill.cfgSkill;
                var cfgSkillEx = voSkill.cfgSkillEx;
                // Hurt_anim is comma-separated. Non-final steps use the first name and the final
                // step uses the last, so "a,b,c" over three steps gives a, a, c.
                var hurt_anims = cfgSkillEx.Hurt_anim.Split(',');
                var hurt_durations = cfgSkillEx.Hurt_duration;
                var hurt_effect_durations = cfgSkillEx.Hurt_effect_durations;
                var ertra_hurt_durations = cfgSkillEx.Extra_hurt_duration;
                var targetList = GetSkillEffectTargetList(voSkill, releaser, targets);
                for (var i = 0; i < hurt_durations.Length; i++)
                {
                    bool dontDie = IsDontDie(voSkill, i, extraReleaseTime, time);
                    // Targets are re-checked before each step, after the previous step's damage
                    // may have killed some.
                    targetList = SwitchTargets(voSkill, releaser, targetList);
                    if (targetList.Count <= 0)
                    {
                        continue;
                    }
                    // Round 0 waits Hurt_duration[i]. Later rounds use Extra_hurt_duration[time -
                    // 1] for every step, so round 2 waits entry 1 whatever i is.
                    var hurt_duration = (time <= 0) ? hurt_durations[i] : ertra_hurt_durations[time - 1];
                    var hurt_anim = (i != hurt_durations.Length - 1) ? hurt_anims[0] : hurt_anims[hurt_anims.Length - 1];
                    var hurt_effect_duration = 0;
                    // A short Hurt_effect_durations array is only logged, and the missing steps
                    // use 0.
                    if (hurt_effect_durations.Count() <= i)
                    {
                        Debug.LogErrorFormat("Skill:{0} Config hurt_durations != hurt_effect_durations", voSkill.cfgSkill.Id);
                    }
                    else
                    {
                        hurt_effect_duration = hurt_effect_durations[i];
                    }

                    // The wait comes before the hit, so each duration is the delay before that
                    // hit.
                    yield return new BattleWait(hurt_duration);

                    // targetList has one entry per Effect_target_types, because both paths build
                    // it through GetSkillEffectTargetList.
                    for (int e = 0; e < cfgSkill.Effect_target_types.Length; e++)
                    {
                        var targetOrg = targetList[e];
                        var count = targetOrg.Count();
                        for (int t = 0; t < count; t++)
                        {
                            var target = targetOrg.ElementAt(t);
                            DoBattleSkillEffect(voSkill, e, releaser, target, t, count, hurt_anim, hurt_duration, hurt_effect_duration, dontDie);
                            DoBattleSkillBuffss(voSkill, e, releaser, target);
                        }
                    }
                }
            }
            // Set after all rounds finish. If several hurt passes run, the first one to finish
            // sets it.
            IsHurtComplete = true;
            Singleton<BattleSceneControl>.instance.ForceShakeScreenComplete();
        }

        /// <summary>
        /// 对目标产生效果。
        /// </summary>
        protected void DoBattleSkillEffect(VOSkill voSkill, int effectIndex, IBattleActor releaser, IBattleActor target, int targetIndex, int targetCount, string hurt_anim, int hurt_duration, int hurt_effect_duration, bool dontDie)
        {
            // Resolves the effect config, skips resisted effects, and applies the basic effect
            // between its before and after hooks. It then runs buff hooks, hit visuals, hurt
            // animation, audio and death checks.
            var skilleffect_Id = voSkill.cfgSkill.Skilleffect_id[effectIndex];
            var cfgSkillEffect = Singleton<BattleSkillEffectConfig>.instance.Get(skilleffect_Id);
            if (cfgSkillEffect == null)
            {
                return;
            }
            if (Singleton<BattleBuffsControl>.instance.IsResistSkill(target.VOBattleActor.battleId, cfgSkillEffect.Basic_effect))
            {
                return;
            }
            var basicEffect = Singleton<BasicEffectControl>.instance.GenerateBasicEffect(cfgSkillEffect.Basic_effect, cfgSkillEffect.Effect_num);
            // A Once effect applies only to the first target of each list: index 0 gets it and 1
            // onward are skipped.
            if (basicEffect.CfgBasicEffect.Once == 1 && targetIndex > 0)
            {
                return;
            }
            basicEffect.OnBeforApplySkill(voSkill, releaser, target, targetCount);
            var reslut = basicEffect.ApplySkill(voSkill, releaser, target, targetCount, hurt_duration);
            basicEffect.OnAfterApplySkill(voSkill, releaser, target, targetCount, reslut);
            Singleton<BattleBuffsControl>.instance.OnAnyAfterSkill(voSkill, reslut, releaser, target);
            Singleton<BattleEffecControl>.instance.HurtEffectToTarget(voSkill, target, reslut, hurt_effect_duration, true);
            Singleton<BattleHurtsControl>.instance.HurtAnimate(basicEffect, reslut, voSkill, releaser, target, hurt_anim, dontDie);
            StartCoroutine(BattleHelper.PlayFightAudio(voSkill, voSkill.cfgSkillEx.Hurt_effect_audio, 0, target.gameobject));
            // 死亡
            Singleton<BattleHurtsControl>.instance.DieTarget(voSkill, releaser, target);
            // OnTargetHurt runs after the target's death check. The releaser then gets its own
            // death check with a null killer argument.
            Singleton<BattleBuffsControl>.instance.OnTargetHurt(basicEffect, voSkill, releaser, target);
            Singleton<BattleHurtsControl>.instance.DieTarget(voSkill, null, releaser);
            Debug.LogWarningFormat("BattleActor: {0} hurt Target: {1} LostHp:{2} IsCrit:{3} M:{4}", releaser.BattleID, target.BattleID, reslut.lostHp, reslut.isCrit, basicEffect.GetType());
            BattleHelper.FlashWhiteRole(voSkill, target, reslut, dontDie);
        }

        protected void DoBattleSkillBuffss(VOSkill voSkill, int effectIndex, IBattleActor releaser, IBattleActor target)
        {
            // Called for every target even when DoBattleSkillEffect returned early on a resist or
            // a Once skip.
            Singleton<BattleBuffsControl>.instance.AddBuff(voSkill, effectIndex, releaser, target);
        }

        /// <summary>
        /// 技能释放时隐藏目标，攻击结束的时候不打断。
        /// </summary>
        protected IEnumerator HideTarget(VOSkill voSkill, IBattleActor releaser)
        {
            // Deactivates the releaser's own GameObject after Hide_delay for Hide_duration. A zero
            // or negative duration turns this off.
            if (voSkill.isForceRelease == true)
            {
                yield break;
            }
            if (voSkill.cfgSkillEx.Hide_duration <= 0)
            {
                yield break;
            }
            yield return new BattleWait(voSkill.cfgSkillEx.Hide_delay);
            releaser.gameobject.SetActive(false);
            yield return new BattleWait(voSkill.cfgSkillEx.Hide_duration);
            releaser.gameobject.SetActive(true);
        }

        protected void SkillTarget(VOSkill voSkill, IBattleActor releaser)
        {
            var cfgSkillEx = voSkill.cfgSkillEx;
            // Plays the release audio, then starts DoSkillTarget and keeps its enumerator in
            // EnumeratorSkillTarget.
            StartCoroutine(BattleHelper.PlayFightAudio(voSkill, cfgSkillEx.Release_audio, cfgSkillEx.Release_audio_delay, releaser.gameobject));
            EnumeratorSkillTarget = DoSkillTarget(voSkill, releaser);
            StartCoroutine(EnumeratorSkillTarget);
        }

        protected IEnumerator DoSkillTarget(VOSkill voSkill, IBattleActor releaser)
        {
            // Plays one release animation per round, walks back to the start, waits for death
            // animations, and returns the releaser to idle if it is still alive.
            CameraMoveWhenSkillRelease(voSkill, releaser);
            string[] releaserAnims = voSkill.cfgSkillEx.Release_anim.Split(',');
            var extraReleaseTime = Singleton<BattleBuffsControl>.instance.GetExtraRelease(voSkill, releaser.BattleID) + 1; // +1 原本的攻击
            for (var i = 0; i < extraReleaseTime; i++)
            {
                // Release_anim is comma-separated. Round i uses entry i, and rounds past the end
                // reuse entry 0, so "a,b" over three rounds plays a, b, a.
                if (i >= releaserAnims.Count())
                {
                    yield return releaser.Skill(skillAnim: releaserAnims[0]);
                }
                else
                {
                    yield return releaser.Skill(skillAnim: releaserAnims[i]);
                }
            }
            yield return MoveBackward(voSkill, releaser);
            yield return Singleton<BattleHurtsControl>.instance.DieTargetAnimate(voSkill, releaser);
            // A releaser whose HP is at or below zero is not returned to idle.
            if (releaser.VOBattleActor.hp > Fix64.Zero)
            {
                releaser.Idle();
            }
        }

        protected void CameraMoveWhenSkillStart(VOSkill voSkill, IBattleActor releaser)
        {
            if (voSkill.isForceRelease == true)
            {
                return;
            }
            var cfgCamera = voSkill.cfgCamera;
            var targetType = (CameraTargetType)cfgCamera.Target_type;
            // A self-targeted camera zooms in on the releaser when the skill starts and zooms back
            // in CameraMoveWhenSkillRelease.
            if (targetType == CameraTargetType.Self)
            {
                Singleton<BattleCamerControl>.instance.ZooIn(cfgCamera, releaser.Position, releaser.VOBattleActor.side);
            }
        }

        protected void CameraMoveWhenSkillRelease(VOSkill voSkill, IBattleActor releaser)
        {
            if (voSkill.isForceRelease == true)
            {
                return;
            }
            var cfgCamera = voSkill.cfgCamera;
            var targetType = (CameraTargetType)cfgCamera.Target_type;
            if (targetType == CameraTargetType.Self)
            {
                Singleton<BattleCamerControl>.instance.ZooBack(cfgCamera);
            }
        }

        protected void ReduceSkillRequireHP(VOSkill voSkill, IBattleActor releaser)
        {
            // Hp_cost_rate is taken over rate_denominator and negated, so hpCost is negative and
            // adding it lowers HP. If rate_denominator were 10000, a rate of 1000 with hpMax 5000
            // would give -500. A rate of 0 still calls OnSkillHP and shows the HP text.
            var costRate = Fix64.c(-voSkill.cfgSkill.Hp_cost_rate) / BattleFormula.rate_denominator;
            var hpCost = Fix64.c_i(releaser.VOBattleActor.hpMax * costRate);
            releaser.VOBattleActor.hp += hpCost;
            Singleton<BattleBuffsControl>.instance.OnSkillHP(hpCost, releaser);
            Singleton<BattleEffecControl>.instance.TextBloodToTarget(releaser, hpCost);
        }

        /// <summary>
        /// 使用技能抖屏。
        /// </summary>
        public void ShakeScreen(VOSkill voSkill, int[] delays, int[] durations, int[] scales, int[] shakeobjects)
        {
            // A null scales array, or one holding a single zero, means no shake. Any other arrays
            // go whole to AnimShakeScreens, which runs alongside the release.
            if (voSkill.isForceRelease == true)
            {
                return;
            }
            if (scales != null)
            {
                if (scales[0] == 0 && scales.Length == 1)
                {
                    return;
                }
                StartCoroutine(Singleton<BattleSceneControl>.instance.AnimShakeScreens(delays, durations, scales, shakeobjects), true);
            }
        }
    }
}
