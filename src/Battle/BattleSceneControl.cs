/*
 * Owns the battle's background scene object and its standing positions. Reset instantiates the
 * configured scene and reads its three centers. SwitchToScene and SwitchBackScene swap in a
 * temporary scene while the original stays hidden, and fog is refreshed each time. Several
 * position queries use six slots for the left side and the actor control's current count for the
 * right, and the shake methods run as coroutines that shake the camera dummy and trigger
 * animations on bound scene objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game.Graph;
using DG.Tweening;

namespace Battle{
	sealed class BattleSceneControl : Singleton<BattleSceneControl>{
		/// <summary>
		/// Set by Reset and cleared by Clear; GetPoses and the position helpers read it, so they
		/// need Reset to have run first.
		/// </summary>
		private TDStruct.BattleScene battleSceneCfg;
		/// <summary>
		/// Taken from the original scene only; ShakeSceneObjects does nothing while it is null.
		/// </summary>
		private BindScene bindScene;
		public BattleSceneControl(){
		}
		/// <summary>
		/// 场景中心点 （基础点）
		/// </summary>
		public Vector3 SceneCenter{
			get;
			private set;
		}

		/// <summary>
		/// 我方站位中心
		/// </summary>
		public Vector3 SceneCenterLeft{
			get;
			private set;
		}

		/// <summary>
		/// 敌方站位中心
		/// </summary>
		public Vector3 SceneCenterRight{
			get;
			private set;
		}


		/// <summary>
		/// 原始场景对象
		/// </summary>
		public GameObject SceneGOOrgin{
			get;
			private set;
		}

		/// <summary>
		/// 当前场景对象
		/// </summary>
		public GameObject SceneGOCurre{
			get;
			private set;
		}

		public void Reset(BattleInfo battleInfo){
			this.battleSceneCfg = battleInfo.battleSceneCfg;
			SceneGOOrgin = BattleHelper.InstantiateGO (battleSceneCfg.Model, battleSceneCfg.Model);
			bindScene = SceneGOOrgin.GetComponent<BindScene>();
			SceneCenter = BattleHelper.GetCfgPos (battleSceneCfg.Center);
			SceneCenterLeft = BattleHelper.GetCfgPos (battleSceneCfg.Center_l);
			SceneCenterRight = BattleHelper.GetCfgPos (battleSceneCfg.Center_r);
			SceneGOCurre = SceneGOOrgin;
			SwitchFog ();
		}

		public void PlayerBGMusic(BattleInfo battleInfo){
			BattleHelper.PlayBgAudio (battleInfo.battleSceneCfg.Audio_name);
		}

		void SetGroundShadow(){
			var shadowGroun = SceneGOOrgin.transform.Find ("groundshadow");
			if (shadowGroun) {
				BattleHelper.SetLayerRecursively (LayerType.BattleShadow, shadowGroun.gameObject);
				shadowGroun.gameObject.SetActive (true);
			}
		}
		public void SetOrginLayer(LayerType layer){
			BattleHelper.SetLayerRecursively (layer, SceneGOOrgin);
			SetGroundShadow ();

		}

		public void SwitchToScene(string newSceneAB){
			SceneGOOrgin.SetActive (false);
			// A temporary scene from an earlier switch is destroyed first, so at most one
			// temporary scene exists; the original is only hidden.
			if (SceneGOCurre && SceneGOCurre != SceneGOOrgin) {
				BattleHelper.Destroy (SceneGOCurre);
			}
			SceneGOCurre = BattleHelper.InstantiateGO (newSceneAB);
			SceneGOCurre.SetActive (true);
			SwitchFog ();
		}

		public void SwitchBackScene(){
			// When the original is already current nothing is destroyed, but fog is still
			// reapplied.
			if (SceneGOCurre && SceneGOCurre != SceneGOOrgin) {
				SceneGOOrgin.SetActive (true);
				BattleHelper.Destroy (SceneGOCurre);
				SceneGOCurre = SceneGOOrgin;
			}
			SwitchFog ();
		}

		/// <summary>
		/// 图形接口：
		/// 设置背景场景雾效
		/// </summary>
		public void SwitchFog(){
			GraphManager.SetRnederFog (SceneGOCurre);
		}

		/// <summary>
		/// 将角色添加到场景的加载点
		/// </summary>
		public void AddActorToSceneSpecialSpot(GameObject go){
			var tf = SceneGOCurre.transform.Find ("s_juese_chushengdian");
			// If the current scene has no child of that name, Find returns null and the actor is
			// placed at the hierarchy root.
			go.transform.parent = tf;
		}


		public TDStruct.BattleFights GetBattleFights(int battleFightId){
			return Singleton<BattleFightsConfig>.instance.Get(battleFightId);
		}

		public TDStruct.BattleScene GetBattleSceneCfg(int sceneCfgId){
			return Singleton<BattleSceneConfig>.instance.GetBattleScene (sceneCfgId);
		}

		public List<float[]> GetPoses(int count, BattleSideType sideType){
			return battleSceneCfg.GetPoses (count, sideType);
		}

		public Vector3 GetPosVec(int count, int index, BattleSideType battleSide){
			float[] pos = GetPos (count,index, battleSide);
			return BattleHelper.ArrToVec3 (pos);
		}

		public List<int> GetFrontTopPos(int PosId, BattleSideType battleSide){
			// The left side always uses six slots; the right uses the actor control's current slot
			// count.
			int count=battleSide==BattleSideType.Left?6:Singleton<BattleActorControl>.instance.CurrentRightSidePosCount;
			List<float[]> poses = GetPoses (count, battleSide);
			List<int> positions = new List<int> ();
			// With at least three slots, PosId 1 gives [3], 0 gives [3, 4] and 2 gives [3, 4, 5];
			// any other PosId, or fewer slots, gives an empty list.
			if (count >= 3) {
				switch (PosId) {
				case 1:
					positions.Add (3);
					break;
				case 0:
					positions.Add (3);
					positions.Add (4);
					break;
				case 2:
					positions.Add (3);
					positions.Add (4);
					positions.Add (5);
					break;
				}
			}
			return positions;
		}

		public Vector3 GetFrontPos(Vector3 orgPos, BattleSideType battleSide){
			List<float[]> poses;
			if (battleSide == BattleSideType.Left) {
				poses = GetPoses (6, battleSide);
			} else {
				poses = GetPoses (Singleton<BattleActorControl>.instance.CurrentRightSidePosCount, battleSide);
			}
			for (int i = 0; i < poses.Count; i++) {
				// Matches on exact x equality and returns the first pose in list order with a
				// smaller z for the left side or a larger z for the right; Vector3.zero means none
				// matched.
				if (orgPos.x == poses [i] [0]) {
					if (battleSide == BattleSideType.Left) {
						if (orgPos.z < poses [i] [2]) {
							return BattleHelper.ArrToVec3 (poses [i]);
						}
					} else {
						if (orgPos.z > poses [i] [2]) {
							return BattleHelper.ArrToVec3 (poses [i]);
						}
					}
				}
			}
			return Vector3.zero;
		}
		public float[] GetPos(int poseTotal, int index, BattleSideType battleSide){
			List<float[]> poses = GetPoses (poseTotal, battleSide);
			return poses [index];
		}

		public float[] GetPos(int index, BattleSideType battleSide){
			List<float[]> poses = GetPoses (6, battleSide);
			return poses [index];
		}

		public List<int> GetPosesRemain(BattleSideType side){
			List<int> remain = new List<int> ();
			for (int i = 0; i < 6; i++) {
				IBattleActor actor = Singleton<BattleActorControl>.instance.GetActorBySidePosIndex (side, i);
				if (actor == null) {
					remain.Add (i);
					continue;
				}
				// A slot counts as free when no actor stands there or its actor is hidden with hp
				// at zero; the hp setter clamps at zero, so this test only meets zero.
				if (actor.VOBattleActor.isHidden && actor.VOBattleActor.hp <= new Fix64 (0)) {
					remain.Add (i);
				}
			}
			return remain;
		}

		public IEnumerator AnimShakeScreens(int[] delays, int[] durations, int[] scales,int[] shakeobjects){
			// Shakes run one after another, each waiting for its delay and duration; the four
			// arrays are read in parallel by index, and the length of delays sets the count.
			for (int i = 0; i < delays.Length; i++) {
				yield return AnimShakeScreen (delays [i], durations [i], scales [i],shakeobjects[i]);
			}
		}

        /// <summary>
        /// 场景抖动。
        /// </summary>
        /// <param name="delay">Delay.毫秒</param>
        /// <param name="duration">Duration.毫秒</param>
        /// <param name="scale">Scale.缩放 100 缩放1</param>
		IEnumerator AnimShakeScreen (int delay, int duration, int scale, int shakeobject)
		{
			// Each value is multiplied by 0.001, so delay 500 becomes 0.5 seconds; scale is
			// multiplied by the same factor.
			return AnimShakeScreen (delay * 0.001f, duration * 0.001f, scale * 0.001f, shakeobject);
		}

		IEnumerator AnimShakeScreen (float delay, float duration, float scale, int shakeobject)
		{
			yield return new BattleWait (delay);
			// Finishing any shake still running first resets the camera dummy, so each shake
			// starts from its rest position instead of stacking on the last one.
			ForceShakeScreenComplete ();
			GameObject cameraDummy = Singleton<BattleCamerControl>.instance.MainCameraDummy;
			cameraDummy.transform.DOShakePosition (duration, scale, 100, 1000f, snapping: false);
			ShakeSceneObjects (shakeobject);

			// Waiting out the duration keeps the next shake in AnimShakeScreens from starting
			// while this one runs.
			yield return new BattleWait (duration);
		}


		public void ForceShakeScreenComplete(){
			GameObject cameraDummy = Singleton<BattleCamerControl>.instance.MainCameraDummy;
			// DOComplete jumps the dummy's tweens to their end before the dummy is reset.
			cameraDummy.transform.DOComplete ();
			Singleton<BattleCamerControl>.instance.ForceResetDummy();
		}

		void ShakeSceneObjects(int shakeobject)
		{
			if (null == bindScene) {
				return;
			}

			if (shakeobject == 0) {
				return;
			}

			foreach (var sceneObject in bindScene.SceneObjects) {
				if (sceneObject) {
					BindSceneObj bindObject = sceneObject.GetComponent<BindSceneObj> ();
					Animation am = sceneObject.GetComponent<Animation>();
					// Default and Once objects play their trigger animation only the first time,
					// guarded by IsPlayed; other modes start a coroutine with the trigger
					// animation, followed by the idle one when it is set.
					if (bindObject.TrigAnimationMode == WrapMode.Default || bindObject.TrigAnimationMode == WrapMode.Once) {
						if (!bindObject.IsPlayed) {
							bindObject.IsPlayed = true;
							am.Play (bindObject.TrigAnimation.name);
						}
					} else {
						string[] animNames;
						if (bindObject.IdleAnimation!=null)
						{
							animNames = new string[] { bindObject.TrigAnimation.name, bindObject.IdleAnimation.name };
						}else{
							animNames = new string[] { bindObject.TrigAnimation.name };
						}
						IEnumerator playSceneAnimation = BattleHelper.WaitFormAnimationComplete(am, animNames );
						Singleton<BattleCoroutControl>.instance.Start (playSceneAnimation);
					}
				}
			}
		}

		/// <summary>
		/// Destroys the original scene and any temporary scene from SwitchToScene.
		/// </summary>
		public void Clear(){
			battleSceneCfg = null;
			// The temporary scene is destroyed before the original, and both references end as
			// null.
			if (SceneGOCurre && SceneGOCurre != SceneGOOrgin) {
				BattleHelper.Destroy (SceneGOCurre);
			}
			SceneGOCurre = null;
			BattleHelper.Destroy (SceneGOOrgin);
			SceneGOOrgin = null;
		}

	}

}
