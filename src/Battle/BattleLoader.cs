/*
 * Describes a battle's asset bundles to the loading system and hooks the battle into the loading
 * stages. The constructor and AddToLoadList fill a single list that serves as both the load list
 * and the unload list. Loading start plays the battle music, and bundle completion and progress go
 * to the caller's callbacks. Unloading clears every battle singleton and stops battle audio, and
 * the curtain flag chooses between the curtain and a custom loading UI.
 */
using Game;
using Game.Loading;
using System;
using System.Collections;
using System.Collections.Generic;
namespace Battle
{
	public class BattleLoader : Loader
	{
		/// <summary>
		/// Filled from the constructor's names with no duplicate check; only AddToLoadList skips a
		/// name already present by ABName.
		/// </summary>
		List<ILoadingItemInfo> loadList;
		Action OnloadComplete;
		Action<float> OnloadProgress;
		public BattleLoader (IEnumerable<string> abLoadList, Action OnloadComplete, bool IsUseCurtain = true, Action<float> OnloadProgress = null)
		{
			this.IsUseCurtain = IsUseCurtain;
			this.OnloadProgress = OnloadProgress;
			this.OnloadComplete = OnloadComplete;
			this.loadList = new List<ILoadingItemInfo> ();
			foreach (var abName in abLoadList) {
				LoadingItemInfo item = new LoadingItemInfo (abName);
				this.loadList.Add (item);
			}
		}
		/// <summary>
		/// UseCurtain returns this flag and UseCustomUI returns its negation, so exactly one of the
		/// two is true.
		/// </summary>
		private bool IsUseCurtain = true;
		public bool Neednetwork { get; set; }
		public void AddToLoadList (string abName)
		{
			if (CheckAlreadyHasAb (abName)) {
				return;
			}

			LoadingItemInfo item = new LoadingItemInfo (abName);
		
			this.loadList.Add (item);

		}
	
		private bool CheckAlreadyHasAb(string abName)
		{
			for (int i = 0; i < this.loadList.Count; i++) {
				ILoadingItemInfo itemInfo = loadList [i];
				if (itemInfo.ABName == abName) {
					return true;
				}
			}
			return false;
		}


		public override void OnStartLoad (Action p_on_execute_load, ILoader p_pre_loader)
		{
			base.OnStartLoad (p_on_execute_load, p_pre_loader);
			BattleManager.instance.PlayBgMusic ();
		}

		public override LoaderType LoaderType {
			get { return LoaderType.Battle; }
		}

		public override bool IsPreRender ()
		{
			return false;
		}

		public override List<ILoadingItemInfo> GetLoadList ()
		{
			return loadList;
		}

		public override List<ILoadingItemInfo> GetUnloadList (ILoader p_next_loader)
		{
			// The same list is returned whatever the next loader is, so every bundle this loader
			// loaded is offered for unload.
			return loadList;
		}

		public override bool UseCurtain ()
		{
			return IsUseCurtain;
		}

		public override bool UseCustomUI ()
		{
			return !IsUseCurtain;
		}

		public override void OnLoadingFinish ()
		{
			base.OnLoadingFinish ();
			BattleManager.instance.CheckPVPLoaderComplete ();
		}

		public override void OnLoadABFinish (Action p_on_load_complete, ILoader p_pre_loader)
		{
			base.OnLoadABFinish (p_on_load_complete, p_pre_loader);
		
			// The caller's completion callback runs after the base handling; once destroy has run
			// it is null and nothing is called.
			if (OnloadComplete == null) {
				return;
			}
			OnloadComplete ();
		}

		public override void UpdateProgress (float p_progress)
		{
			base.UpdateProgress (p_progress);
			// Progress is forwarded only while both callbacks are set, so a loader built with no
			// completion callback, or one after destroy, reports no progress.
			if (OnloadComplete == null) {
				return;
			}
			if (OnloadProgress != null) {
				OnloadProgress (p_progress);
			}
		}

		public override void OnUnload (ILoader p_next_loader)
		{
			Singleton<BattleSelecControl>.instance.Clear ();
			Singleton<BattleSceneControl>.instance.Clear ();
			Singleton<BattleOrderControl>.instance.Clear ();
			Singleton<BattleCamerControl>.instance.Clear ();
			Singleton<BattleUIControl>.instance.Clear ();
			Singleton<BattleBuffsControl>.instance.Clear ();
			Singleton<BattleActorControl>.instance.Clear ();
			Singleton<BattleEffecControl>.instance.Clear ();
			Singleton<BattleEmbatControl>.instance.Clear ();
			Singleton<BattleHurtsControl>.instance.Clear ();
			Singleton<BattleBloodControl>.instance.Clear ();
			Singleton<BattleRandom>.instance.Clear ();
			Singleton<BattleLoadControl>.instance.Clear();
			Singleton<BasicEffectControl>.instance.Clear();
			AudioManager.Instance.StopAndDisposeAudio (AudioManager.AudioType.eBGMusic);
			AudioManager.Instance.StopAndDisposeAudio (AudioManager.AudioType.eFight);
			// Battle singletons and both audio channels are cleared before the base unload; the
			// record control is cleared and the unload notification sent only after it.
			base.OnUnload (p_next_loader);
			Singleton<BattleRecordControl>.instance.Clear ();
			GlobalFunction.SendNotification (ENotificationIDs.ui_battle_unload_all);
		}


		/// <summary>
		/// Drops both callbacks so later bundle-completion or progress events reach no caller.
		/// </summary>
		public void destroy ()
		{
			OnloadComplete = null;
			OnloadProgress = null;
		}


	}
}
