/** @file Dungeon.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds one row of a 13-column table (columns 0 to 12) in declaration order. It mixes ints,
	/// strings, four floats and one int array.
	/// </summary>
	public class Dungeon: ITDStruct
	{
		private int m_id;
		public int Id
		{
			get { return m_id; }
		}

		private int m_type_id;
		public int Type_id
		{
			get { return m_type_id; }
		}

		/// <summary>
		/// Column 2 is an int read with GetInt. It is a separate value from the float Pos_x and
		/// Pos_y in columns 8 and 9.
		/// </summary>
		private int m_pos;
		public int Pos
		{
			get { return m_pos; }
		}

		private int m_energy_cost;
		public int Energy_cost
		{
			get { return m_energy_cost; }
		}

		private int m_battle_id;
		public int Battle_id
		{
			get { return m_battle_id; }
		}

		private string m_model;
		public string Model
		{
			get { return m_model; }
		}

		/// <summary>
		/// Columns 6 to 9 are the only floats in this class, each read with GetFloat and stored
		/// without range checks.
		/// </summary>
		private float m_scale;
		public float Scale
		{
			get { return m_scale; }
		}

		private float m_rotation;
		public float Rotation
		{
			get { return m_rotation; }
		}

		private float m_pos_x;
		public float Pos_x
		{
			get { return m_pos_x; }
		}

		private float m_pos_y;
		public float Pos_y
		{
			get { return m_pos_y; }
		}

		private string m_dungeon_name;
		public string Dungeon_name
		{
			get { return m_dungeon_name; }
		}

		/// <summary>
		/// Column 11 is the only array. The getter returns it by reference, not as a copy.
		/// </summary>
		private int[] m_reward;
		public int[] Reward
		{
			get { return m_reward; }
		}

		private int m_bossid;
		public int Bossid
		{
			get { return m_bossid; }
		}


		/// <summary>
		/// Assigns columns 0 to 12 in field order, choosing GetInt, GetString, GetFloat or
		/// GetIntArr to match each field's type. Inserting a column shifts every later index.
		/// </summary>
		public void Init(Row row)
		{
			m_id = row.GetField(0).GetInt();
			m_type_id = row.GetField(1).GetInt();
			m_pos = row.GetField(2).GetInt();
			m_energy_cost = row.GetField(3).GetInt();
			m_battle_id = row.GetField(4).GetInt();
			m_model = row.GetField(5).GetString();
			m_scale = row.GetField(6).GetFloat();
			m_rotation = row.GetField(7).GetFloat();
			m_pos_x = row.GetField(8).GetFloat();
			m_pos_y = row.GetField(9).GetFloat();
			m_dungeon_name = row.GetField(10).GetString();
			m_reward = row.GetField(11).GetIntArr();
			m_bossid = row.GetField(12).GetInt();
		}


		/// <summary>
		/// Returns a new Dungeon whose fields stay at 0 or null until Init runs.
		/// </summary>
		public ITDStruct Create()
		{
			return new Dungeon();
		}

	}


}//namespace TDStruct
