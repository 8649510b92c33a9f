/*
 * Runs the formation step of a battle. On entry it forces normal game speed, hides the right side,
 * and switches to the formation scene, lights and camera; after the camera animation it resets the
 * formation control. It listens for the UI start notification. When the pre-battle check passes,
 * it clears the formation, shows the right side again, plays the return camera animation and
 * switches to the WelcomeNPC state. Exit restores the saved time scale, scene and lights, drops
 * the listener, re-enables left-side collisions, idles left actors and unloads the formation scene
 * bundle that the Init state loaded.
 */
namespace Battle
{
  /// <summary>编队</summary>
  internal class BattleStateEmbattle : AbsBattleState
  {
    /// <summary>
    /// Time scale saved in Enter and put back in Exit, so the speed chosen before the formation
    /// step returns afterwards.
    /// </summary>
    private float orgSpeed;

    public BattleStateEmbattle()
    {

    }

    public override void Enter()
    {
      orgSpeed = UnityEngine.Time.timeScale;
      // Normal speed while arranging; the previous value comes back in Exit.
      UnityEngine.Time.timeScale = 1;
      BattleCoroutControl.instance.Start(AnimateCameraIn());
      // Left-side collisions stay off while arranging and are turned back on in Exit.
      BattleActorControl.instance.EnableCollideActors(false, BattleSideType.Left);
      NotificationCenter.instance.AddObserver(
        this
        , ENotificationIDs.ui_battle_start
        , OnUIBattleStart
      );
    }
    /// <summary>
    /// 摄像头切到编阵视角
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator AnimateCameraIn()
    {
      ShowRightSide(false);
      BattleSceneControl.instance.SwitchToScene(BattleConsts.SCENE_BATTLE_BUZHEN);

      BattleLightControl.instance.SwitchLights(BattleSceneControl.instance.SceneGOCurre);
      BattleCamerControl.instance.SwitchCamera();
      float cameraAnimTime = BattleCamerControl.instance.GetCameraAnimationTime("buzhen_camera_01");
      // The formation control is reset only after the wait for the entry camera animation's
      // duration.
      yield return new BattleWait(cameraAnimTime);
      BattleEmbatControl.instance.Reset();
    }

    private void OnPanelOpened(UnityEngine.GameObject go, object o)
    {
      BattleEmbatControl.instance.Reset();
    }

    private System.Collections.IEnumerator AnimateCameraBack()
    {
      BattleEmbatControl.instance.Clear();
      ShowRightSide(true);
      ViewControl.instance.DoBack();
      BattleCamerControl.instance.CameraPlayAnim("buzhen_camera_02");
      BattleCamerControl.instance.SwitchCamera();
      float cameraAnimTime = BattleCamerControl.instance.GetCameraAnimationTime("buzhen_camera_02");
      yield return new BattleWait(cameraAnimTime);
      // The battle starts only after this wait on the formation control's IsLoading flag has
      // completed.
      yield return new BattleWaitComplete(() => BattleEmbatControl.instance.IsLoading);
      PlayBattle();
    }

    private void ShowRightSide(bool isShow)
    {
      System.Collections.Generic.List<IBattleActor> actors_right = BattleActorControl.instance.GetSideActors(BattleSideType.Right);
      foreach (IBattleActor actor in actors_right)
      {
        if (isShow)
          actor.Show(false);
        else
          actor.Hide(true);
      }
    }

    private void OnUIBattleStart(INotification noti)
    {
      if (BattleInfoCheckControl.instance.CheckBeforeStartBattle())
        BattleCoroutControl.instance.Start(AnimateCameraBack());
    }

    private void PlayBattle()
    {
      BattleManager.instance.SwitchState(BattleStateTypes.WelcomeNPC);
    }

    public override void Exit()
    {
      // Undoes Enter: speed, scene, lights, listener and collisions, then idles the left side.
      UnityEngine.Time.timeScale = orgSpeed;
      BattleSceneControl.instance.SwitchBackScene();
      BattleLightControl.instance.SwitchLights(BattleSceneControl.instance.SceneGOCurre);
      NotificationCenter.instance.RemoveObserver(this
        , ENotificationIDs.ui_battle_start
        , OnUIBattleStart
      );
      BattleActorControl.instance.EnableCollideActors(true, BattleSideType.Left);
      IdleAllActor();
      ClearResWhenExit();
    }

    private void IdleAllActor()
    {
      System.Collections.Generic.List<IBattleActor> actors = BattleActorControl.instance.GetSideActors(BattleSideType.Left);
      for (int i = 0; i < actors.Count; i++) {
        actors[i].Idle();
      }
    }

    private void ClearResWhenExit()
    {
      // This bundle is pushed by AddNormalLoadList in the Init state for non-server battles and is
      // unloaded once the formation step is left.
      AssetBundles.AssetManager.UnloadAssetBundle(BattleConsts.SCENE_BATTLE_BUZHEN, true);
    }
  }
}
