/** @file CreateRoleCfg.cs
* @note 自动生成，请不要修改
*/

using TD;

namespace TDStruct
{
	/// <summary>
	/// Holds one row of a five-column table (columns 0 to 4). The last column is a float and the
	/// rest are an int and strings.
	/// </summary>
	public class CreateRoleCfg: ITDStruct
	{
		private int m_id;
		public int Id
		{
			get { return m_id; }
		}

		private string m_firstName;
		public string FirstName
		{
			get { return m_firstName; }
		}

		private string m_lastName;
		public string LastName
		{
			get { return m_lastName; }
		}

		private string m_fullName;
		public string FullName
		{
			get { return m_fullName; }
		}

		/// <summary>
		/// Column 4, read with GetFloat. Init stores whatever value GetFloat yields, with no clamp
		/// to any range.
		/// </summary>
		private float m_fullNameChance;
		public float FullNameChance
		{
			get { return m_fullNameChance; }
		}


		/// <summary>
		/// Reads one int, three strings and one float from columns 0 to 4, in field order.
		/// </summary>
		public void Init(Row row)
		{
			m_id = row.GetField(0).GetInt();
			m_firstName = row.GetField(1).GetString();
			m_lastName = row.GetField(2).GetString();
			m_fullName = row.GetField(3).GetString();
			m_fullNameChance = row.GetField(4).GetFloat();
		}


		/// <summary>
		/// Returns a new CreateRoleCfg whose strings are null and numbers are 0 until Init fills
		/// them.
		/// </summary>
		public ITDStruct Create()
		{
			return new CreateRoleCfg();
		}

	}


}//namespace TDStruct
