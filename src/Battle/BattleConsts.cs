/*
 * Static battle tuning values plus the resource, UI, layer and tag names used by battle code. The
 * private constructor means only the static members are ever used.
 */
namespace Battle
{
	internal sealed class BattleConsts
	{
		private BattleConsts(){}

		/// <summary>
		/// One twentieth as a Fix64, that is 0.05.
		/// </summary>
		public static readonly Fix64 ORDER_INCREMENT = Fix64.One / new Fix64(20);
		public static readonly string EFFECT_BATTLE_SHADOW = "c_shadow";
		public static readonly string EFFECT_BATTLE_HINT = "e_ui_zhandou_chushou1";
		/// <summary>
		/// The selection effect and the selectable effect use the same resource name.
		/// </summary>
		public static readonly string EFFECT_BATTLE_SELE = "e_ui_zhandou_chushou2";
		public static readonly string EFFECT_BATTLE_SELEABLE = "e_ui_zhandou_chushou2";
		public static readonly string EFFECT_BATTLE_SELED = "e_ui_zhandou_jihuo";
		public static readonly string SCENE_BATTLE_BUZHEN = "scene_battle_buzhen";
		public static readonly string OBJ_BATTLE_BUZHEN_PILLAR = "e_ui_zhandou_genghuan";
		public static readonly string OBJ_BATTLE_BUZHEN_SLIGHT = "e_ui_zhandou_juguangdeng";
		public static readonly string OBJ_BATTLE_BUZHEN_ZHUJUE = "e_buzhen_zhujue_jiaodi";
		public static readonly string OBJ_BATTLE_BUZHEN_XIAZHEN = "e_buzhen_xiazhen";
		/// <summary>
		/// The turn limit of a battle.
		/// </summary>
		public static readonly int MAX_BATTLE_TURN = 99;
		public static readonly string LIGHT_LAYER_LEFT = "BattleLightLeft";
		public static readonly string LIGHT_LAYER_RIGH = "BattleLightRight";
		/// <summary>
		/// These are integers; when passed to BattleWait(int), which scales by 0.001, 1000 means
		/// one second and 2000 means two.
		/// </summary>
		public static readonly int WAIT_AFTER_DIE = 1000;
		public static readonly int WAIT_AFTER_BATTLE = 2000;

		public static readonly string UI_BATTLE_EMBATTLE = "ui_battle_embattle";
		public static readonly string UI_BATTLE_MAIN = "ui_battlemain";
		public static readonly string UI_BATTLE_WIN = "ui_battlewin";
		public static readonly string UI_BATTLE_LOSE = "ui_battlelose";
		public static readonly string UI_BATTLE_BLOOD = "ui_battleblood";
		public static readonly string UI_BATTLE_WAIT = "ui_battlewait";

		public static readonly Fix64 BATTLE_SPEED_MIN = new Fix64(90);
		/// <summary>
		/// 4333333 divided by 10000 in Fix64, about 433.33; BATTLE_SPEED_MIN is 90.
		/// </summary>
		public static readonly Fix64 BATTLE_SPEED_MAX = new Fix64(4333333) / new Fix64(10000);
		public static readonly Fix64 ORDER_MAX_LENGTH = new Fix64(10000);

		/// <summary>
		/// BattleGM passes this count when it places an added actor.
		/// </summary>
		public static readonly int POS_TOTAL_LEFT = 6;
		public static readonly int LINGHUO_MAX = 8;
		/// <summary>
		/// The starting count is 3 and the cap is 8; BattleGM.Linghuo sets the count to the cap.
		/// </summary>
		public static readonly int LINGHUO_INIT = 3;
		public static readonly int LINGHUO_RECOVER_TURNS = 5;
		public static readonly float BLOODFONT_DELAY_SHOW = 0.15f;
		public static readonly string TAG_SELECT_PILLAR = "UICamera";
		public static readonly string TAG_FOR_NORMAL = "Untagged";
		public static readonly string TAG_FOR_SELECT = "BattleSelect";
		public static readonly string ANIM_DAZHAO = "c_h_dazhao";
	}
}
