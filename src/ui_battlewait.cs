/*
 * Drives the pre-battle waiting panel. Its buttons either raise notifications (embattle, start,
 * speed) or act on BattleManager directly (auto fight), and the speed icon changes only when a
 * speed-change notification comes back. On refresh the right-side group is shown for PVE battles
 * only, seeded from the battle info's auto flag and speed. The exit, auto and speed buttons are
 * hidden for any of their systems that is not active.
 */
using UnityEngine;
using Battle;
using UnityEngine.UI;
using UnityEngine.Events;
using TDStruct;
using TMPro;
using NetProtocal;

class ui_battlewait : BaseUIPanel
{
	Image b_right;
	Button b_autoBtn;
	Button b_speedBtn;
	Button b_exitBtn;
	Button b_embattleBtn;
	Button b_startBtn;

	public override void AddComponentEvents()
	{
		Utility.AddButtonEvent(b_embattleBtn, OnResginBtnClicked);
		Utility.AddButtonEvent(b_startBtn, OnStartBtnClicked);
		Utility.AddButtonEvent(b_autoBtn, OnAutoBtnClicked);
		Utility.AddButtonEvent(b_speedBtn, OnSpeedBtnClicked);
		Utility.AddButtonEvent(b_exitBtn, OnExitBtnClicked);
	}

	public override void RegNotifacationAndHandler()
	{
		RegNotifacationAndHandler(ENotificationIDs.ui_battlemain_change_sped, OnChangeSpeed);
	}

	public override void SetPanlAttribite()
	{
		PanelName = this.GetType().ToString();
		IsInStack = true;
	}

	public override void OnRefreshPanel(object obj)
	{
		// Hidden first so it stays hidden when no battle info exists yet.
		b_right.gameObject.SetActive(false);
		if(BattleManager.instance.BattleInfo != null)
        {
			if(BattleManager.instance.BattleInfo.battleType == BattleType.PVE_Battle)
			{
				b_right.gameObject.SetActive(true);
				SetAutoBtnState(BattleManager.instance.BattleInfo.isAutoBattle, true);
				SetBattleSpeed(BattleManager.instance.BattleInfo.battleSpeed);
			}
			else
			{
				b_right.gameObject.SetActive(false);
			}
		}

		// These checks only hide buttons; nothing here turns them back on.
		if(!Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_setting))
        {
			b_exitBtn.gameObject.SetActive(false);
        }

		if(!Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_auto_fight))
        {
			b_autoBtn.gameObject.SetActive(false);
        }

		if(!Proxy<SystemActiveProxy>.Instance.IsSystemActive(SystemType.e_battle_speed))
        {
			b_speedBtn.gameObject.SetActive(false);
        }
	}

	//---------------------------------------------------------------
	void OnResginBtnClicked()
	{
		GlobalFunction.SendNotification(ENotificationIDs.ui_battle_embattle);
		// The notification goes out before the embattle panel opens, and that panel receives the
		// current battle type as its body.
		GlobalFunction.OpenPanel(BattleConsts.UI_BATTLE_EMBATTLE, null, true, BattleManager.instance.BattleInfo.battleType);
	}

	void OnStartBtnClicked()
	{
		GlobalFunction.SendNotification(ENotificationIDs.ui_battle_start);
	}

	void OnAutoBtnClicked()
	{
		// Toggles from BattleManager's current flag rather than from the sprite, so the icon and
		// the fight mode stay in step.
		bool isAuto = BattleManager.instance.AutoBattle;
		SetAutoBtnState(!isAuto, true);
	}

	public void SetAutoBtnState(bool isAuto, bool isSend = true)
	{
		Image image = b_autoBtn.GetComponent<Image>();
		string imagePath = isAuto ? "ui_zhandou_button_zidong02" : "ui_zhandou_button_zidong01";
		GlobalFunction.ChangeSprite(image, imagePath);

		BattleManager.instance.SetAutoFight(isAuto);
	}

	void OnSpeedBtnClicked()
	{
		GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_speed);
	}

	void OnChangeSpeed(INotification noti)
    {
		// The notification body must be a boxed int; any other type throws on this cast.
		int speed = (int)noti.Body;
		SetBattleSpeed(speed);
    }

	public void SetBattleSpeed(int speed)
	{
		// Clamped to 1..3 so it can index the three-entry sprite array: a speed of 5 becomes 3 and
		// uses arr[2], and a speed of 0 becomes 1 and uses arr[0].
		if(speed > 3)
        {
			speed = 3;
        }

		if(speed < 1)
        {
			speed = 1;
        }

		string[] arr = new string[3] { "ui_zhandou_button_x1", "ui_zhandou_button_x2", "ui_zhandou_button_x3"};
		Image image = b_speedBtn.GetComponent<Image>();
		GlobalFunction.ChangeSprite(image, arr[speed - 1]);
	}

	void OnExitBtnClicked()
	{
		ui_setting.OpenPanel(null, ui_setting.UIType.eBattle);
	}
}
