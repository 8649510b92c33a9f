/*
 * Holds one row of the BattleScene table and turns its stored position strings into float arrays.
 * Init fills every field from the row's columns in a fixed order, and the read-only properties
 * expose them. GetPoses picks one Pos_lN or Pos_rN property by name through reflection and parses
 * it. Create hands out a fresh empty instance, and the config class passes one to GetStructList.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using TD;
using TDStruct;
using UnityEngine;

namespace TDStruct
{
    /// <summary>
    /// The fields are assigned only in Init; nothing else writes them.
    /// </summary>
    public class BattleScene : TD.ITDStruct
    {
        private int m_id;

        private string m_name;

        private string m_desc;

        private string m_model;

        private string m_audio_name;

        private int m_light;

        /// <summary>
        /// The center strings are kept raw, and nothing here parses them.
        /// </summary>
        private string m_center;

        private string m_center_l;

        private string m_center_r;

        private int m_lead_role_pos;

        /// <summary>
        /// Six left-side position strings, one per actor count from 1 to 6, which GetPoses reads
        /// through the Pos_l properties.
        /// </summary>
        private string m_pos_l1;

        private string m_pos_l2;

        private string m_pos_l3;

        private string m_pos_l4;

        private string m_pos_l5;

        private string m_pos_l6;

        /// <summary>
        /// The right-side counterparts, which GetPoses reads through the Pos_r properties.
        /// </summary>
        private string m_pos_r1;

        private string m_pos_r2;

        private string m_pos_r3;

        private string m_pos_r4;

        private string m_pos_r5;

        private string m_pos_r6;

        private int[] m_actor_left_ids;

        private int[] m_actor_right_ids;

        /// <summary>
        /// Builds the property name from side and count, so Left with 3 actors looks up "Pos_l3". A
        /// count outside 1 to 6 finds no property and returns an empty list. Renaming a Pos
        /// property breaks this lookup without any build error, since the name is only matched at
        /// run time.
        /// </summary>
        public List<float[]> GetPoses(int actorCount, Battle.BattleSideType battleSide)
        {
            List<float[]> retlist = new List<float[]>();
            string member = battleSide == Battle.BattleSideType.Left ? "Pos_l" : "Pos_r";
            member = member + actorCount;

            PropertyInfo prop = this.GetType().GetProperty(member);
            if (prop != null)
            {
                // A null value here makes the Split below throw NullReferenceException.
                string posStrs = (string)prop.GetValue(this, null);
                // Commas separate positions and '$' separates the numbers within one position, so
                // "1.5$0$2,-1$0$2" gives [1.5,0,2] and [-1,0,2]. A blank entry makes float.Parse
                // throw FormatException.
                foreach (string posstr in posStrs.Split(','))
                {
                    string[] floatValueStrList = posstr.Split('$');
                    // Each array takes its length from the text, so one position can hold any
                    // number of components.
                    float[] floatValueList = new float[floatValueStrList.Length];
                    for (int i = 0; i < floatValueStrList.Length; i++)
                    {
                        // float.Parse uses the invariant culture, so "1.5" reads the same in every
                        // locale.
                        floatValueList[i] = float.Parse(floatValueStrList[i], CultureInfo.InvariantCulture);
                    }

                    retlist.Add(floatValueList);
                }
            }

            return retlist;
        }

        public int Id
        {
            get
            {
                return m_id;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
        }

        public string Desc
        {
            get
            {
                return m_desc;
            }
        }

        public string Model
        {
            get
            {
                return m_model;
            }
        }

        public string Audio_name
        {
            get
            {
                return m_audio_name;
            }
        }

        public int Light
        {
            get
            {
                return m_light;
            }
        }

        public string Center
        {
            get
            {
                return m_center;
            }
        }

        public string Center_l
        {
            get
            {
                return m_center_l;
            }
        }

        public string Center_r
        {
            get
            {
                return m_center_r;
            }
        }

        public int Lead_role_pos
        {
            get
            {
                return m_lead_role_pos;
            }
        }

        /// <summary>
        /// Pos_l1 through Pos_r6 must keep these exact names, because GetPoses reaches them by
        /// string.
        /// </summary>
        public string Pos_l1
        {
            get
            {
                return m_pos_l1;
            }
        }

        public string Pos_l2
        {
            get
            {
                return m_pos_l2;
            }
        }

        public string Pos_l3
        {
            get
            {
                return m_pos_l3;
            }
        }

        public string Pos_l4
        {
            get
            {
                return m_pos_l4;
            }
        }

        public string Pos_l5
        {
            get
            {
                return m_pos_l5;
            }
        }

        public string Pos_l6
        {
            get
            {
                return m_pos_l6;
            }
        }

        public string Pos_r1
        {
            get
            {
                return m_pos_r1;
            }
        }

        public string Pos_r2
        {
            get
            {
                return m_pos_r2;
            }
        }

        public string Pos_r3
        {
            get
            {
                return m_pos_r3;
            }
        }

        public string Pos_r4
        {
            get
            {
                return m_pos_r4;
            }
        }

        public string Pos_r5
        {
            get
            {
                return m_pos_r5;
            }
        }

        public string Pos_r6
        {
            get
            {
                return m_pos_r6;
            }
        }

        public int[] Actor_left_ids
        {
            get
            {
                return m_actor_left_ids;
            }
        }

        public int[] Actor_right_ids
        {
            get
            {
                return m_actor_right_ids;
            }
        }

        /// <summary>
        /// Each field reads a fixed column index, from 0 for Id to 23 for Actor_right_ids, and the
        /// table's column order must match these indices.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_name = row.GetField(1).GetString();
            m_desc = row.GetField(2).GetString();
            m_model = row.GetField(3).GetString();
            m_audio_name = row.GetField(4).GetString();
            m_light = row.GetField(5).GetInt();
            m_center = row.GetField(6).GetString();
            m_center_l = row.GetField(7).GetString();
            m_center_r = row.GetField(8).GetString();
            m_lead_role_pos = row.GetField(9).GetInt();
            m_pos_l1 = row.GetField(10).GetString();
            m_pos_l2 = row.GetField(11).GetString();
            m_pos_l3 = row.GetField(12).GetString();
            m_pos_l4 = row.GetField(13).GetString();
            m_pos_l5 = row.GetField(14).GetString();
            m_pos_l6 = row.GetField(15).GetString();
            m_pos_r1 = row.GetField(16).GetString();
            m_pos_r2 = row.GetField(17).GetString();
            m_pos_r3 = row.GetField(18).GetString();
            m_pos_r4 = row.GetField(19).GetString();
            m_pos_r5 = row.GetField(20).GetString();
            m_pos_r6 = row.GetField(21).GetString();
            // Columns 22 and 23 are read as int arrays rather than strings.
            m_actor_left_ids = row.GetField(22).GetIntArr();
            m_actor_right_ids = row.GetField(23).GetIntArr();
        }

        /// <summary>
        /// Returns a new empty instance whose fields keep their default values until Init is called
        /// on it.
        /// </summary>
        public TD.ITDStruct Create()
        {
            return new BattleScene();
        }
    }
}
