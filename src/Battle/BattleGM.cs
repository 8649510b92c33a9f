/*
 * GM and test helpers for battles. It toggles the invincibility flags on BasicEffectAttack, prints
 * buff and actor state, and queues coroutines that start when a battle starts. It also spawns
 * partners or monsters into free positions and handles GM commands from the server. With
 * "covertest" command-line arguments, a chain of notification observers registers, logs in and
 * enables all systems, then starts a cover test through GM commands.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Game.Proxy.Player;
using System.Linq;

using UnityEngine.SceneManagement;
using System;
using UnityEngine.Profiling;
using NetProtocal;

namespace Battle
{
	public class BattleGM : Singleton<BattleGM>
	{
		private bool isBattleStarted;
		/// <summary>
		/// Filled by StartCorotine and started on every battle_inited while the GM window listens;
		/// cleared when the window closes.
		/// </summary>
		private List<IEnumerator> enumerators = new List<IEnumerator>();
		private List<Coroutine> coroutines = new List<Coroutine>();
		/// <summary>
		/// 关闭服务器连接
		/// </summary>
		public void CloseSocket()
		{
			NSocket.GetInstance().Closed();
		}

		/// <summary>
		/// 打印战斗有关信息
		/// </summary>
		public void Print()
		{
			Singleton<BattleBuffsControl>.instance.PrintAllBuffs();

			Singleton<BattleOrderControl>.instance.PrintOrder();
		}

		/// <summary>
		/// 设置灵活点数为8.
		/// </summary>
		public void Linghuo()
		{
			  Singleton<BattleLinghControl>.instance.ChangeLinghuo(BattleConsts.LINGHUO_MAX);
		}

		/// <summary>
		/// 全体无敌.
		/// </summary>
		public void InvincibleAll()
		{
			// Each call flips the static flag, so two calls restore the previous state.
			BasicEffectAttack.isDebugAll = !BasicEffectAttack.isDebugAll;
		}

		/// <summary>
		/// 除自己外无敌.
		/// </summary>
		public void InvincibleSelf()
		{
			BasicEffectAttack.isDebugSelf = !BasicEffectAttack.isDebugSelf;
		}

		/// <summary>
		/// 除敌方无敌.
		/// </summary>
		public void InvincibleEnemy()
		{
			BasicEffectAttack.isDebugEmeny = !BasicEffectAttack.isDebugEmeny;
		}


		/// <summary>
		/// 获取buff相关信息.
		/// </summary>
		/// <returns></returns>
		public string GetBuffsInfo()
		{
			return Singleton<BattleBuffsControl>.instance.GetAllBuffsInfo();
		}

		/// <summary>
		/// 获取actor相关信息.
		/// </summary>
		/// <returns></returns>
		public string GetActorsInfo()
		{
			string str = string.Empty;
			List<IBattleActor> actors = Singleton<BattleOrderControl>.instance.GetAttackOrder();
			// Null is treated as no actors, which yields an empty string.
			if (null != actors)
			{
				for (int i = 0; i < actors.Count; i ++)
				{
					str += PrintActor(actors[i]);
				}
			}
			return str;
		}

		/// <summary>
		/// 打印actor信息
		/// </summary>
		/// <param name="battleActor">Battle actor.</param>
		/// <param name="isPrintSkill">是否打印技能信息.</param>
		private string PrintActor(IBattleActor battleActor, bool isPrintSkill = false)
		{
			VOBattleActor vo = battleActor.VOBattleActor;
			string formatter = Singleton<CommonMsgConfig>.instance.GetString(1037);
			// The format comes from message 1037; its arguments are battle id, name, HP as an int,
			// speed, alreaDis and, when requested, the skill lines.
			return string.Format(formatter, vo.battleId, vo.cfgBattleActor.Name, (int)vo.hp, (double)vo.speed, (double)vo.alreaDis, isPrintSkill ? PrintSkills(battleActor) : string.Empty);
		}

		private string PrintSkills(IBattleActor battleActor)
		{
			List<VOSkill> skills = battleActor.VOBattleActor.skills;
			string str = string.Empty;
			for (int i = 0; i < skills.Count; i++)
			{
				// One line per skill: index id, config id, cooldown and isReduceLinghuo.
				str += string.Format("Skill:{0} id:{1} cd:{2} rlingh:{3} \n", skills[i].id, skills[i].cfgSkill.Id, skills[i].cd, skills[i].isReduceLinghuo);
			}
			return str;
		}

		/// <summary>
		/// 监听gM打开窗口
		/// </summary>

		public void OnGMWindowOpen()
		{
			// The battle start and end observers exist only while the GM window is open.
			Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.battle_inited, OnBattleStart);
			Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.battle_end, OnBattleEnd);
		}
		public void ONGMWindowClose()
		{
			Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.battle_inited);
			Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.battle_end);
			enumerators.Clear();
		}

		private void OnBattleEnd(INotification noti)
		{
			isBattleStarted = false;
		}

		private void OnBattleStart(INotification noti)
		{
			isBattleStarted = true;
			// Every queued enumerator is started through BattleCoroutControl each time a battle is
			// initialised.
			for (int i = 0; i < enumerators.Count; i++)
			{
				BattleCoroutControl.instance.Start(enumerators[i]);
			}
		}

		/// <summary>
		/// 开始一个协程
		/// </summary>
		/// <param name="enumerator"></param>
		public void StartCorotine(IEnumerator enumerator)
		{
			// If a battle is running, the enumerator starts now; in either case it is stored, so
			// it is also started on the next battle_inited.
			if (isBattleStarted)
			{
				BattleCoroutControl.instance.Start(enumerator);
			}
			enumerators.Add(enumerator);
		}

		/// <summary>
		/// 触发战斗的GM命令，gm.s2c_pve_attack，记得关闭socket先.
		/// </summary>
		/// <param name="battleId"></param>
		public void TriggerBattle(int battleId, int triggerId, int pveAttachment = 0)
		{
			Proxy<TriggerMsgProxy>.Instance.TriggerBattle(battleId, triggerId, pveAttachment);
		}

		/// <summary>
		/// 获取actor相关信息
		/// </summary>
		public string GetActorInfo(Transform transform)
		{
			GameObject gameObject = transform.gameObject;
			IBattleActor actor = Singleton<BattleActorControl>.instance.TryGetActorByGameObject(gameObject);
			// An object that is not a battle actor gives an empty string.
			if (null != actor)
			{
				return PrintActor(actor, true);
			}
			return string.Empty;
		}

		public string[] GetAllBattleIDs()
		{
			int[] ids = Singleton<BattleFightsConfig>.instance.GetAllIds();
			string[] battleIDs = new string[ids.Length];
			for (int i = 0; i < ids.Length; i++)
			{
				battleIDs[i] = ids[i].ToString();
			}
			return battleIDs;
		}

		public void GotoDungeon(int type, int dungen_id)
		{
			Proxy<DungeonProxy>.Instance.c2s_challenge(type, dungen_id);
		}

		public void GotoRecord(long recordId)
		{
			Proxy<PVPProxy>.Instance.c2s_pvp_record(recordId);
		}

		public void ActorPlayerAnimation(Transform transform, string animation)
		{
			// A null or empty animation name does nothing.
			if (animation == string.Empty || animation == null)
			{
				return;
			}
			GameObject gameObject = transform.gameObject;
			IBattleActor actor = Singleton<BattleActorControl>.instance.TryGetActorByGameObject(gameObject);
			if (null != actor)
			{
				actor.PlayAnimation(animation);
			}
			else
			{
				Debug.LogWarning(Singleton<CommonMsgConfig>.instance.GetString(1038));
			}
		}

		public void AddActor(int cfgId, BattleActorType actorType, BattleSideType battleSide)
		{
			//将actor添加到空站位上
			List<int> posRemain =  Singleton<BattleSceneControl>.instance.GetPosesRemain(battleSide);
			// With no free position on that side, nothing is loaded.
			if (posRemain.Count <= 0)
			{
				return;
			}
			BattleActorInfo battleActorInfo = GetActorInfo(cfgId, actorType, battleSide);
			Singleton<BattleLoadControl>.instance.Load(battleActorInfo, OnLoadActorComplete);
		}

		private BattleActorInfo GetActorInfo(int cfgId, BattleActorType actorType, BattleSideType battleSide)
		{
			switch (actorType)
			{
				case BattleActorType.Partner:
					var cfg = Singleton<PartnerConfig>.instance.Get(cfgId);
					// Test partner: id -1, star 1, a fixed skin and the skills from the config,
					// with the other numbers left at zero.
					p_partner pInfo = new p_partner() { id = -1, partner_id = cfgId, star = 1, skin = 7017, wake =0, @lock = 0, skills = cfg.Skills.ToList() };
					var partner = new PartnerInfo(pInfo);
                    // The partner starts at full HP.
                    partner.curHp = partner.hp;
					BattleActorInfo ret = new BattleActorInfo(partner, battleSide, true);
					return ret;
				case BattleActorType.Monster:
					return new BattleActorInfo(Singleton<MonsterConfig>.instance.Get(cfgId));
				default:
					return null;
			}
		}

		private void OnLoadActorComplete(BattleActorInfo actorInfo)
		{
			// Positions are checked again after the load, and the actor takes the first free one;
			// if none is left, the loaded actor is dropped.
			List<int> posRemain = Singleton<BattleSceneControl>.instance.GetPosesRemain(actorInfo.side);
			if (posRemain.Count > 0)
			{
				IBattleActor nextActor = Singleton<BattleActorControl>.instance.AddActor(actorInfo, BattleConsts.POS_TOTAL_LEFT, posRemain[0], false);
				// UI添加
				Singleton<BattleOrderControl>.instance.AddActor(nextActor);
				// The order UI and blood bars are rebuilt so that the new actor appears in them.
				Singleton<BattleOrderControl>.instance.UpdateUIOrder();
				Singleton<BattleUIControl>.instance.ResetBloodbars();
			}
		}

		#region 一些协议的处理在这里
		public void HandleGMCommand(VOBattleCommand vBC)
		{
			switch ((GMType)vBC.gm_type)
			{
				case GMType.PVP_GM_TYPE_LINHUO:
					// Linghuo commands change the count only for the local player, then refresh
					// the skill UI.
					if (vBC.player_id != Proxy<PlayerProxy>.Instance.PlayerInfo.id)
					{
						return;
					}
					Singleton<BattleLinghControl>.instance.ChangeLinghuo(vBC.gm_val);
					GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_refresh_skills);
					break;
				case GMType.PVP_GM_TYPE_LEFT_WUDI:
					// A value of 1 turns the flag on; any other value turns it off.
					BasicEffectAttack.isDebugSelf = vBC.gm_val == 1;
					break;
				default:
					break;
			}
		}
		#endregion

		#region VterantTest
		/// <summary>
		/// 清理 无敌选项
		/// </summary>
		public void Clear()
		{
			// All three invincibility toggles are reset, whatever their current state.
			BasicEffectAttack.isDebugAll = false;
			BasicEffectAttack.isDebugSelf = false;
			BasicEffectAttack.isDebugEmeny = false;
		}

		public void OnBattleSyncError()
		{
			// Sends "-" followed by message 1039 as a GM command, and logs the pvp id.
			CGMCommand.instance.Execute("-" + Singleton<CommonMsgConfig>.instance.GetString(1039));
			Debug.LogWarningFormat("暂停战斗:{0}", BattleManager.instance.BattleInfo.pvp_id);
		}

		public void ChangeActorHP(int Hp, int BattleID)
		{
			// Values below 1 are ignored, so this command never sets HP to zero.
			if (Hp < 1)
			{
				return;
			}

			IBattleActor actor = BattleActorControl.instance.GetActorByBattleId(BattleID);
			actor.VOBattleActor.hp = Fix64.c(Hp);
			// The HP display is refreshed after the value changes.
			actor.UpdateHpShow();
		}


		public void AddActorBuff(int cfgBuffId, int BattleID)
		{
			IBattleActor actor = Singleton<BattleActorControl>.instance.GetActorByBattleId(BattleID);
			// The actor is passed both as target and as releaser of the buff.
			Singleton<BattleBuffsControl>.instance.AddBuff(cfgBuffId, actor, actor, true);
		}

		public void RemoveActorBuff(int cfgBuffId, int BattleID)
		{
			Singleton<BattleBuffsControl>.instance.RemoveBuffByCfgId(BattleID, cfgBuffId);
		}

		/// <summary>
		/// Config table names whose .xlsx MD5s CheckConfigs reports.
		/// </summary>
		private static readonly List<string> files = new List<string>() { "BattleActor", "BasicEffect", "BattleFights",
			"BattleSkill", "BattleSkillBuff", "BattleSkillBulletEx",
			"BattleSkillEffect", "BattleSkillEx", "BattleSuperSkillEx" };
		public void CheckConfigs()
		{
			List<string> md5s = new List<string>();
			for (int i = 0; i < files.Count; i++)
			{
				// The hashes are added in the same order as the names, so the two joined strings
				// match up position by position.
				md5s.Add(CMD5Config.instance.GetFileMD5(files[i] + ".xlsx"));
			}
			string fN = string.Join("-", files.ToArray());
			string md5 = string.Join("-", md5s.ToArray());
			// Resulting command: "-", message 1040, a space, the dash-joined names, a space, then
			// the dash-joined hashes.
			string str = "-" + Singleton<CommonMsgConfig>.instance.GetString(1040) + " " + fN + " " + md5;
			Debug.LogWarning(str);
			CGMCommand.instance.Execute(str);
		}

		public void Init()
		{
		}

		public static void SetPosition(int x, int y, int resX = 0, int resY = 0)
		{
		}

		public void CoverTestResult(string FileName, int result)
		{
			// For example, FileName "a" with result 1 gives "-covertest_result a 1", which is
			// logged and then executed.
			string strResult = "-covertest_result " + FileName + " " + result;
			Debug.LogWarning(strResult);

			CGMCommand.instance.Execute(strResult);


		}

		private string PrintArray<T>(T[] list)
		{
			string str = string.Empty;
			for (int i = 0; i < list.Count(); i++)
			{
				str += list[i] + "\n";
			}
			return str;
		}

		private string autologinAccount;
		private int autologinServer = 0;

		private void OnUnityPCStarted()
		{
			string commandParam = Environment.CommandLine;

			string[] args = Environment.GetCommandLineArgs();

			// At least four arguments are needed: index 1 must be "covertest", index 2 is the
			// account, and index 3 is the server number read by int.Parse, which throws if the
			// text is not a number.
			if (args.Length < 4)
			{
				return;
			}

			if (args[1] != "covertest")
			{
				return;
			}

			autologinAccount = args[2];
			autologinServer = int.Parse(args[3]);

			int newPosX = 0;
			int newPosY = 0;
			// Indexes 4 and 5, when both are given, are passed to SetPosition as the position.
			if (args.Length >= 6)
			{
				newPosX = int.Parse(args[4]);
				newPosY = int.Parse(args[5]);
				BattleGM.SetPosition(newPosX, newPosY, 0, 0);
			}

			// These three observers drive the automatic flow. Each one removes itself the first
			// time it runs.
			Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_login_load_complete, OnReadyLogin);
			Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.main_menu_scene_load_complete, OnEnterMainCity);
			Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.OPEN_PANEL, OnPanelOpen);

			return;
		}

		private void OnPanelOpen(INotification noti)
		{
			OpenPanelMsg panelMsg = (OpenPanelMsg)noti.Body;
			// Only the create-role panel triggers registration, using the account and "c" followed
			// by the account.
			if (panelMsg.ABName == "ui_create_role")
			{
				Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.OPEN_PANEL, OnPanelOpen);
				Proxy<CreateRoleProxy>.Instance.c2s_register(autologinAccount, "c" + autologinAccount);
				CGMCommand.instance.Execute("-激活所有系统");
			}
		}

		private void OnReadyLogin(INotification noti)
		{
			Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.ui_login_load_complete, OnReadyLogin);
			CGMCommand.instance.Execute("-激活所有系统");
			// The login uses the server and account saved from the command line.
			Proxy<LoginProxy>.Instance.StartLogin(autologinServer, autologinAccount);
		}

		private void OnEnterMainCity(INotification noti)
		{
			Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.main_menu_scene_load_complete, OnEnterMainCity);
			CGMCommand.instance.Execute("-激活所有系统");
			// After the main city loads, the cover test starts once a 150-frame timer fires.
			Singleton<TimerManager>.instance.AddFrameTimerAction(150, (object o) =>
			{
				string startCommand = "-covertest_start";
				CGMCommand.instance.Execute(startCommand);
			}, this, false);
		}
		#endregion
	}
}
