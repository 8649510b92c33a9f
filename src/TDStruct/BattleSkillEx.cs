/** @file BattleSkillEx.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds one row of a 63-column table, with columns 0 through 62 in the same order as the
	/// fields below. Each property only returns its private field, and Init is the only method that
	/// writes any of them, so the scalar values stay fixed after Init.
	/// </summary>
	public class BattleSkillEx: ITDStruct
	{
		private int m_id;
		public int Id
		{
			get { return m_id; }
		}

		private string m_desc;
		public string Desc
		{
			get { return m_desc; }
		}

		private int m_duration;
		public int Duration
		{
			get { return m_duration; }
		}

		private int m_is_force_hurt_effect;
		public int Is_force_hurt_effect
		{
			get { return m_is_force_hurt_effect; }
		}

		/// <summary>
		/// Column 4, read with GetIntArr. The getter returns the stored array itself rather than a
		/// copy, so writing an element through Extra_hurt_duration changes what every later reader
		/// of this object sees. The same holds for every array-typed property in this class.
		/// </summary>
		private int[] m_extra_hurt_duration;
		public int[] Extra_hurt_duration
		{
			get { return m_extra_hurt_duration; }
		}

		private int[] m_hurt_duration;
		public int[] Hurt_duration
		{
			get { return m_hurt_duration; }
		}

		private int m_camera_id;
		public int Camera_id
		{
			get { return m_camera_id; }
		}

		private int m_fix_intersection;
		public int Fix_intersection
		{
			get { return m_fix_intersection; }
		}

		private string m_talk_content;
		public string Talk_content
		{
			get { return m_talk_content; }
		}

		private int m_talk_delay;
		public int Talk_delay
		{
			get { return m_talk_delay; }
		}

		private int m_talk_duration;
		public int Talk_duration
		{
			get { return m_talk_duration; }
		}

		private string m_talk_audio;
		public string Talk_audio
		{
			get { return m_talk_audio; }
		}

		private int m_talk_audio_delay;
		public int Talk_audio_delay
		{
			get { return m_talk_audio_delay; }
		}

		private int m_hide_other;
		public int Hide_other
		{
			get { return m_hide_other; }
		}

		private int m_hide_other_delay;
		public int Hide_other_delay
		{
			get { return m_hide_other_delay; }
		}

		private int m_hide_other_duration;
		public int Hide_other_duration
		{
			get { return m_hide_other_duration; }
		}

		private int m_face_location;
		public int Face_location
		{
			get { return m_face_location; }
		}

		/// <summary>
		/// This is the only short field in the class. It is filled from column 17 with GetShort, so
		/// it can hold only values from -32768 to 32767.
		/// </summary>
		private short m_move_f_location;
		public short Move_f_location
		{
			get { return m_move_f_location; }
		}

		/// <summary>
		/// Column 18 is the only float array, read with GetFloatArr.
		/// </summary>
		private float[] m_move_f_location_offset;
		public float[] Move_f_location_offset
		{
			get { return m_move_f_location_offset; }
		}

		private string m_move_f_anims;
		public string Move_f_anims
		{
			get { return m_move_f_anims; }
		}

		/// <summary>
		/// Column 20 is read on its own, independently of the string in column 19 and the index in
		/// column 21. Init does not relate their sizes or values. The backward group (columns 29 to
		/// 31) follows the same pattern.
		/// </summary>
		private int[] m_move_f_durations;
		public int[] Move_f_durations
		{
			get { return m_move_f_durations; }
		}

		private int m_move_f_index;
		public int Move_f_index
		{
			get { return m_move_f_index; }
		}

		private string m_move_f_effect_ab;
		public string Move_f_effect_ab
		{
			get { return m_move_f_effect_ab; }
		}

		private string m_move_f_effect_pfb;
		public string Move_f_effect_pfb
		{
			get { return m_move_f_effect_pfb; }
		}

		private int m_move_f_effect_node;
		public int Move_f_effect_node
		{
			get { return m_move_f_effect_node; }
		}

		private int m_move_f_effect_delay;
		public int Move_f_effect_delay
		{
			get { return m_move_f_effect_delay; }
		}

		private int m_move_f_effect_duration;
		public int Move_f_effect_duration
		{
			get { return m_move_f_effect_duration; }
		}

		private string m_move_f_audio;
		public string Move_f_audio
		{
			get { return m_move_f_audio; }
		}

		private int m_move_f_audio_delay;
		public int Move_f_audio_delay
		{
			get { return m_move_f_audio_delay; }
		}

		private string m_move_b_anims;
		public string Move_b_anims
		{
			get { return m_move_b_anims; }
		}

		private int[] m_move_b_durations;
		public int[] Move_b_durations
		{
			get { return m_move_b_durations; }
		}

		private int m_move_b_index;
		public int Move_b_index
		{
			get { return m_move_b_index; }
		}

		private string m_move_b_effect_ab;
		public string Move_b_effect_ab
		{
			get { return m_move_b_effect_ab; }
		}

		private string m_move_b_effect_pfb;
		public string Move_b_effect_pfb
		{
			get { return m_move_b_effect_pfb; }
		}

		private int m_move_b_effect_node;
		public int Move_b_effect_node
		{
			get { return m_move_b_effect_node; }
		}

		private int m_move_b_effect_delay;
		public int Move_b_effect_delay
		{
			get { return m_move_b_effect_delay; }
		}

		private int m_move_b_effect_duration;
		public int Move_b_effect_duration
		{
			get { return m_move_b_effect_duration; }
		}

		private string m_release_anim;
		public string Release_anim
		{
			get { return m_release_anim; }
		}

		private string m_release_audio;
		public string Release_audio
		{
			get { return m_release_audio; }
		}

		private int m_release_audio_delay;
		public int Release_audio_delay
		{
			get { return m_release_audio_delay; }
		}

		/// <summary>
		/// Columns 40 to 43 fill four separate int arrays, each with its own GetIntArr call, and
		/// nothing here ties their lengths together. Code that pairs element i of one with element
		/// i of another must check each array's length.
		/// </summary>
		private int[] m_scene_shake_duration;
		public int[] Scene_shake_duration
		{
			get { return m_scene_shake_duration; }
		}

		private int[] m_scene_shake_delay;
		public int[] Scene_shake_delay
		{
			get { return m_scene_shake_delay; }
		}

		private int[] m_scene_shake_scale;
		public int[] Scene_shake_scale
		{
			get { return m_scene_shake_scale; }
		}

		private int[] m_scene_shake_object;
		public int[] Scene_shake_object
		{
			get { return m_scene_shake_object; }
		}

		private int m_hide_delay;
		public int Hide_delay
		{
			get { return m_hide_delay; }
		}

		private int m_hide_duration;
		public int Hide_duration
		{
			get { return m_hide_duration; }
		}

		private string m_skill_effect_ab;
		public string Skill_effect_ab
		{
			get { return m_skill_effect_ab; }
		}

		private string m_skill_effect_pfb;
		public string Skill_effect_pfb
		{
			get { return m_skill_effect_pfb; }
		}

		private int m_skill_effect_delay;
		public int Skill_effect_delay
		{
			get { return m_skill_effect_delay; }
		}

		private int m_skill_effect_duration;
		public int Skill_effect_duration
		{
			get { return m_skill_effect_duration; }
		}

		private int m_skill_effect_node;
		public int Skill_effect_node
		{
			get { return m_skill_effect_node; }
		}

		/// <summary>
		/// This is the only bool field. It is filled from column 51 with GetBool.
		/// </summary>
		private bool m_hurt_wait_for_bullet;
		public bool Hurt_wait_for_bullet
		{
			get { return m_hurt_wait_for_bullet; }
		}

		private string m_hurt_anim;
		public string Hurt_anim
		{
			get { return m_hurt_anim; }
		}

		private int[] m_hurt_effect_durations;
		public int[] Hurt_effect_durations
		{
			get { return m_hurt_effect_durations; }
		}

		private string m_hurt_effect_ab;
		public string Hurt_effect_ab
		{
			get { return m_hurt_effect_ab; }
		}

		private string m_hurt_effect_prefab;
		public string Hurt_effect_prefab
		{
			get { return m_hurt_effect_prefab; }
		}

		private int m_hurt_effect_node;
		public int Hurt_effect_node
		{
			get { return m_hurt_effect_node; }
		}

		private string m_hurt_effect_audio;
		public string Hurt_effect_audio
		{
			get { return m_hurt_effect_audio; }
		}

		private int m_is_parent_node;
		public int Is_parent_node
		{
			get { return m_is_parent_node; }
		}

		private int m_bullet_id;
		public int Bullet_id
		{
			get { return m_bullet_id; }
		}

		private int m_bullet_count;
		public int Bullet_count
		{
			get { return m_bullet_count; }
		}

		private int m_bullet_interval;
		public int Bullet_interval
		{
			get { return m_bullet_interval; }
		}

		private int m_die_anim_id;
		public int Die_anim_id
		{
			get { return m_die_anim_id; }
		}


		/// <summary>
		/// Fills every field from the given row by fixed position: the k-th field in declaration
		/// order comes from GetField(k), converted with the getter that matches the field's type
		/// (GetInt, GetShort, GetString, GetBool, GetIntArr or GetFloatArr). Adding or reordering a
		/// table column shifts every later index, so the field list and these calls must change
		/// together. For example, a new column inserted after 17 would make Move_f_location_offset
		/// read the cell that used to be column 18 from position 19. Calling Init again on the same
		/// object overwrites every field with the new row's values.
		/// </summary>
		public void Init(Row row)
		{
			// Assignments run top to bottom. If a getter throws partway through, the fields
			// assigned before it already hold this row's values, while the remaining fields keep
			// their previous contents (0, null or false on an object just returned by Create).
			m_id = row.GetField(0).GetInt();
			m_desc = row.GetField(1).GetString();
			m_duration = row.GetField(2).GetInt();
			m_is_force_hurt_effect = row.GetField(3).GetInt();
			m_extra_hurt_duration = row.GetField(4).GetIntArr();
			m_hurt_duration = row.GetField(5).GetIntArr();
			m_camera_id = row.GetField(6).GetInt();
			m_fix_intersection = row.GetField(7).GetInt();
			m_talk_content = row.GetField(8).GetString();
			m_talk_delay = row.GetField(9).GetInt();
			m_talk_duration = row.GetField(10).GetInt();
			m_talk_audio = row.GetField(11).GetString();
			m_talk_audio_delay = row.GetField(12).GetInt();
			m_hide_other = row.GetField(13).GetInt();
			m_hide_other_delay = row.GetField(14).GetInt();
			m_hide_other_duration = row.GetField(15).GetInt();
			m_face_location = row.GetField(16).GetInt();
			// GetShort is used here because m_move_f_location is declared short; GetInt would not
			// compile without an explicit cast.
			m_move_f_location = row.GetField(17).GetShort();
			m_move_f_location_offset = row.GetField(18).GetFloatArr();
			m_move_f_anims = row.GetField(19).GetString();
			m_move_f_durations = row.GetField(20).GetIntArr();
			m_move_f_index = row.GetField(21).GetInt();
			m_move_f_effect_ab = row.GetField(22).GetString();
			m_move_f_effect_pfb = row.GetField(23).GetString();
			m_move_f_effect_node = row.GetField(24).GetInt();
			m_move_f_effect_delay = row.GetField(25).GetInt();
			m_move_f_effect_duration = row.GetField(26).GetInt();
			m_move_f_audio = row.GetField(27).GetString();
			m_move_f_audio_delay = row.GetField(28).GetInt();
			m_move_b_anims = row.GetField(29).GetString();
			m_move_b_durations = row.GetField(30).GetIntArr();
			m_move_b_index = row.GetField(31).GetInt();
			m_move_b_effect_ab = row.GetField(32).GetString();
			m_move_b_effect_pfb = row.GetField(33).GetString();
			m_move_b_effect_node = row.GetField(34).GetInt();
			m_move_b_effect_delay = row.GetField(35).GetInt();
			m_move_b_effect_duration = row.GetField(36).GetInt();
			m_release_anim = row.GetField(37).GetString();
			m_release_audio = row.GetField(38).GetString();
			m_release_audio_delay = row.GetField(39).GetInt();
			m_scene_shake_duration = row.GetField(40).GetIntArr();
			m_scene_shake_delay = row.GetField(41).GetIntArr();
			m_scene_shake_scale = row.GetField(42).GetIntArr();
			m_scene_shake_object = row.GetField(43).GetIntArr();
			m_hide_delay = row.GetField(44).GetInt();
			m_hide_duration = row.GetField(45).GetInt();
			m_skill_effect_ab = row.GetField(46).GetString();
			m_skill_effect_pfb = row.GetField(47).GetString();
			m_skill_effect_delay = row.GetField(48).GetInt();
			m_skill_effect_duration = row.GetField(49).GetInt();
			m_skill_effect_node = row.GetField(50).GetInt();
			m_hurt_wait_for_bullet = row.GetField(51).GetBool();
			m_hurt_anim = row.GetField(52).GetString();
			m_hurt_effect_durations = row.GetField(53).GetIntArr();
			m_hurt_effect_ab = row.GetField(54).GetString();
			m_hurt_effect_prefab = row.GetField(55).GetString();
			m_hurt_effect_node = row.GetField(56).GetInt();
			m_hurt_effect_audio = row.GetField(57).GetString();
			m_is_parent_node = row.GetField(58).GetInt();
			m_bullet_id = row.GetField(59).GetInt();
			m_bullet_count = row.GetField(60).GetInt();
			m_bullet_interval = row.GetField(61).GetInt();
			// Index 62 is the highest column read, so the row must supply 63 cells for every field
			// to come from its own column.
			m_die_anim_id = row.GetField(62).GetInt();
		}


		/// <summary>
		/// Returns a brand-new BattleSkillEx, not a copy of this one. All of its fields sit at
		/// their defaults (0, null, false) until Init is called on it. Through this method, code
		/// holding only an ITDStruct can produce further instances of the same concrete type.
		/// </summary>
		public ITDStruct Create()
		{
			return new BattleSkillEx();
		}

	}


}//namespace TDStruct
