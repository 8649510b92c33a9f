/*
 * Shows a tip panel for one unit's buffs and skills; it is opened with a bloodbar_info body and
 * refused while a guide is running. Each refresh blocks battle clicks and sets the name. It then
 * clears and refills a buff grid from BattleSkillBuffConfig and a skill grid from
 * BattleSkillConfig. The block is lifted in OnDestroy, and the panel closes itself on its close
 * button, on returning to the main menu and on battle end.
 */
using TDStruct;
using Battle;
using NetProtocal;
using UnityEngine;
using UnityEngine.UI;

using System;

using UnityEngine.Events;
using TMPro;

class ui_buff_tips : BaseUIPanel 
{
	Button b_close_btn;
	TextMeshProUGUI b_name_txt;

	Transform b_buff_grid;
	Transform b_skill_grid;

	skill_item b_t_skill_item;
	buff_item b_t_buff_item;

	public class skill_item : MonoBehaviour
	{
		public Text b_title_txt;
		public Text b_detail_txt;
	}

	public class buff_item : MonoBehaviour
	{
		public YYRawImage b_icon;
		public Text b_name_txt;
		public Text b_detail_txt;
	}

	public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null) {
		// While a guide is running the call returns without opening anything, so openedHandle is
		// never invoked.
		if (Proxy<GuideProxy>.Instance.Is_guiding) {
			return;
		}
		string panelName = "ui_buff_tips";
		OpenPanelMsg obj = new OpenPanelMsg {
			Depth = 0,
			IsFullScreen = false,
			ABName = panelName,
			PanelName = panelName,
			OpenedHandle = openedHandle,
			Body = body,
			IsInStack = false
		};
		GlobalFunction.OpenPanel(obj);
	}

	public override void SetPanlAttribite()
	{
		PanelName = this.GetType().ToString();
		IsHaveBg = true;
	}

	public override void RegNotifacationAndHandler()
	{
		RegNotifacationAndHandler(ENotificationIDs.GO_TO_MAIN_MENU, OnGotoMainMenu);
		RegNotifacationAndHandler(ENotificationIDs.battle_end, OnBattleEnd);
	}

	public override void AddComponentEvents()
	{
		Utility.AddButtonEvent(b_close_btn, OnCloseClicked);
	}

	public override void OnRefreshPanel(object obj)
	{
		// Paired with the false notification in OnDestroy, so clicks stay blocked for as long as
		// this panel exists.
		GlobalFunction.SendNotification (ENotificationIDs.battle_block_click, true);

		// The body must be a bloodbar_info, and its skills list is read below without a null
		// check.
		bloodbar_info cfg = obj as bloodbar_info;

		b_name_txt.text = cfg.name;

		Utility.RemoveAllChild(b_buff_grid);

		// With no buffs the buff grid stays empty; the skill grid is still cleared and refilled.
		if ( cfg.buff_infos != null )

		for ( int i = 0; i < cfg.buff_infos.Count; i++ ) 
		{
			bloodbar_buff_info info = cfg.buff_infos[i];

			BattleSkillBuff buff = Singleton<BattleSkillBuffConfig>.instance.Get(info.buffCfgId);

			buff_item t_buff = GameObject.Instantiate<buff_item>(b_t_buff_item) as buff_item;
			// Message 1188 is a format string filled with the buff name and its remaining turns.
			t_buff.b_name_txt.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1188), buff.Name, info.turns);
			t_buff.b_detail_txt.text = buff.Desc;
			GlobalFunction.ChangeRawImage( t_buff.b_icon, string.Format("buff/{0}.png",info.icon), false, true);
			t_buff.transform.SetParent (b_buff_grid, false);
		}

		Utility.RemoveAllChild(b_skill_grid);

		for ( int i = 0; i < cfg.skills.Count; i++ ) 
		{
			TDStruct.BattleSkill info = Singleton<BattleSkillConfig>.instance.Get(cfg.skills[i]);

			SkillType skilltype = (SkillType)(info.Skill_type);
			skill_item t_skill = GameObject.Instantiate<skill_item>(b_t_skill_item) as skill_item;
			// Message 1189 takes the skill name and one of two labels: 1190 for TrumpPassiv skills
			// and 1191 for every other type.
			t_skill.b_title_txt.text = string.Format(Singleton<CommonMsgConfig>.instance.GetString(1189), info.Name, skilltype == SkillType.TrumpPassiv ? Singleton<CommonMsgConfig>.instance.GetString(1190): Singleton<CommonMsgConfig>.instance.GetString(1191));
			t_skill.b_detail_txt.text = info.Desc;
			t_skill.transform.SetParent (b_skill_grid, false);
		}
	}

	public override void OnDestroy()
	{
		GlobalFunction.SendNotification (ENotificationIDs.battle_block_click, false);
		base.OnDestroy();
	}

	void OnCloseClicked()
	{
		GlobalFunction.ClosePanel(PanelName);
	}

	void OnGotoMainMenu(INotification notification)
    {
		OnCloseClicked();
    }

	void OnBattleEnd(INotification notification)
    {
		OnCloseClicked();
    }
}
