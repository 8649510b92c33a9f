/*
 * Builds the battle-victory panel from two notifications: one carries actors and reward template
 * ids, the other a list of network reward messages. Reward templates are merged into per-id
 * totals. Two ids are pulled out as experience totals for the leader and partners and fed to one
 * head item per non-NPC actor, and the rest become award items. Head items animate an experience
 * bar level by level, with a sound that stops when the last tween ends or the item is destroyed.
 * Tapping the hot area closes the panel and announces battle end.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using NetProtocal;
using TDStruct;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

using Battle;
using UnityEngine.Events;
using TMPro;

class ui_battlewin : BaseUIPanel {
	Button b_hotArea;

	GridLayoutGroup b_itemGrid;
	GridLayoutGroup b_headGrid;

	headItem b_t_headItem;
	awardItem b_t_awardItem;

	public class headItem : MonoBehaviour {
		public YYRawImage b_headImg;
		public Image b_progressBar;
		public TextMeshProUGUI b_levelTxt;
		public TextMeshProUGUI b_expTxt;
        public Text b_maxlevel;
		/// <summary>
		/// The running fill tween, kept so OnDestroy can kill it; each chained animation step
		/// replaces it.
		/// </summary>
		Tween tweener;

		/// <summary>
		/// Level currently shown; it is set from the proxy's stored level and advanced by the bar
		/// animation.
		/// </summary>
		int lv = 0;

		/// <summary>
		/// The leader (Major) draws on totalExpMajor and every other actor type on totalExpPartner;
		/// order becomes the sorting order of the bar effect child.
		/// </summary>
		public void Init (BattleActorInfo actorInfo, int totalExpMajor, int totalExpPartner, int order) {
			int addExp;
            if (actorInfo.actorType == BattleActorType.Major) {
				addExp = SetActorInfo(actorInfo, totalExpMajor);
            }
            else {
				addExp = SetPartnerInfo(actorInfo, totalExpPartner);
            }

			// The sound starts only when experience is gained, and the final tween of
			// DOProgressBarAnimation stops it.
			if (addExp > 0) {
                AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "fightsound04", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eNew, true, 0f, null, 0f);

			}
			// The label starts from the battle actor's level; the bar animation then overwrites it
			// with each level it passes.
			b_levelTxt.text = "LV." + actorInfo.attribInfo.Level;
			b_expTxt.text = Singleton<CommonMsgConfig>.instance.GetString(1171) + addExp;
			GlobalFunction.ChangeRawImage(b_headImg, string.Format("headicon/{0}.png", actorInfo.icon), false, false);

			transform.Find("e_ui_jingyantiao").GetComponent<SortingGroup>().sortingOrder = order;
		}

		/// <summary>
		/// Returns the experience shown. At the top player level it returns 0 and the bar is simply
		/// full. Otherwise the bar starts at the pre-battle fraction and animates to the forecast
		/// fraction. Example: a total of 150 between thresholds 100 and 200 starts at 0.5. Adding
		/// 80 gives 230, and if the forecast level spans 200..350 the target is 30/150 = 0.2 after
		/// one level-up.
		/// </summary>
		int SetActorInfo(BattleActorInfo actorInfo, int totalExpMajor) {
			Assets.Game.Proxy.Player.ActorInfo info = Proxy<PlayerProxy>.Instance.GetActorInfo(actorInfo.id);
			lv = info.Level;

			int addExp;
			if (Singleton<PlayerExpConfig>.instance.GetTopLevel() == lv) {
				addExp = 0;
				b_progressBar.fillAmount = 1;
			}
			else {
				addExp = totalExpMajor;

				int nextExp = Singleton<PlayerExpConfig>.instance.GetNextLevelExp(lv);
				int curExp = Singleton<PlayerExpConfig>.instance.GetNextLevelExp(lv - 1);

				// Progress inside the current level before the reward, measured from the player's
				// total experience.
				int lastTimeCurValue = Proxy<PlayerProxy>.Instance.PlayerInfo.TotalExp - curExp;
				int lastTimeMaxValue = nextExp - curExp;

				int curValue = Proxy<PlayerProxy>.Instance.PlayerInfo.TotalExp + addExp;
				// The forecast level and its in-level fraction come from the total after the
				// reward.
				int forecastLevel = Singleton<PlayerExpConfig>.instance.GetLevelByExp(curValue);

				int forecastLevelExp = Singleton<PlayerExpConfig>.instance.GetLevelExp(forecastLevel);
				int forecastCurExp = curValue - forecastLevelExp;
				int forecastMaxExp = Singleton<PlayerExpConfig>.instance.GetLevelExp(forecastLevel + 1) - forecastLevelExp;
				// When the next level's threshold equals the forecast level's, the span is
				// replaced so that the target fraction is 1 whenever forecastCurExp is nonzero.
				if (forecastMaxExp == 0) {
					forecastMaxExp = forecastCurExp;
				}

				// Reached when the reward total is zero: the bar is set at once, with no
				// animation.
				if (addExp == 0) {
					b_progressBar.fillAmount = (float)forecastCurExp / forecastMaxExp;
				}
				else {
					b_progressBar.fillAmount = (float)lastTimeCurValue / lastTimeMaxValue;
					DOProgressBarAnimation((float)forecastCurExp / forecastMaxExp, forecastLevel);
				}
			}
			return addExp;
		}

		/// <summary>
		/// Same flow as SetActorInfo but with partner tables. The cap is the star-based level limit
		/// rather than a top level, and the pre-battle total comes from the partner's own info.
		/// </summary>
		int SetPartnerInfo(BattleActorInfo actorInfo, int totalExpPartner) {
			Assets.Game.Proxy.Player.PartnerInfo info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(actorInfo.id);
			lv = info.Level;

			int addExp = 0;
			int nextExp = 0;
			int curExp = 0;
			int forecastLevel = 0;
			int forecastLevelExp = 0;
			int forecastCurExp = 0;
			int forecastMaxExp = 0;

			int limitLv = Singleton<PartnerStarLimitLvConfig>.instance.Get(info.star);
			if(lv >= limitLv) {
				addExp = 0;
				b_progressBar.fillAmount = 1;
			}
			else {
				addExp = totalExpPartner;

				nextExp = Singleton<PartnerLvConfig>.instance.GetLevelExp(lv + 1);
				curExp = Singleton<PartnerLvConfig>.instance.GetLevelExp(lv);

				int lastTimeCurValue = info.TotalExp - curExp;
				int lastTimeMaxValue = nextExp - curExp;

				int curValue = info.TotalExp + addExp;
				forecastLevel = Singleton<PartnerLvConfig>.instance.GetLevelByExp(curValue);

				forecastLevelExp = Singleton<PartnerLvConfig>.instance.GetLevelExp(forecastLevel);
				forecastCurExp = curValue - forecastLevelExp;
				forecastMaxExp = Singleton<PartnerLvConfig>.instance.GetLevelExp(forecastLevel + 1) - forecastLevelExp;
				if (forecastMaxExp == 0) {
					forecastMaxExp = forecastCurExp;
				}

				if (addExp == 0) {
					b_progressBar.fillAmount = (float)forecastCurExp / forecastMaxExp;
				}
				else {
					b_progressBar.fillAmount = (float)lastTimeCurValue / lastTimeMaxValue;
					DOProgressBarAnimation((float)forecastCurExp / forecastMaxExp, forecastLevel);
				}
			}
			return addExp;
		}

		/// <summary>
		/// Recursive. While the shown level is below the target, the bar fills to 1, resets to 0,
		/// lv goes up by one and the method calls itself again; a last 1.5 s tween then ends at
		/// floatValue. Each level step lasts 1.5/(levels left + 1) s, so going from lv 3 to 5 takes
		/// steps of 0.5 s and 0.75 s.
		/// </summary>
		void DOProgressBarAnimation(float floatValue, int cur_use_lv) {
			if (lv < cur_use_lv) {
                this.tweener = DOTween.To(() => b_progressBar.fillAmount, (value) => b_progressBar.fillAmount = value, 1f, 1.5f / (cur_use_lv - lv + 1)).OnComplete(() => {
                    b_progressBar.fillAmount = 0f;
                    lv++;
                    DOProgressBarAnimation(floatValue, cur_use_lv);
                    // Written after the recursive call, which only starts a tween, so the label
                    // shows the new level as the next fill begins.
                    b_levelTxt.text = "LV." + lv;
                });
            }
            else {
                this.tweener = DOTween.To(() => b_progressBar.fillAmount, (value) => b_progressBar.fillAmount = value, floatValue, 1.5f).OnComplete(() => {
                    AudioManager.Instance.StopAndDisposeAudio(AudioManager.AudioType.eCommon);
                });
            }
        }

        /// <summary>
        /// Kill(false) stops the tween without completing it, so its OnComplete never runs; that is
        /// why the sound is stopped here directly.
        /// </summary>
        void OnDestroy() {
            if (this.tweener != null) {
                this.tweener.Kill(false);
                this.tweener = null;
            }

            AudioManager.Instance.StopAndDisposeAudio(AudioManager.AudioType.eCommon);
        }
	}

	public class awardItem : MonoBehaviour {
		public YYRawImage b_iconImg;
		public TextMeshProUGUI b_countTxt;
		/// <summary>
		/// Sorting order for the effect prefab, stored before loading because the load finishes in
		/// a callback.
		/// </summary>
		int sortOrder;

		TDStruct.Goods cfg;
		TDStruct.Partner partner;

		/// <summary>
		/// Indexed by quality minus one, so qualities 1 to 5 map to the five effect prefabs.
		/// </summary>
		string[] qualityArr = new string[5] {"e_ui_jiangli_bai",
			"e_ui_jiangli_lv",
			"e_ui_jiangli_lan",
			"e_ui_jiangli_zi",
			"e_ui_jiangli_cheng"
		};

		/// <summary>
		/// Each Init overload sets one of cfg or partner and nulls the other, so LoadEffect reads a
		/// single quality source; the count label appears only for counts above 1.
		/// </summary>
		public void Init (TDStruct.Goods goods, int count, int order) {
			cfg = goods;
			partner = null;
			sortOrder = order;

			b_countTxt.text = count.ToString();
			b_countTxt.gameObject.SetActive(count > 1);

			GlobalFunction.ChangeRawImage(b_iconImg, string.Format("item/{0}", cfg.Icon), false, false);

			LoadEffect();
		}

		void LoadEffect() {
			int qualityLevel = 0;
			// The index stays 0 if neither source is set.
			if(cfg != null) {
				qualityLevel = cfg.Quaily - 1;
			}
			if(partner != null) {
				qualityLevel = partner.Quality - 1;
			}
			ResourceManager.Instance.LoadPrefabGO(qualityArr[qualityLevel], OnLoadCompleted);
		}

		void OnLoadCompleted(string goName, GameObject obj) {
			// The false argument keeps the effect's local transform when it is parented under the
			// item.
			obj.transform.SetParent(transform, false);
			obj.GetComponent<SortingGroup>().sortingOrder = sortOrder;
		}

		public void Init(TDStruct.Partner p_partner, int count, int order) {
			cfg = null;
			partner = p_partner;
			sortOrder = order;

			b_countTxt.text = count.ToString();
			b_countTxt.gameObject.SetActive(count > 1);

            TDStruct.PartnerSkin skin = Singleton<PartnerSkinConfig>.instance.Get(partner.Skin_id);

			GlobalFunction.ChangeRawImage(b_iconImg, string.Format("headicon/{0}.png", skin.Icon), false, false);
			// Partner rewards switch this child frame image to sliced mode and give it a
			// quality-based head background.
			Transform trans = this.transform.Find("Image (2)");
			Image image = trans.GetComponent<Image>();
			image.type = Image.Type.Sliced;
			GlobalFunction.ChangeSprite(image, GlobalFunction.GetHeadQualityBg(partner.Quality), null, false, false, null);
			LoadEffect();
		}
	}

	public override void SetPanlAttribite() {
		PanelName = this.GetType().ToString();
		IsInStackAndFullScreen = true;
		IsInStack = true;
	}

	public override void RegNotifacationAndHandler() {
		RegNotifacationAndHandler(ENotificationIDs.ui_battle_win_reward, OnReward);
		RegNotifacationAndHandler(ENotificationIDs.ui_battle_win_reward_info, OnRewardInfo);
	}

	/// <summary>
	/// Only announces that the panel has opened; items are built later, in OnReward and
	/// OnRewardInfo.
	/// </summary>
	public override void OnRefreshPanel(object obj) {
		GlobalFunction.SendNotification(ENotificationIDs.ui_battle_win_opened);
	}

	void OnReward(INotification noti) {
		ui_battlewin_AwardInfo awardInfo = (ui_battlewin_AwardInfo)noti.Body;
		Dictionary<int, int> items = ParseRewards(awardInfo.rewardTemplateIds);
		// One above the panel's canvas, so the award and bar effects draw on top of it.
		int order = base.GetComponent<Canvas>().sortingOrder + 1;
		foreach (KeyValuePair<int, int> item in items) {
			// These two ids are kept out of the item grid; their totals are read below as the
			// leader and partner experience.
			if (item.Key == 41003) continue;
			if (item.Key == 41004) continue;

			awardItem ai = UnityEngine.Object.Instantiate(b_t_awardItem);
			Goods cfg = Singleton<GoodsConfig>.instance.Get(item.Key);
            if (cfg == null) continue;
			ai.Init(cfg, item.Value, order);
			ai.transform.SetParent(b_itemGrid.transform, false);
		}

		int totalExpMajor = 0;
		int totalExpPartner = 0;
		// TryGetValue leaves 0 when an id is absent, and actors then gain nothing.
		items.TryGetValue(41003, out totalExpMajor);
		items.TryGetValue(41004, out totalExpPartner);
		List<BattleActorInfo> actorInfoList = awardInfo.actors;
		for (int i = 0; i < actorInfoList.Count; i++) {
			BattleActorInfo actorInfo = actorInfoList[i];
			if (actorInfo == null) continue;
			// NPC actors get no head item.
			if(actorInfo.is_npc) continue;
			headItem hi = UnityEngine.Object.Instantiate(b_t_headItem) as headItem;
			hi.Init(actorInfo, totalExpMajor, totalExpPartner, order);
			hi.transform.SetParent(b_headGrid.transform, false);
		}
	}

	void OnRewardInfo(INotification noti) {
		if(noti.Body == null) {
			return;
		}
		// The body is expected to be a List<p_reward_msg>.
		List<NetProtocal.p_reward_msg> list = noti.Body as List<NetProtocal.p_reward_msg>;

		int order = base.GetComponent<Canvas>().sortingOrder + 1;
		for (int i = 0; i < list.Count; i++) {
			//添加时去掉玩家经验
			if (list[i].reward_type == e_reward_type.exp1 || list[i].reward_type == e_reward_type.partner_exp1) {
				continue;
			}
			awardItem ai = UnityEngine.Object.Instantiate(b_t_awardItem);
			// Goods-like types resolve through RewardProxy to a goods id. Trump rewards take their
			// config from the bag item and the others from GoodsConfig, while partner rewards look
			// up PartnerConfig with the raw id.
			switch (list[i].reward_type) {
				case NetProtocal.e_reward_type.goods1:
				case NetProtocal.e_reward_type.gold1:
				case NetProtocal.e_reward_type.lingshi1:
				case NetProtocal.e_reward_type.exp1:
				case NetProtocal.e_reward_type.trump1:
					int goodCfgId = Convert.ToInt32(RewardProxy.GetTypeId(list[i].reward_type, list[i].id));
					TDStruct.Goods cfg;
					if(list[i].reward_type == e_reward_type.trump1) {
						Assets.Game.Proxy.Bag.ItemInfo info = Proxy<BagProxy>.Instance.GetItemInfo(goodCfgId);
						if(info == null) {
							DebugLog.Log(Singleton<CommonMsgConfig>.instance.GetString(1232));
							// A missing trump item is left out, and the rewards after it are
							// still shown.
							break;
						}
						cfg = info.cfg;
					} else {
						cfg = Singleton<GoodsConfig>.instance.Get(goodCfgId);
					}
					if (cfg == null) break;
					ai.Init(cfg, list[i].num, order);
					ai.transform.SetParent(b_itemGrid.transform, false);
					break;
				case NetProtocal.e_reward_type.partner1:
					TDStruct.Partner partner = Singleton<PartnerConfig>.instance.Get((int)list[i].id);
					if (partner == null)
						break;
					ai.Init(partner, list[i].num, order);
					ai.transform.SetParent(b_itemGrid.transform, false);
					break;
				default:
					Debug.LogError("Not Support Reward Type...");
					break;
			}
		}
	}

	/// <summary>
	/// Sums counts per reward id across all templates: if one template gives id 5 ×2 and another
	/// gives id 5 ×3, the result holds 5 → 5. A null list returns an empty dictionary.
	/// </summary>
	Dictionary<int, int> ParseRewards(List<int> rewardTemplateIds) {
		Dictionary<int, int> items = new Dictionary<int, int>();
		if(rewardTemplateIds == null) {
			return items;
		}
		for (int i = 0; i < rewardTemplateIds.Count; i++) {
			int rewardTemplateId = rewardTemplateIds[i];
			RewardTemplate rewardTemplate = Singleton<RewardConfig>.instance.Get(rewardTemplateId);
			List<RewardInfo> rewardList = rewardTemplate.GetRewardList();
			for (int j = 0; j < rewardList.Count; j++) {
				RewardInfo rewardInfo = rewardList[j];
				int rewardNum;
				items.TryGetValue(rewardInfo.id, out rewardNum);
				items[rewardInfo.id] = rewardNum + rewardInfo.num;
			}
		}
		return items;
	}

	public override void AddComponentEvents() {
		Utility.AddButtonEvent(b_hotArea, OnExitBtnClicked);
	}

	void OnExitBtnClicked() {
		// The panel closes before ui_battle_end goes out.
		GlobalFunction.ClosePanel(PanelName);
		GlobalFunction.SendNotification(ENotificationIDs.ui_battle_end);
	}

}

/// <summary>
/// Body of the ui_battle_win_reward notification, cast in OnReward.
/// </summary>
public class ui_battlewin_AwardInfo {
	public List<BattleActorInfo> actors;
	public List<int> rewardTemplateIds;
}

public class ui_battlewin_ActorInfo {
	public int actorId;
	public int awardExp;
}

public class ui_battlewin_ItemInfo {
	public int awardCfgId;
	public int num;
}
