/*
 * Shows a read-only details panel for a formation or an arena robot lineup: a row of head icons,
 * and for the selected icon its computed attributes, its skills, and either a pet column or a
 * six-slot equipment column. The static openers build a PanelParam, usually around a
 * c_player_module_info filled from the player and bag proxies, and pass it as the body of
 * GlobalFunction.OpenPanel. OnRefreshPanel receives it, fills the head row and picks a start
 * index. OnShowHeadIcon is the one selection path for clicks and arrows. Each attribute builder
 * replaces the shared attribInfo, which the attribute-row methods then read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Assets.Game.Proxy.Player;
using Assets.Game.Proxy.Bag;

internal class ui_arena_partnerinformation : BaseUIPanel
{
	/// <summary>
	/// Body passed from the static openers to OnRefreshPanel. card_type picks the fill path and
	/// start index. other_partner, robot_partner_info and arena_player_info are read only for the
	/// matching card types.
	/// </summary>
	public class PanelParam
	{
		public PanelType panel_type;
		public ui_arena_main.partnerCardBtn.CardType card_type;
		public NetProtocal.p_partner other_partner;
		public NetProtocal.c_player_module_info player_module_info;
		public ActorInfo actor_info;
		public PartnerInfo partner_info;
		public NetProtocal.p_formation formation;
		public NetProtocal.p_arena_robot_partner robot_partner_info;
		public NetProtocal.p_arena_player_info arena_player_info;



	}

	/// <summary>
	/// mini hides b_left and skips the pet and equipment columns. Because fabao is the first
	/// member, a PanelParam that never sets panel_type counts as non-mini.
	/// </summary>
	public enum PanelType
	{
		fabao,
		pet,
		mini
	}

	/// <summary>
	/// Assigned in OnRefreshPanel and read by every Set method, so none of them may run before the
	/// first refresh.
	/// </summary>
	ui_arena_partnerinformation.PanelParam param;

	/// <summary>
	/// Replaced by each attribute builder and then read by SetOtherAttrib or SetRobotAttrib, so it
	/// must be rebuilt before those run.
	/// </summary>
	private BaseAttribInfo attribInfo;

	private Transform b_left;
	private Transform b_left_fabao;
	/// <summary>
	/// SetEquipInfo uses the first six children as slots, indexed by equipment Part minus one.
	/// </summary>
	private Transform b_fabaoList;  //6 equipInfo item
	private Transform b_fabao1;
	private Transform b_fabao2;
	private Transform b_fabao3;
	private Transform b_fabao4;
	private Transform b_fabao5;
	private Transform b_fabao6;
	/// <summary>
	/// Filled by SetEquipInfo from the partner skin icon.
	/// </summary>
	private YYRawImage b_headicon;

	//left pet
	private Transform b_left_pet;
	private YYRawImage b_pet_lihui;
	private YYRawImage b_pet_name;
	private YYRawImage b_pet_none;
	private GridLayoutGroup b_petskill_Grid;
	private GridLayoutGroup b_skill_Grid;

	/// <summary>
	/// Receives rows for hp, att, def and speed, the types GetBaseType accepts.
	/// </summary>
	private GridLayoutGroup b_info_Grid1;

	/// <summary>
	/// Receives rows for every other attribute type, shown as percentages.
	/// </summary>
	private GridLayoutGroup b_info_Grid2;

	private Button b_close_btn;

	private Button b_leftArrow;

	private Button b_rightArrow;

	/// <summary>
	/// Child order is the selection index used by OnShowHeadIcon and the arrow handlers. Entries
	/// are added in the order SetOtherFormation or SetRobotFormation creates them.
	/// </summary>
	private GridLayoutGroup b_headchoose_Grid;

	/// <summary>
	/// Template cloned with GameObject.Instantiate for each skill shown.
	/// </summary>
	private skill_item b_t_skill_item;

	private petskill_item b_t_petskill_item;

	private detail_item b_t_detail_item;

	private role_item b_t_role_item;

	private equipItem b_t_equipItem;

	private qh_item b_t_qh_item;

	/// <summary>
	/// Template cloned once per head icon.
	/// </summary>
	private partner_item b_t_partner_item;

	/// <summary>
	/// One skill cell in b_skill_Grid. Setting Id fills the cell from BattleSkillConfig and turns
	/// on long-press detail.
	/// </summary>
	public class skill_item : MonoBehaviour
	{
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

		private int id;

		/// <summary>
		/// Setting the id reads the skill config and writes the level, energy and icon path, then
		/// registers OnPressSkill as the long-press callback.
		/// </summary>
		public int Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
				TDStruct.BattleSkill battleSkill = Singleton<BattleSkillConfig>.instance.Get(this.id);
				this.b_skill_lv.text = battleSkill.Skill_level_shoe.ToString();
				this.b_fire_num.text = battleSkill.Energy.ToString();
				GlobalFunction.ChangeRawImage(this.b_skill_icon, string.Format("skill/{0}.png", battleSkill.Icon), false, false);
				GlobalFunction.AddLongPress(this.b_item_t.gameObject, new UnityEngine.Events.UnityAction<GameObject, bool>(this.OnPressSkill));
			}
		}

		private float m_press_time;

		private int m_press_timer;

		private bool m_skill_long_press;

		/// <summary>
		/// Hold to peek. Press down schedules a 0.5 s timer that opens ui_skill_info. Releasing
		/// sooner cancels the timer, and releasing later closes the panel the timer opened. For
		/// example, down at fixedTime 10.0 and up at 10.3 gives 0.3 &lt; 0.5, so the timer is
		/// removed and nothing opens. Up at 10.8 finds m_skill_long_press set and closes the panel.
		/// </summary>
		private void OnPressSkill(GameObject obj, bool isDown)
		{
			if (isDown)
			{
				// An id of 0 means no skill is bound, so a press does nothing.
				if (this.id == 0)
				{
					return;
				}
				Singleton<ViewControl>.instance.SetClickScreenPos(obj.transform);
				this.m_press_time = Time.fixedTime;
				this.m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, delegate(object id)
				{
					// Stops a second open if the timer fires again before the release resets the
					// flag.
					if (this.m_skill_long_press)
					{
						return;
					}
					this.m_skill_long_press = true;
					GlobalFunction.OpenPanel(ui_skill_info.UIName, new ui_skill_info.SkillInfoData
					{
						_skill_id = this.id
					});
				}, this.id, false);
			}
			else if (Time.fixedTime - this.m_press_time < 0.5f)
			{
				// A timer handle of 0 means none is pending.
				if (this.m_press_timer > 0)
				{
					Singleton<TimerManager>.instance.RemoveTimer(this.m_press_timer);
				}
				this.m_press_timer = 0;
			}
			else if (this.m_skill_long_press)
			{
				this.m_skill_long_press = false;
				GlobalFunction.ClosePanel(ui_skill_info.UIName);
			}
		}
	}

	/// <summary>
	/// Variant of the skill cell used in the pet skill grid. It also hides the empty, equipped,
	/// red-dot, name and can-change markers.
	/// </summary>
	public class petskill_item : MonoBehaviour
	{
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

		private int id;
		private float m_press_time;
		private int m_press_timer;
		private bool m_skill_long_press;
		public int Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
				TDStruct.BattleSkill battleSkill = Singleton<BattleSkillConfig>.instance.Get(this.id);
				b_empty.gameObject.SetActive(false);
				b_yi_pei_kuang.gameObject.SetActive(false);
				b_yi_pei.gameObject.SetActive(false);
				// The icon object is shown only in the load callback, so it stays hidden until the
				// image arrives.
				GlobalFunction.ChangeRawImage(this.b_skill_icon, string.Format("skill/{0}.png", battleSkill.Icon), delegate(RawImage a)
				{
					a.gameObject.SetActive(true);
				}, false, false);
				int skill_level_shoe = battleSkill.Skill_level_shoe;
				this.b_fire_num.text = battleSkill.Energy.ToString();
				// The whole energy badge, the parent of b_fire_num, is hidden when the skill costs
				// 0 energy.
				b_fire_num.transform.parent.gameObject.SetActive(battleSkill.Energy != 0);
				this.b_red.gameObject.SetActive(false);
				this.b_skill_name.gameObject.SetActive(false);
				this.b_can_change.gameObject.SetActive(false);
				GlobalFunction.AddLongPress(this.b_item_t.gameObject, new UnityEngine.Events.UnityAction<GameObject, bool>(this.OnPressSkill));

			}
		}

		/// <summary>
		/// Same 0.5 s hold logic as skill_item.OnPressSkill: a short tap cancels the timer, and
		/// releasing after the timer fired closes ui_skill_info.
		/// </summary>
		private void OnPressSkill(GameObject obj, bool isDown)
		{
			if (isDown)
			{
				if (this.id == 0)
				{
					return;
				}
				Singleton<ViewControl>.instance.SetClickScreenPos(obj.transform);
				this.m_press_time = Time.fixedTime;
				m_press_timer = Singleton<TimerManager>.instance.AddTimerAction(0.5f, delegate (object id)
				{
					if (this.m_skill_long_press)
					{
						return;
					}
					m_skill_long_press = true;
					GlobalFunction.OpenPanel(ui_skill_info.UIName, new ui_skill_info.SkillInfoData
					{
						_skill_id = this.id
					});
				}, this.id, false);
			}
			else if (Time.fixedTime - this.m_press_time < 0.5f)
			{
				if (m_press_timer > 0)
					Singleton<TimerManager>.instance.RemoveTimer(m_press_timer);
				this.m_press_timer = 0;
			}
			else if (this.m_skill_long_press)
			{
				this.m_skill_long_press = false;
				GlobalFunction.ClosePanel(ui_skill_info.UIName);
			}
		}

	}

	/// <summary>
	/// Row holder for a non-base attribute in b_info_Grid2.
	/// </summary>
	public class detail_item : MonoBehaviour
	{
		public TextMeshProUGUI b_detail_desc;

		public TextMeshProUGUI b_num;

		public TextMeshProUGUI b_addnum;
	}

	/// <summary>
	/// Row holder for a base attribute in b_info_Grid1. The three texts take the name, the value
	/// and the bonus.
	/// </summary>
	public class role_item : MonoBehaviour
	{
		public TextMeshProUGUI b_desc;
		public TextMeshProUGUI b_num;
		public TextMeshProUGUI b_addnum;
	}

	public class equipItem : MonoBehaviour
	{
		public Image b_selectImg;

		public TextMeshProUGUI b_levelTxt;

		public YYRawImage b_icon;

		public Transform b_iconContainer;

		public Image b_iconBg;

		public Image b_star1;

		public Image b_star2;

		public Image b_star3;

		public Image b_star4;

		public Image b_star5;

		public Image b_star6;
	}

	public class qh_item : MonoBehaviour
	{
		public TextMeshProUGUI b_attr;

		public TextMeshProUGUI b_value1;

		public TextMeshProUGUI b_value2;
	}

	/// <summary>
	/// One head icon in b_headchoose_Grid. Each Init overload sets cardType and info to the data
	/// ShowInfo needs later. info holds a c_player_module_info, a p_partner, a boxed robot actor id
	/// or a p_arena_robot_partner, depending on the overload.
	/// </summary>
	public class partner_item : MonoBehaviour
	{
		public YYRawImage b_icon;
		public Image b_quality;
		public Button b_item;
		public Image b_choose;
		public ui_arena_main.partnerCardBtn.CardType cardType;
		public object info;

		/// <summary>
		/// Actor head: portrait from the actor skin and frame from the quality sent by the server.
		/// </summary>
		public void Init(NetProtocal.c_player_module_info actorInfo, ui_arena_partnerinformation.PanelParam param)
		{
			this.cardType = ui_arena_main.partnerCardBtn.CardType.otherActor;
			info = actorInfo;
			TDStruct.Major major = Singleton<ActorConfig>.instance.Get(actorInfo.major_info.major_id);
			TDStruct.MajorSkin skinInfo = Singleton<ActorSkinConfig>.instance.Get(major.Skin_id);
			GlobalFunction.ChangeSprite(this.b_quality, GlobalFunction.GetHeadQualityBg(actorInfo.major_info.quality), null, false, false, null);
			GlobalFunction.ChangeRawImage(this.b_icon, string.Format("lihui/{0}.png", skinInfo.Imagehalf), false, false);
			// Initial marker only. OnShowHeadIcon resets every marker when a selection is made.
			this.b_choose.gameObject.SetActive(param.card_type == ui_arena_main.partnerCardBtn.CardType.otherActor);
		}

		/// <summary>
		/// Partner head: portrait from the partner's current skin and frame from the configured
		/// partner quality.
		/// </summary>
		public void Init(NetProtocal.p_partner partnerInfo, ui_arena_partnerinformation.PanelParam param)
		{
			this.cardType = ui_arena_main.partnerCardBtn.CardType.otherPartner;
			info = partnerInfo;
			TDStruct.Partner partnerCfg = Singleton<PartnerConfig>.instance.Get(partnerInfo.partner_id);
			TDStruct.PartnerSkin skinInfo = Singleton<PartnerSkinConfig>.instance.Get(partnerInfo.skin);
			GlobalFunction.ChangeSprite(this.b_quality, GlobalFunction.GetHeadQualityBg(partnerCfg.Quality), null, false, false, null);
			GlobalFunction.ChangeRawImage(this.b_icon, string.Format("lihui/{0}.png", skinInfo.Imagehalf), false, false);
			// Marked only when the panel opened on this exact partner, matched by id.
			this.b_choose.gameObject.SetActive(param.card_type == ui_arena_main.partnerCardBtn.CardType.otherPartner && param.other_partner.id == partnerInfo.id);
		}

		/// <summary>
		/// Robot actor head: the arena robot config points to an actor config, whose skin and
		/// initial quality give the portrait and frame.
		/// </summary>
		public void Init(int robotActorId, ui_arena_partnerinformation.PanelParam param)
		{
			this.cardType = ui_arena_main.partnerCardBtn.CardType.robotActor;
			this.info = robotActorId;
			TDStruct.ArenaMajorRobot major = Singleton<ArenaConfig>.instance.GetActorCfg(robotActorId);
			TDStruct.Major robotActor = Singleton<ActorConfig>.instance.Get(major.Major_id);
			TDStruct.MajorSkin skinInfo = Singleton<ActorSkinConfig>.instance.Get(robotActor.Skin_id);
			GlobalFunction.ChangeSprite(this.b_quality, GlobalFunction.GetHeadQualityBg(robotActor.Init_quality), null, false, false, null);
			GlobalFunction.ChangeRawImage(this.b_icon, string.Format("lihui/{0}.png", skinInfo.Imagehalf), false, false);
			this.b_choose.gameObject.SetActive(param.card_type == ui_arena_main.partnerCardBtn.CardType.robotActor);
		}

		/// <summary>
		/// Robot partner head: resolved through the arena partner config, then the partner config's
		/// default skin.
		/// </summary>
		public void Init(NetProtocal.p_arena_robot_partner partnerInfo, ui_arena_partnerinformation.PanelParam param)
		{
			this.cardType = ui_arena_main.partnerCardBtn.CardType.robotPartner;
			this.info = partnerInfo;
			TDStruct.ArenaPartnerRobot partner = Singleton<ArenaConfig>.instance.GetPartnerCfg(partnerInfo.robot_id);
			TDStruct.Partner robotPartner = Singleton<PartnerConfig>.instance.Get(partner.Partner_id);
			TDStruct.PartnerSkin skinInfo = Singleton<PartnerSkinConfig>.instance.Get(robotPartner.Skin_id);
			GlobalFunction.ChangeSprite(this.b_quality, GlobalFunction.GetHeadQualityBg(robotPartner.Quality), null, false, false, null);
			GlobalFunction.ChangeRawImage(this.b_icon, string.Format("lihui/{0}.png", skinInfo.Imagehalf), false, false);
			// Matched by robot_id against the robot partner the panel opened on.
			this.b_choose.gameObject.SetActive(param.card_type == ui_arena_main.partnerCardBtn.CardType.robotPartner && param.robot_partner_info.robot_id == partnerInfo.robot_id);
		}
	}

	/// <summary>
	/// Opens the panel by name. The same string serves as asset bundle and panel name, with a
	/// raycast-blocking background that does not close on click. body reaches OnRefreshPanel as its
	/// argument.
	/// </summary>
	public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null)
	{
		string text = "ui_arena_partnerinformation";
		GlobalFunction.OpenPanel(text, new OpenPanelMsg
		{
			Depth = 0,
			IsFullScreen = false,
			ABName = text,
			PanelName = text,
			OpenedHandle = openedHandle,
			Body = body,
			BgType = 0,
			IsHaveRayCastBg = true,
			IsBgClickClose = false
		});
	}

	/// <summary>
	/// Builds an actor-first view. The major info comes from the given actor and the pet from the
	/// player's current soul pet. With a formation, each occupied slot adds its partner and appends
	/// all of that partner's equipment to one shared trump_list. SetOtherPartner later splits that
	/// list by partner_unique_id.
	/// </summary>
	public static void OpenPanel(ActorInfo actorInfo, NetProtocal.p_formation formation = null)
	{
		NetProtocal.c_player_module_info player_module_info = new NetProtocal.c_player_module_info();
		if (actorInfo != null)
		{
			player_module_info.major_info = actorInfo.Major;
		}
		if (Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo != null)
		{
			player_module_info.pet_info = Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo.pet;
		}
		if (formation != null)
		{
			player_module_info.trump_list = new List<NetProtocal.p_goods_info>();
			player_module_info.partner_list = new List<NetProtocal.p_partner>();
			for (int i = 0; i < formation.partner_pos.Count; i++)
			{
				// A unique id of 0 marks an empty formation slot.
				if (formation.partner_pos[i].partner_unique_id > 0L)
				{
					PartnerInfo partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(formation.partner_pos[i].partner_unique_id);
					player_module_info.partner_list.Add(partnerInfo.Partner);
					List<EquipmentInfo> partnerEquipList = Proxy<BagProxy>.Instance.GetPartnerEquipList(partnerInfo.Partner.id);
					if (partnerEquipList != null)
					{
						for (int j = 0; j < partnerEquipList.Count; j++)
						{
							player_module_info.trump_list.Add(partnerEquipList[j].GoodsInfo);
						}
					}
				}
			}
		}
		ui_arena_partnerinformation.PanelParam message = new ui_arena_partnerinformation.PanelParam
		{
			card_type = ui_arena_main.partnerCardBtn.CardType.otherActor,
			player_module_info = player_module_info
		};
		ui_arena_partnerinformation.OpenPanel(null, message);
	}

	/// <summary>
	/// Same assembly as the actor overload, but the major comes from the player's own current
	/// actor. The panel opens on the formation entry whose id equals showPartnerInfo.id. If no
	/// entry matches, List.Find returns null for other_partner.
	/// </summary>
	public static void OpenPanel(PartnerInfo showPartnerInfo, NetProtocal.p_formation formation = null)
	{
		NetProtocal.c_player_module_info player_module_info = new NetProtocal.c_player_module_info();
		ActorInfo curActorInfo = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo;
		if (curActorInfo != null)
		{
			player_module_info.major_info = curActorInfo.Major;
		}
		if (Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo != null)
		{
			player_module_info.pet_info = Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo.pet;
		}
		if (formation != null)
		{
			player_module_info.trump_list = new List<NetProtocal.p_goods_info>();
			player_module_info.partner_list = new List<NetProtocal.p_partner>();
			for (int i = 0; i < formation.partner_pos.Count; i++)
			{
				if (formation.partner_pos[i].partner_unique_id > 0L)
				{
					PartnerInfo partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(formation.partner_pos[i].partner_unique_id);
					player_module_info.partner_list.Add(partnerInfo.Partner);
					List<EquipmentInfo> partnerEquipList = Proxy<BagProxy>.Instance.GetPartnerEquipList(partnerInfo.Partner.id);
					if (partnerEquipList != null)
					{
						for (int j = 0; j < partnerEquipList.Count; j++)
						{
							player_module_info.trump_list.Add(partnerEquipList[j].GoodsInfo);
						}
					}
				}
			}
		}
		ui_arena_partnerinformation.PanelParam message = new ui_arena_partnerinformation.PanelParam
		{
			card_type = ui_arena_main.partnerCardBtn.CardType.otherPartner,
			player_module_info = player_module_info,
			other_partner = player_module_info.partner_list.Find((NetProtocal.p_partner info) => {
				return info.id == showPartnerInfo.id;
			})
		};
		ui_arena_partnerinformation.OpenPanel(null, message);
	}

	/// <summary>
	/// Builds the same actor-first message as OpenPanel(ActorInfo, formation).
	/// </summary>
	public static void OpenActorPanel(ActorInfo actorInfo, NetProtocal.p_formation formation = null)
	{
		NetProtocal.c_player_module_info player_module_info = new NetProtocal.c_player_module_info();
		if (actorInfo != null)
		{
			player_module_info.major_info = actorInfo.Major;
		}
		if (Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo != null)
		{
			player_module_info.pet_info = Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetInfo.pet;
		}
		if (formation != null)
		{
			player_module_info.trump_list = new List<NetProtocal.p_goods_info>();
			player_module_info.partner_list = new List<NetProtocal.p_partner>();
			for (int i = 0; i < formation.partner_pos.Count; i++)
			{
				if (formation.partner_pos[i].partner_unique_id > 0L)
				{
					PartnerInfo partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(formation.partner_pos[i].partner_unique_id);
					player_module_info.partner_list.Add(partnerInfo.Partner);
					List<EquipmentInfo> partnerEquipList = Proxy<BagProxy>.Instance.GetPartnerEquipList(partnerInfo.Partner.id);
					if (partnerEquipList != null)
					{
						for (int j = 0; j < partnerEquipList.Count; j++)
						{
							player_module_info.trump_list.Add(partnerEquipList[j].GoodsInfo);
						}
					}
				}
			}
		}
		ui_arena_partnerinformation.PanelParam message = new ui_arena_partnerinformation.PanelParam
		{
			card_type = ui_arena_main.partnerCardBtn.CardType.otherActor,
			player_module_info = player_module_info
		};
		ui_arena_partnerinformation.OpenPanel(null, message);
	}


	/// <summary>
	/// Opens on a single partner with panel type fabao. With no major_info, the head row holds only
	/// this partner at index 0.
	/// </summary>
	public static void OpenPartnerPanel(NetProtocal.p_partner partner, Action<GameObject, object> openedHandle = null)
	{
		if (partner == null)
		{
			return;
		}
		NetProtocal.c_player_module_info player_module_info = new NetProtocal.c_player_module_info();
		player_module_info.partner_list = new List<NetProtocal.p_partner>();
		player_module_info.partner_list.Add(partner);
		List<EquipmentInfo> equipList = Proxy<BagProxy>.Instance.GetPartnerEquipList(partner.id);
		// trump_list is assigned only when the bag returns a list. SetOtherPartner draws
		// attributes, skills and equipment only when trump_list is set.
		if (equipList != null)
		{
			player_module_info.trump_list = new List<NetProtocal.p_goods_info>();
			for (int j = 0; j < equipList.Count; j++)
			{
				player_module_info.trump_list.Add(equipList[j].GoodsInfo);
			}
		}
		ui_arena_partnerinformation.OpenPanel(openedHandle, new ui_arena_partnerinformation.PanelParam()
		{
			panel_type = ui_arena_partnerinformation.PanelType.fabao,
			card_type = ui_arena_main.partnerCardBtn.CardType.otherPartner,
			player_module_info = player_module_info,
			other_partner = partner,
		});
	}

	/// <summary>
	/// Kept in the view stack as a non-fullscreen panel, so the close button's DoBack returns to
	/// the previous view.
	/// </summary>
	public override void SetPanlAttribite()
	{
		IsInStackAndFullScreen = false;
		IsInStack = true;
	}

	public override void AddComponentEvents()
	{
		Utility.SetButtonEvent(b_close_btn, OnClickCloseBtn);
		Utility.SetButtonEvent(b_leftArrow, OnClickLeftBtn);
		Utility.SetButtonEvent(b_rightArrow, OnClickRightBtn);
	}

	public override void RegNotifacationAndHandler()
	{
	}

	/// <summary>
	/// Picks the start index from the head-row order. In the otherPartner case the actor, when
	/// present, sits at 0 and partners follow. For example, a partner at list index 2 becomes head
	/// index 3. Without major_info the index stays 0. For robot partners the robot actor is always
	/// at 0, so FindIndex + 1 is used. A missing match gives -1 + 1 = 0, which selects the actor.
	/// </summary>
	public override void OnRefreshPanel(object obj)
	{
		param = obj as PanelParam;
		b_left.gameObject.SetActive(param.panel_type != PanelType.mini);
		int index = 0;
		switch (param.card_type)
		{
			case ui_arena_main.partnerCardBtn.CardType.otherPartner:
				if (param.player_module_info.major_info != null)
				{
					index = param.player_module_info.partner_list.FindIndex((NetProtocal.p_partner info) =>
					{
						return info.id == param.other_partner.id;
					});
					index++;
				}
				SetOtherFormation();
				break;
			case ui_arena_main.partnerCardBtn.CardType.robotActor:
				SetRobotFormation();
				break;
			case ui_arena_main.partnerCardBtn.CardType.robotPartner:
				index = param.arena_player_info.arena_partner_robot_list.FindIndex((NetProtocal.p_arena_robot_partner info) =>
				{
					return info.robot_id == param.robot_partner_info.robot_id;
				}) + 1;
				SetRobotFormation();
				break;
			case ui_arena_main.partnerCardBtn.CardType.otherActor:
				SetOtherFormation();
				break;
		}
		OnShowHeadIcon(index);
	}
	
	/// <summary>
	/// Routes a head selection to its builder. The actor cases ignore info and read param directly.
	/// </summary>
	private void ShowInfo(ui_arena_main.partnerCardBtn.CardType type, object info)
	{
		switch (type)
		{
			case ui_arena_main.partnerCardBtn.CardType.otherPartner:
				SetOtherPartner(info as NetProtocal.p_partner);
				break;
			case ui_arena_main.partnerCardBtn.CardType.otherActor:
				SetOtherActor();
				break;
			case ui_arena_main.partnerCardBtn.CardType.robotPartner:
				SetRobotPartner(info as NetProtocal.p_arena_robot_partner);
				break;
			case ui_arena_main.partnerCardBtn.CardType.robotActor:
				SetRobotActor();
				break;
		}
	}

	/// <summary>
	/// Builds actor attributes. Base, growth and skin templates are added, plus the pet when
	/// present, and MultiplyRate is applied. The pet is also passed to SetOtherInfo as the bonus
	/// source, so its share appears in each row's extra column. Skill ids come from
	/// major_info.skills.
	/// </summary>
	private void SetOtherActor()
	{
		attribInfo = new BaseAttribInfo();
		attribInfo.Level = param.player_module_info.lv;
		TDStruct.Major majorCfg = Singleton<ActorConfig>.instance.Get(param.player_module_info.major_info.major_id);
		TDStruct.BaseAttrTemplate baseAttrib = Singleton<BaseAttrTemplateConfig>.instance.Get(majorCfg.Base_attr_template_id);
		TDStruct.GrowAttrTemplate growAttr = Singleton<GrowAttrTemplateConfig>.instance.Get(majorCfg.Grow_attr_template_id);
		TDStruct.MajorSkin skinInfo = Singleton<ActorSkinConfig>.instance.Get(majorCfg.Skin_id);
		TDStruct.BaseAttrTemplate skinAttrib = Singleton<BaseAttrTemplateConfig>.instance.Get(skinInfo.Skin_attr_template_id);
		attribInfo.AddBaseAttribTemplate(baseAttrib);
		attribInfo.AddGrowAttribTemplate(growAttr);
		attribInfo.AddBaseAttribTemplate(skinAttrib);
		SoulPetInfo petAttrib = null;
		NetProtocal.p_pet petInfo = param.player_module_info.pet_info;
		if (petInfo != null)
		{
			petAttrib = new SoulPetInfo(petInfo);
			attribInfo.Add(petAttrib);
		}
		attribInfo.MultiplyRate();
		List<NetProtocal.p_major_equip_skill> pSkills = param.player_module_info.major_info.skills;
		List<int> skills = new List<int>();
		for (int i = 0; i < pSkills.Count; i++)
			skills.Add(pSkills[i].skill_id);
		SetOtherInfo(skills, petAttrib);
		if (this.param.panel_type != PanelType.mini)
		{
			SetPetInfo(petAttrib);
		}
	}
	/// <summary>
	/// Switches the left column to the pet view and clears old pet skills. With no pet, the name
	/// and portrait are hidden and a shadow portrait is loaded.
	/// </summary>
	void SetPetInfo(SoulPetInfo petAttrib)
	{
		b_left_pet.gameObject.SetActive(true);
		b_left_fabao.gameObject.SetActive(false);
		Utility.RemoveAllChild(b_petskill_Grid);
		if (petAttrib == null)
		{
			b_pet_name.gameObject.SetActive(false);
			b_pet_lihui.gameObject.SetActive(false);
			GlobalFunction.ChangeRawImage(b_pet_lihui, "lihui/pet_yinying.png", false, false);
			
		}
		else
		{
			GlobalFunction.ChangeRawImage(b_pet_name, string.Format("rolename/{0}.png", petAttrib.cfg.Name_icon), false, false);
			GlobalFunction.ChangeRawImage(b_pet_lihui, string.Format("lihui/{0}.png", petAttrib.cfg.Image_2D), false, false);
			List<int> skill = petAttrib.SkillIds;
			for (int i = 0; i < skill.Count; i++)
			{
				TDStruct.BattleSkill battleSkill = Singleton<BattleSkillConfig>.instance.Get(skill[i]);
				// Each pet skill is cloned from the template, and setting Id fills it before it is
				// parented to the grid.
				petskill_item ui_petItem = (petskill_item)GameObject.Instantiate(b_t_petskill_item);
				ui_petItem.Id = battleSkill.Id;
				ui_petItem.transform.SetParent(b_petskill_Grid.transform, false);
			}
		}
	}
	/// <summary>
	/// Builds partner attributes from the partner's level, base template, star-growth template
	/// (looked up by partner id and star), skin template, and the wake template when wake is 1.
	/// Equipment whose partner_unique_id equals this partner's id is summed into addAttrib, which
	/// becomes the bonus column.
	/// </summary>
	private void SetOtherPartner(NetProtocal.p_partner info)
	{
		attribInfo = new BaseAttribInfo();
		attribInfo.Level = (int)info.lv;
		TDStruct.Partner partner = Singleton<PartnerConfig>.instance.Get((int)info.partner_id);
		TDStruct.BaseAttrTemplate baseAttrib = Singleton<BaseAttrTemplateConfig>.instance.Get(partner.Base_attr_template_id);
		TDStruct.PartnerStarGrow starGrow = Singleton<PartnerStarGrowConfig>.instance.Get((int)partner.Partner_id, info.star);
		TDStruct.GrowAttrTemplate growAttr = Singleton<GrowAttrTemplateConfig>.instance.Get(starGrow.Grow_attr_template_id);
		TDStruct.PartnerSkin skinInfo = Singleton<PartnerSkinConfig>.instance.Get(info.skin);
		TDStruct.BaseAttrTemplate skinAttrib = Singleton<BaseAttrTemplateConfig>.instance.Get(skinInfo.Skin_attr_template_id);
		attribInfo.AddBaseAttribTemplate(baseAttrib);
		attribInfo.AddGrowAttribTemplate(growAttr);
		attribInfo.AddBaseAttribTemplate(skinAttrib);
		if (info.wake == 1)
		{
			TDStruct.BaseAttrTemplate wakeAttrib = Singleton<BaseAttrTemplateConfig>.instance.Get(partner.Wake_attr_template_id);
			attribInfo.AddBaseAttribTemplate(wakeAttrib);
		}
		attribInfo.MultiplyRate();
		if (param.player_module_info.trump_list != null)
		{
			// trump_list may hold several partners' equipment when built from a formation, so it
			// is filtered to this partner.
			List<NetProtocal.p_goods_info> equips = param.player_module_info.trump_list.FindAll((NetProtocal.p_goods_info equip) =>
			{
				return equip.partner_unique_id == info.id;
			});
			BaseAttribInfo addAttrib = new BaseAttribInfo();
			EquipmentInfo equipInfo;
			List<EquipmentInfo> equipList = new List<EquipmentInfo>();
			for (int i = 0; i < equips.Count; i++)
			{
				equipInfo = new EquipmentInfo(equips[i]);
				addAttrib.Add(equipInfo);
				equipList.Add(equipInfo);
			}
			SetOtherInfo(info.skills, addAttrib);
			if (this.param.panel_type != PanelType.mini)
			{
				SetEquipInfo(equipList, skinInfo.Icon);
			}
		}
	}

	/// <summary>
	/// Shows the equipment column. The six slots are cleared first: a slot without ui_equipItem
	/// gets one and calls Init(null) to find its children, and a slot that has one just gets Info
	/// set to null. Each equipment then fills the slot at Part - 1, so Part 3 lands in child 2.
	/// Part must map to an existing child.
	/// </summary>
	void SetEquipInfo(List<EquipmentInfo> equipList, string img)
	{
		b_left_pet.gameObject.SetActive(false);
		b_left_fabao.gameObject.SetActive(true);
		ui_equipItem equipItem;
		Transform child;
		for (int i = 0; i < 6; i++)
		{
			child = b_fabaoList.GetChild(i);
			equipItem = child.GetComponent<ui_equipItem>();
			if (equipItem == null)
			{
				equipItem = child.gameObject.AddComponent<ui_equipItem>();
				equipItem.Init(null);
			}
			else
			{
				equipItem.Info = null;
			}
		}
		for (int i = 0; i < equipList.Count; i++)
		{
			b_fabaoList.GetChild(equipList[i].cfg.Part - 1).GetComponent<ui_equipItem>().Info = equipList[i];
		}
		GlobalFunction.ChangeRawImage(this.b_headicon, string.Format("headicon/{0}.png", img), false, false);
	}

	/// <summary>
	/// SetOtherAttrib also clears b_skill_Grid, so it has to run before the skill items are added
	/// here.
	/// </summary>
	void SetOtherInfo(List<int> skills, BaseAttribInfo addAttrib)
	{ 
		SetOtherAttrib(addAttrib);
		skill_item skillItem;
		for (int i = 0; i < skills.Count; i++)
		{
			//skill show
			skillItem = (skill_item)GameObject.Instantiate(b_t_skill_item);
			skillItem.Id = skills[i];
			skillItem.transform.SetParent(b_skill_Grid.transform, false);
		}
	}

	/// <summary>
	/// Flattens each attribute into a triple of name, value and bonus text, then builds one row per
	/// triple. Rows where both the value and the bonus are 0 are skipped. Base types show raw
	/// numbers. Others are divided by 100 as percentages, so a value of 1550 shows "15.5%" and a
	/// bonus of 250 is formatted from "+2.5%". The bonus text uses message 213 from CommonMsgConfig
	/// and is empty when the bonus is 0.
	/// </summary>
	private	void SetOtherAttrib(BaseAttribInfo addAttrib)
	{
		Utility.RemoveAllChild(this.b_info_Grid1);
		Utility.RemoveAllChild(this.b_info_Grid2);
		Utility.RemoveAllChild(this.b_skill_Grid);
		List<string> base_types = new List<string>();
		List<string> detail_types = new List<string>();
		List<NetProtocal.c_attr> attribList = attribInfo.GetAttribList(true);
		string m_bonusFormat = Singleton<CommonMsgConfig>.instance.GetString(213);
		for (int i = 0; i < attribList.Count; i++)
		{
			int m_bonus_num = addAttrib != null ? GetAttr(addAttrib, attribList[i].attr_type) : 0;
			if (attribList[i].attr_value == 0 && m_bonus_num == 0) continue;
			if (GetBaseType(attribList[i].attr_type))
			{
				base_types.Add(BaseAttribInfo.typeNameDic[attribList[i].attr_type]);
				base_types.Add(attribList[i].attr_value.ToString());
				base_types.Add((m_bonus_num == 0 ? string.Empty : string.Format(m_bonusFormat, "+" + m_bonus_num)));
			}
			else
			{
				detail_types.Add(BaseAttribInfo.typeNameDic[attribList[i].attr_type]);
				detail_types.Add((attribList[i].attr_value / 100f).ToString() + "%");
				detail_types.Add((m_bonus_num == 0 ? string.Empty : string.Format(m_bonusFormat, "+" + (m_bonus_num / 100f).ToString() + "%")));
			}
		}
		// The two i++ inside the body, plus the loop's own, advance one whole triple per row.
		for (int i = 0; i < base_types.Count; i++)
		{
			role_item roleItem = (role_item)GameObject.Instantiate(this.b_t_role_item);
			roleItem.transform.SetParent(this.b_info_Grid1.transform, false);
			roleItem.transform.SetAsLastSibling();
			roleItem.b_desc.text = base_types[i]; i++;
			roleItem.b_num.text = base_types[i]; i++;
			roleItem.b_addnum.text = base_types[i];
		}
		for (int i = 0; i < detail_types.Count; i++)
		{
			detail_item detailItem = (detail_item)GameObject.Instantiate(this.b_t_detail_item);
			detailItem.transform.SetParent(this.b_info_Grid2.transform, false);
			detailItem.b_detail_desc.text = detail_types[i]; i++;
			detailItem.b_num.text = detail_types[i]; i++;
			detailItem.b_addnum.text = detail_types[i];
		}
	}

	/// <summary>
	/// Rounds the bonus up, so 12.2 becomes 13 and 0.1 becomes 1. Any positive fraction therefore
	/// shows as a non-zero bonus.
	/// </summary>
	int GetAttr(BaseAttribInfo p_info, NetProtocal.e_attr_type attr)
	{
		double attrNum = p_info.GetAttribByType(attr);
		int num = (int)Mathf.Ceil((float)(attrNum));
		return num;
	}

	/// <summary>
	/// Adds the actor head first when major_info exists, then one head per partner in list order.
	/// OnRefreshPanel's index arithmetic depends on this order.
	/// </summary>
	void SetOtherFormation()
	{
		NetProtocal.c_player_module_info info = param.player_module_info;
		partner_item item = null;
		if (info.major_info != null)
		{
			item = GameObject.Instantiate(b_t_partner_item);
			item.Init(info, param);
			item.transform.SetParent(b_headchoose_Grid.transform, false);
			// OnClickHeadIcon receives this Button and finds the partner_item on its parent.
			Utility.SetButtonEvent(item.b_item.GetComponent<Button>(), OnClickHeadIcon);
		}
		for (int i = 0; i < info.partner_list.Count; i++)
		{
			item = GameObject.Instantiate(b_t_partner_item);
			item.Init(info.partner_list[i], param);
			item.transform.SetParent(b_headchoose_Grid.transform, false);
			Utility.SetButtonEvent(item.b_item.GetComponent<Button>(), OnClickHeadIcon);
		}
	}

	/// <summary>
	/// Robot actors use only the arena robot's base template and skill list, with no level, growth
	/// or MultiplyRate step.
	/// </summary>
	void SetRobotActor()
	{
		TDStruct.ArenaMajorRobot major = Singleton<ArenaConfig>.instance.GetActorCfg(param.arena_player_info.arena_major_robot_id);
		TDStruct.BaseAttrTemplate baseAttrib = Singleton<BaseAttrTemplateConfig>.instance.Get(major.Base_attr_template_id);
		SetRobotInfo(baseAttrib, major.Skills);
	}

	/// <summary>
	/// Attributes come from the arena robot config, while skills come from the linked partner
	/// config.
	/// </summary>
	void SetRobotPartner(NetProtocal.p_arena_robot_partner info)
	{
		Utility.RemoveAllChild(this.b_skill_Grid);
		TDStruct.ArenaPartnerRobot partner = Singleton<ArenaConfig>.instance.GetPartnerCfg(info.robot_id);
		TDStruct.BaseAttrTemplate baseAttrib = Singleton<BaseAttrTemplateConfig>.instance.Get(partner.Base_attr_template_id);
		TDStruct.Partner partnerInfo = Singleton<PartnerConfig>.instance.Get(partner.Partner_id);
		SetRobotInfo(baseAttrib, partnerInfo.Skills);
	}
	/// <summary>
	/// Resets attribInfo to the single base template, redraws the rows, then clones one skill cell
	/// per skill id.
	/// </summary>
	void SetRobotInfo(TDStruct.BaseAttrTemplate baseAttrib, int[] skills)
	{
		Utility.RemoveAllChild(this.b_skill_Grid);
		attribInfo = new BaseAttribInfo();
		attribInfo.AddBaseAttribTemplate(baseAttrib);
		SetRobotAttrib();
		skill_item skillItem;
		for (int i = 0; i < skills.Length; i++)
		{
			//skill show
			skillItem = (skill_item)GameObject.Instantiate(this.b_t_skill_item);
			skillItem.Id = skills[i];
			skillItem.transform.SetParent(this.b_skill_Grid.transform, false);
		}
	}
	/// <summary>
	/// Robot version of SetOtherAttrib. It reads GetAttribList(false), keeps zero values and never
	/// shows a bonus. Base entries are triples with an empty third item. Detail entries are pairs,
	/// so that loop advances two per row and blanks b_addnum itself.
	/// </summary>
	private void SetRobotAttrib()
	{
		Utility.RemoveAllChild(this.b_info_Grid1);
		Utility.RemoveAllChild(this.b_info_Grid2);
		List<string> base_types = new List<string>();
		List<string> detail_types = new List<string>();
		List<NetProtocal.c_attr> attribList = attribInfo.GetAttribList(false);
		string m_bonusFormat = Singleton<CommonMsgConfig>.instance.GetString(213);
		for (int i = 0; i < attribList.Count; i++)
		{
			if (GetBaseType(attribList[i].attr_type))
			{
				base_types.Add(BaseAttribInfo.typeNameDic[attribList[i].attr_type]);
				base_types.Add(attribList[i].attr_value.ToString());
				base_types.Add(string.Empty);
			}
			else
			{
				detail_types.Add(BaseAttribInfo.typeNameDic[attribList[i].attr_type]);
				detail_types.Add((attribList[i].attr_value / 100f).ToString() + "%");
			}
		}
		for (int i = 0; i < base_types.Count; i++)
		{
			role_item roleItem = (role_item)GameObject.Instantiate(this.b_t_role_item);
			roleItem.transform.SetParent(this.b_info_Grid1.transform, false);
			roleItem.transform.SetAsLastSibling();
			roleItem.b_desc.text = base_types[i]; i++;
			roleItem.b_num.text = base_types[i]; i++;
			roleItem.b_addnum.text = base_types[i];
		}
		for (int i = 0; i < detail_types.Count; i++)
		{
			detail_item detailItem = (detail_item)GameObject.Instantiate(b_t_detail_item);
			detailItem.transform.SetParent(this.b_info_Grid2.transform, false);
			detailItem.b_detail_desc.text = detail_types[i]; i++;
			detailItem.b_num.text = detail_types[i];
			detailItem.b_addnum.text = string.Empty;
		}
	}
	/// <summary>
	/// Decides the grid: hp, att, def and speed go to b_info_Grid1, and everything else to
	/// b_info_Grid2.
	/// </summary>
	private bool GetBaseType(NetProtocal.e_attr_type attr)
	{
		if (attr == NetProtocal.e_attr_type.hp || attr == NetProtocal.e_attr_type.att || attr == NetProtocal.e_attr_type.def || attr == NetProtocal.e_attr_type.speed)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// The robot actor head is always first, followed by the robot partners in list order.
	/// </summary>
	void SetRobotFormation()
	{
		NetProtocal.p_arena_player_info info = param.arena_player_info;
		partner_item item = GameObject.Instantiate(this.b_t_partner_item);
		item.Init(info.arena_major_robot_id, param);
		item.transform.SetParent(this.b_headchoose_Grid.transform, false);
		Utility.SetButtonEvent(item.b_item.GetComponent<Button>(), OnClickHeadIcon);
		List<NetProtocal.p_arena_robot_partner> partners = info.arena_partner_robot_list;
		for (int i = 0; i < partners.Count; i++)
		{
			item = GameObject.Instantiate(this.b_t_partner_item);
			item.Init(partners[i], param);
			item.transform.SetParent(this.b_headchoose_Grid.transform, false);
			Utility.SetButtonEvent(item.b_item.GetComponent<Button>(), OnClickHeadIcon);
		}
	}

	/// <summary>
	/// Finds the clicked head's position among the grid children. If it is not found, the index
	/// stays 0.
	/// </summary>
	void OnClickHeadIcon(Button tar)
	{
		partner_item partner = tar.transform.parent.GetComponent<partner_item>();
		partner_item item;
		int index = 0;
		for (int i = 0 ; i < b_headchoose_Grid.transform.childCount ; i ++)
		{
			item = b_headchoose_Grid.transform.GetChild(i).GetComponent<partner_item>();
			if(item == partner)
			{
				index = i;
				break;
			}
		}
		OnShowHeadIcon(index);
	}

	/// <summary>
	/// Central selection step. It clears every other marker, marks and shows the chosen head, and
	/// sets the arrows. index must be a valid child index. With one head both arrows hide. At the
	/// first head only the right arrow shows, and at the last only the left. For example, with
	/// three heads, index 2 shows only the left arrow.
	/// </summary>
	void OnShowHeadIcon(int index)
	{
		partner_item partner;
		for (int i = 0; i < b_headchoose_Grid.transform.childCount; i++)
		{
			partner = b_headchoose_Grid.transform.GetChild(i).GetComponent<partner_item>();
			if (index != i)
			{
				partner.b_choose.gameObject.SetActive(false);
			}
		}
		partner = b_headchoose_Grid.transform.GetChild(index).GetComponent<partner_item>();
		partner.b_choose.gameObject.SetActive(true);
		ShowInfo(partner.cardType, partner.info);
		if (b_headchoose_Grid.transform.childCount == 1)
		{
			b_leftArrow.gameObject.SetActive(false);
			b_rightArrow.gameObject.SetActive(false);
		}
		else if (index == 0)
		{
			b_leftArrow.gameObject.SetActive(false);
			b_rightArrow.gameObject.SetActive(true);
		}
		else if (index == b_headchoose_Grid.transform.childCount - 1)
		{
			b_leftArrow.gameObject.SetActive(true);
			b_rightArrow.gameObject.SetActive(false);
		}
		else
		{
			b_leftArrow.gameObject.SetActive(true);
			b_rightArrow.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Finds the marked head and steps back one. Because OnShowHeadIcon hides the left arrow at
	/// index 0, a click from there is not offered.
	/// </summary>
	void OnClickLeftBtn()
	{
		int index = 0;
		for (int i = 0; i < b_headchoose_Grid.transform.childCount; i++)
		{
			if(b_headchoose_Grid.transform.GetChild(i).GetComponent<partner_item>().b_choose.gameObject.activeSelf == true)
			{
				index = i;
				break;
			}
		}
		OnShowHeadIcon(index - 1);
	}
	/// <summary>
	/// Mirror of OnClickLeftBtn. The right arrow is hidden at the last index, so index + 1 stays in
	/// range when clicked.
	/// </summary>
	void OnClickRightBtn()
	{
		int index = 0;
		for (int i = 0; i < b_headchoose_Grid.transform.childCount; i++)
		{
			if (b_headchoose_Grid.transform.GetChild(i).GetComponent<partner_item>().b_choose.gameObject.activeSelf == true)
			{
				index = i;
				break;
			}
		}
		OnShowHeadIcon(index + 1);
	}
	void OnClickCloseBtn()
	{
		Singleton<ViewControl>.instance.DoBack();
	}


	/// <summary>
	/// Sends ui_dungeon_info_close before the base teardown.
	/// </summary>
	public override void OnDestroy()
	{
		GlobalFunction.SendNotification(ENotificationIDs.ui_dungeon_info_close, null);
		base.OnDestroy();
	}

	/// <summary>
	/// Equipment slot behaviour added at runtime by SetEquipInfo. Init must run once to locate
	/// children by path before Info is set.
	/// </summary>
	private class ui_equipItem : MonoBehaviour
	{
		private EquipmentInfo _info;

		private Transform b_level;

		private Transform b_starGrid;

		private Button b_hotArea;

		private TextMeshProUGUI b_fabaoLvTxt;

		private Image b_iconBg;

		private YYRawImage b_icon;

		public EquipmentInfo Info
		{
			get
			{
				return this._info;
			}
			// A null value shows the empty background and hides level, stars and icon. Otherwise
			// it sets the "+level" text, icon and quality background, then grays the stars from
			// index Star onward. With Star 4, stars 0 to 3 stay normal and 4 to 5 turn gray.
			set
			{
				this._info = value;
				if (this._info == null)
				{
					GlobalFunction.ChangeSprite(b_iconBg, "ui_huoban_fabao_button_suipian01", null, false, false, null);
					this.b_level.gameObject.SetActive(false);
					this.b_starGrid.gameObject.SetActive(false);
					this.b_icon.gameObject.SetActive(false);
				}
				else
				{
					this.b_fabaoLvTxt.text = "+" + this._info.Level.ToString();
					string strPath = string.Format("item/{0}", this._info.cfg.Icon);
					GlobalFunction.ChangeRawImage(this.b_icon, strPath, false, false);
					GlobalFunction.ChangeSprite(this.b_iconBg, string.Format("ui_huoban_fabao_button_suipian0{0}", this._info.cfg.Quaily), null, false, false, null);
					Image starImg;
					for (int i = 0; i < 6; i++)
					{
						starImg = b_starGrid.GetChild(i).GetComponent<Image>();
						if (i >= this._info.cfg.Star)
						{
							GlobalFunction.SetImgToGray(starImg);
						}
						else
						{
							GlobalFunction.SetImgGrayToNormal(starImg);
						}
					}
					this.b_level.gameObject.SetActive(true);
					this.b_starGrid.gameObject.SetActive(true);
				}
			}
		}

		public void Init(EquipmentInfo info)
		{
			// Child paths are fixed: "level", "star", "hotArea", "ui_iconBg", "mask/icon", and
			// "fabaoLvTxt" under level.
			this.b_level = base.transform.Find("level");
			this.b_starGrid = base.transform.Find("star");
			this.b_hotArea = base.transform.Find("hotArea").GetComponent<Button>();
			this.b_fabaoLvTxt = this.b_level.Find("fabaoLvTxt").GetComponent<TextMeshProUGUI>();
			this.b_iconBg = base.transform.Find("ui_iconBg").GetComponent<Image>();
			this.b_icon = base.transform.Find("mask/icon").GetComponent<YYRawImage>();
			// Assigned after the lookups because the Info setter uses every found child.
			this.Info = info;
			Utility.SetButtonEvent(this.b_hotArea, OnClickEquipItemBtn);
		}

		/// <summary>
		/// Reads Info from the slot that owns the clicked hot area and ignores empty slots. It
		/// opens ui_tips for that equipment with no comparison target and no action buttons.
		/// </summary>
		private void OnClickEquipItemBtn(Button btn)
		{
			EquipmentInfo srcEquip = btn.transform.parent.GetComponent<ui_equipItem>().Info;
			if (srcEquip == null)
			{
				return;
			}
			Singleton<ViewControl>.instance.SetClickScreenPos(btn.transform);
			GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_tips", false, null, new ui_tips.EquipTipsInfo
			{
				partnerId = this._info.PartnerId,
				srcEquip = srcEquip,
				desEquip = null,
				isShowBtn = false
			}));
		}
	}
}
