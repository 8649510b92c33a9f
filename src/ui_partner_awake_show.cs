/*
 * Shows a partner's awakening result: name image, skill icons, star row and 3D model.
 * OnRefreshPanel takes a ui_partner_awake.CWakeShowData, then SetPanelData looks up the partner by
 * its wake_partner_id and fills the name and skill grid, and LoadModel adds the model and stars.
 * Skill items open ui_skill_info after a 0.5-second hold and close it on release. The confirm
 * button steps back through ViewControl.
 */
using Assets.Game.Proxy.Player;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal class ui_partner_awake_show : BaseUIPanel {
	private YYRawImage b_bg;
	private Button b_confirmBtn;
	private GridLayoutGroup b_star_grid;//星星 grid
	private GridLayoutGroup b_skill_grid;
	private YYRawImage b_partner_name;
	private Transform b_model;
	private Transform b_modelHotArea;

	private ui_partner_awake_show.star b_t_star;
	private ui_partner_awake_show.skill_item b_t_skill_item;

	/// <summary>
	/// 打开界面需要传递给的参数
	/// </summary>
	private ui_partner_awake.CWakeShowData m_panel_data;
	/// <summary>
	/// 当前数据的id
	/// </summary>
	private long partnerId;

	private float m_press_time;//计算按住时间
	private int m_press_timer;//计时器
	private bool m_skill_long_press;//是否长按

	public override void SetPanlAttribite() {
		PanelName = GetType().ToString();//此处要保证panel的名称和Ui界面的名称相同
		IsInStack = true;
	}

	public override void AddComponentEvents() {
		Utility.AddButtonEvent(b_confirmBtn, OnClickBack);
	}

	public override void RegNotifacationAndHandler() {
		RegNotifacationAndHandler(ENotificationIDs.ALL_INFO_UPDATE, OnRefreshPanel);
	}

	/// <summary>
	/// 刷新界面
	/// </summary>
	/// <param name="obj"></param>
	public override void OnRefreshPanel(object obj) {
		// A null or wrongly typed argument leaves m_panel_data null, and SetPanelData then fails
		// when it reads wake_partner_id.
		m_panel_data = obj as ui_partner_awake.CWakeShowData;
		gameObject.GetComponent<Canvas>().sortingOrder = 0;
		PoolLogic();
		SetPanelData();
	}

	public override void OnDestroy() {
		PoolDestoryLogic();
		base.OnDestroy();
	}

	#region 对象池

	private void PoolLogic() {

	}
	private void PoolDestoryLogic() {

	}

	#endregion 对象池

	private void SetPanelData() {
		partnerId = m_panel_data.wake_partner_id;

		PartnerInfo data = Proxy<PlayerProxy>.Instance.GetPartnerInfo(partnerId);
		GlobalFunction.ChangeRawImage(b_partner_name, string.Format("rolename/{0}.png", data.cfg.Name_icon), false, true);

		// Clears earlier skill items first, so repeated refreshes do not add duplicates to the
		// grid.
		Utility.RemoveAllChild(b_skill_grid.transform);
		PartnerInfo dataInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(partnerId);
		for (int i = 0; i < dataInfo.SkillList.Count; i++) {
			ui_partner_awake_show.skill_item item = UnityEngine.Object.Instantiate(b_t_skill_item, b_skill_grid.transform, false);
			// Setting Id fills the item's level text, energy text and icon from the battle skill
			// config.
			item.Id = dataInfo.SkillList[i];
			// The handler is attached to the item's button, so OnPressSkill receives the button
			// object, not the skill_item.
			GlobalFunction.AddLongPress(item.b_item_t.gameObject, OnPressSkill);
		}

		LoadModel();
	}

	/// <summary>
	/// Rotates the first child of b_model, which load_call_back leaves as the only model, around
	/// the vertical axis by the horizontal drag delta.
	/// </summary>
	private void OnDrag(GameObject p_go, PointerEventData p_data) {
		b_model.GetChild(0).Rotate(-Vector3.up * p_data.delta.x);
	}

	private void LoadModel() {
		PartnerInfo partner_data = Proxy<PlayerProxy>.Instance.GetPartnerInfo(partnerId);
		// Awakened partners use Wake_skin_id, all others use Skin_id.
		TDStruct.PartnerSkin skin_data = Singleton<PartnerSkinConfig>.instance.Get(partner_data.isAwake ? partner_data.cfg.Wake_skin_id : partner_data.cfg.Skin_id);
		ResourceManager.Instance.LoadPrefabGO(skin_data.Model, skin_data.Model, load_call_back);

		GlobalFunction.ChangeRawImage(b_partner_name, string.Format("rolename/{0}.png", partner_data.cfg.Name_icon), false, true);
		Utility.RemoveAllChild(b_star_grid);
		// Adds one star copy per star level, so a partner with star 5 gets five stars.
		for (int i = 0; i < partner_data.star; i++) {
			ui_partner_awake_show.star star = UnityEngine.Object.Instantiate(b_t_star);
			star.transform.SetParent(b_star_grid.transform, false);
		}
	}

	/// <summary>
	/// Removes the previous model first, so b_model holds only the newest one, and gives it the
	/// container's layer before parenting it.
	/// </summary>
	private void load_call_back(string p_name, GameObject p_obj) {
		//清理模型
		Utility.RemoveAllChild(b_model);
		ui_story.set_layer(p_obj, b_model.gameObject.layer);
		p_obj.transform.SetParent(b_model.transform, false);
	}

	/// <summary>
	/// 获取资源名字
	/// </summary>
	private string GetAttrSprite(NetProtocal.e_attr_type p_type) {
		switch (p_type) {
			case NetProtocal.e_attr_type.hp:
				return "ui_huobanjuexing_shengming";
			case NetProtocal.e_attr_type.att:
				return "ui_huobanjuexing_gongji";
			case NetProtocal.e_attr_type.speed:
				return "ui_huobanjuexing_sudu";
			case NetProtocal.e_attr_type.crit:
				return "ui_huobanjuexing_baoji";
			default:
				return string.Empty;
		}
	}

	#region ui事件相关

	private void OnClickBack() {
		Singleton<ViewControl>.instance.DoBack();
	}

	private void OnPressSkill(GameObject obj, bool isDown) {
		if (isDown) {
			// The skill_item is looked up two levels above the pressed button; without it, or when
			// Id is 0, the press is ignored.
			ui_partner_awake_show.skill_item t_item = obj.transform.parent.parent.GetComponent<ui_partner_awake_show.skill_item>();
			if (t_item == null) {
				return;
			}
			if (t_item.Id == 0) {
				return;
			}
			Singleton<ViewControl>.instance.SetClickScreenPos(obj.transform);
			// The timer callback opens the info panel only once per hold, because
			// m_skill_long_press guards it.
			m_press_time = Time.fixedTime;
			m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, (object id) => {
				if (m_skill_long_press) { return; }
				m_skill_long_press = true;
				ui_skill_info.SkillInfoData data = new ui_skill_info.SkillInfoData();
				data._skill_id = t_item.Id;
				data._z_pos = -1000f;
				GlobalFunction.OpenPanel("ui_skill_info", data);
			}, t_item.Id);
		} else {
			// A press at 10.0 released at 10.3 gives 0.3 < 0.5, so the pending timer is removed
			// and no panel opens. A release at 10.6 instead closes the panel that the timer
			// opened.
			if (Time.fixedTime - m_press_time < 0.5f) {
				if (m_press_timer > 0) {
					Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
				}
				m_press_timer = 0;
			} else {
				if (m_skill_long_press) {
					m_skill_long_press = false;
					GlobalFunction.ClosePanel("ui_skill_info");
				}
			}

		}
	}

	#endregion

	public class skill_item : MonoBehaviour {
		public TextMeshProUGUI b_skill_lv;
		public TextMeshProUGUI b_skilllv;
		public Button b_item_t;
		public Image b_empty;
		public YYRawImage b_skill_icon;
		public Image b_yi_pei_kuang;
		public Image b_skillkuang;
		public Image b_zhuangbei;
		public Image b_yi_pei;
		public Image b_red;
		public Text b_skill_name;
		public Image b_can_change;
		public TextMeshProUGUI b_fire_num;
		public Image b_skill_lock;

		/// <summary>
		/// 设置技能id的值的时候,刷新技能信息
		/// </summary>
		private int id;
		/// <summary>
		/// Only the getter is plain; every assignment also reloads the skill's texts and icon.
		/// </summary>
		public int Id {
			get {
				return id;
			}

			set {
				id = value;
				TDStruct.BattleSkill skill_data = Singleton<BattleSkillConfig>.instance.Get(id);
				b_skill_lv.text = skill_data.Skill_level_shoe.ToString();
				b_fire_num.text = skill_data.Energy.ToString();
				GlobalFunction.ChangeRawImage(b_skill_icon, string.Format("skill/{0}.png", skill_data.Icon), false, false);
			}
		}
	}

	public class star : MonoBehaviour {

	}
}
