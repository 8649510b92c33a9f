/*
 * Holds plain data records, one class per table, each filled from a TD.Row by column position and
 * then read through get-only properties. Every class follows the same two-step ITDStruct contract:
 * Create returns a fresh instance whose fields still hold defaults (0, 0f or null), and Init then
 * copies columns 0 to n-1 of one row into the private fields, using the TD accessor that matches
 * each field's type. No class validates values, checks ranges or resolves ids against another
 * record, so each field holds exactly what the row accessor returned. Array and dictionary
 * properties return the stored object itself, so all readers of one record share it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TD;

namespace TDStruct
{
    /// <summary>
    /// Record read from a 20-column row, indices 0 through 19. Besides scalars it keeps two int
    /// arrays and one int-to-int dictionary. Init replaces each of them outright, so calling Init a
    /// second time on the same instance drops the earlier collections rather than merging into
    /// them.
    /// </summary>
    public class Partner : ITDStruct
    {
        private int m_partner_id;
        private string m_name;
        private string m_name_icon;
        private int m_quality;
        private int m_init_star;
        private int m_skin_id;
        /// <summary>
        /// Filled from column 6 by GetIntArr; its length is whatever the row holds, so readers of
        /// Skills should not assume a fixed count.
        /// </summary>
        private int[] m_skills;
        private int m_base_attr_template_id;
        /// <summary>
        /// Kept as the raw int from column 8 rather than a bool; Init passes any value through
        /// unchanged, so code testing it decides how values other than 0 and 1 are treated.
        /// </summary>
        private int m_is_wake;
        /// <summary>
        /// Built from column 9 by GetIntIntArr, which hands back a Dictionary&lt;int, int&gt;; as a
        /// dictionary, each key maps to exactly one value.
        /// </summary>
        private Dictionary<int, int> m_wake_cost_goods;
        private int m_wake_skin_id;
        private int m_wake_attr_template_id;
        /// <summary>
        /// Second int array, from column 12, read the same way as m_skills at column 6 and
        /// independent of it; the two arrays can differ in length.
        /// </summary>
        private int[] m_wake_skills;
        private int m_battleactor_id;
        private int m_swallow_exp;
        private string m_detail;
        private int m_illustrate;
        private int m_sort_id;
        private string m_audio_name;
        private int m_gonggao;

        public int Partner_id { get { return m_partner_id; } }
        public string Name { get { return m_name; } }
        public string Name_icon { get { return m_name_icon; } }
        public int Quality { get { return m_quality; } }
        public int Init_star { get { return m_init_star; } }
        public int Skin_id { get { return m_skin_id; } }
        /// <summary>
        /// Returns the stored array, not a copy, so writing into it changes this record for every
        /// other holder of the same Partner.
        /// </summary>
        public int[] Skills { get { return m_skills; } }
        public int Base_attr_template_id { get { return m_base_attr_template_id; } }
        public int Is_wake { get { return m_is_wake; } }
        /// <summary>
        /// Like Skills, hands out the live dictionary; adding or removing entries through it alters
        /// the record itself.
        /// </summary>
        public Dictionary<int, int> Wake_cost_goods { get { return m_wake_cost_goods; } }
        public int Wake_skin_id { get { return m_wake_skin_id; } }
        public int Wake_attr_template_id { get { return m_wake_attr_template_id; } }
        public int[] Wake_skills { get { return m_wake_skills; } }
        public int Battleactor_id { get { return m_battleactor_id; } }
        public int Swallow_exp { get { return m_swallow_exp; } }
        public string Detail { get { return m_detail; } }
        public int Illustrate { get { return m_illustrate; } }
        public int Sort_id { get { return m_sort_id; } }
        public string Audio_name { get { return m_audio_name; } }
        public int Gonggao { get { return m_gonggao; } }

        /// <summary>
        /// Reads strictly by position: column 0 becomes Partner_id, column 1 Name, and so on up to
        /// column 19 for Gonggao. Inserting or reordering a column in the source data shifts every
        /// later value into the wrong field, or feeds it to the wrong accessor, so the column
        /// layout and these indices must change together.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_partner_id = row.GetField(0).GetInt();
            m_name = row.GetField(1).GetString();
            m_name_icon = row.GetField(2).GetString();
            m_quality = row.GetField(3).GetInt();
            m_init_star = row.GetField(4).GetInt();
            m_skin_id = row.GetField(5).GetInt();
            m_skills = row.GetField(6).GetIntArr();
            m_base_attr_template_id = row.GetField(7).GetInt();
            m_is_wake = row.GetField(8).GetInt();
            // The only column in Partner parsed into a dictionary; the other collection columns (6
            // and 12) go through GetIntArr instead.
            m_wake_cost_goods = row.GetField(9).GetIntIntArr();
            m_wake_skin_id = row.GetField(10).GetInt();
            m_wake_attr_template_id = row.GetField(11).GetInt();
            m_wake_skills = row.GetField(12).GetIntArr();
            m_battleactor_id = row.GetField(13).GetInt();
            m_swallow_exp = row.GetField(14).GetInt();
            m_detail = row.GetField(15).GetString();
            m_illustrate = row.GetField(16).GetInt();
            m_sort_id = row.GetField(17).GetInt();
            m_audio_name = row.GetField(18).GetString();
            m_gonggao = row.GetField(19).GetInt();
        }

        /// <summary>
        /// Returns a new, empty Partner rather than this one, so a single instance can produce many
        /// independent records; the result has null strings and collections until Init runs on it.
        /// </summary>
        public ITDStruct Create() { return new Partner();  }
    }

	/// <summary>
	/// Four-int record read from columns 0 to 3, with nothing beyond copying the values.
	/// </summary>
	public class PartnerLv : ITDStruct
    {
        private int m_lv;
        private int m_need_exp;
        private int m_swallow_rate;
        private int m_lingshi;

        public int Lv { get { return m_lv; } }
        public int Need_exp { get { return m_need_exp; } }
        public int Swallow_rate { get { return m_swallow_rate; } }
        public int Lingshi { get { return m_lingshi; } }

        /// <summary>
        /// Same positional rule as every class here: Lv, Need_exp, Swallow_rate and Lingshi come
        /// from columns 0, 1, 2 and 3 in that order.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_lv = row.GetField(0).GetInt();
            m_need_exp = row.GetField(1).GetInt();
            m_swallow_rate = row.GetField(2).GetInt();
            m_lingshi = row.GetField(3).GetInt();
        }

        /// <summary>
        /// Yields a fresh PartnerLv with all four ints at 0 until Init fills them.
        /// </summary>
        public ITDStruct Create() { return new PartnerLv();  }
    }

	/// <summary>
	/// Eleven-column record: ints at columns 0 to 2, six strings at 3 to 8, Partner_id at 9 and
	/// Desc at 10.
	/// </summary>
	public class PartnerSkin : ITDStruct
    {
        private int m_skin_id;
        /// <summary>
        /// An int read from column 1, distinct from the string m_desc read from column 10; the two
        /// use different accessors and never share a value.
        /// </summary>
        private int m_des1;
        private int m_skin_attr_template_id;
        private string m_icon;
        private string m_chushou_icon;
        private string m_image2d;
        private string m_image3d;
        private string m_imagehalf;
        private string m_model;
        /// <summary>
        /// Read from column 9, after the six string columns, so the index order here does not
        /// follow the grouping of fields by type.
        /// </summary>
        private int m_partner_id;
        private string m_desc;

        public int Skin_id { get { return m_skin_id; } }
        public int Des1 { get { return m_des1; } }
        public int Skin_attr_template_id { get { return m_skin_attr_template_id; } }
        public string Icon { get { return m_icon; } }
        public string Chushou_icon { get { return m_chushou_icon; } }
        public string Image2d { get { return m_image2d; } }
        public string Image3d { get { return m_image3d; } }
        public string Imagehalf { get { return m_imagehalf; } }
        public string Model { get { return m_model; } }
        public int Partner_id { get { return m_partner_id; } }
        public string Desc { get { return m_desc; } }

        /// <summary>
        /// Each string column goes through GetString and each id through GetInt; swapping two
        /// adjacent columns of different type in the data would send a value to the wrong accessor.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_skin_id = row.GetField(0).GetInt();
            m_des1 = row.GetField(1).GetInt();
            m_skin_attr_template_id = row.GetField(2).GetInt();
            m_icon = row.GetField(3).GetString();
            m_chushou_icon = row.GetField(4).GetString();
            m_image2d = row.GetField(5).GetString();
            m_image3d = row.GetField(6).GetString();
            m_imagehalf = row.GetField(7).GetString();
            m_model = row.GetField(8).GetString();
            m_partner_id = row.GetField(9).GetInt();
            m_desc = row.GetField(10).GetString();
        }

        /// <summary>
        /// Returns a new PartnerSkin whose strings stay null until Init assigns them.
        /// </summary>
        public ITDStruct Create() { return new PartnerSkin();  }
    }

	/// <summary>
	/// Record with its own Id in column 0 plus Partner_id and Star in columns 1 and 2; Init stores
	/// them independently and does not enforce that a Partner_id and Star pair appears only once.
	/// </summary>
	public class PartnerStarGrow : ITDStruct
    {
        private int m_id;
        private int m_partner_id;
        private int m_star;
        private int m_grow_attr_template_id;

        public int Id { get { return m_id; } }
        public int Partner_id { get { return m_partner_id; } }
        public int Star { get { return m_star; } }
        public int Grow_attr_template_id { get { return m_grow_attr_template_id; } }

        /// <summary>
        /// Four GetInt reads in column order 0 to 3; a row with text where an int is expected is
        /// handled entirely by GetInt, not here.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_partner_id = row.GetField(1).GetInt();
            m_star = row.GetField(2).GetInt();
            m_grow_attr_template_id = row.GetField(3).GetInt();
        }

        public ITDStruct Create() { return new PartnerStarGrow();  }
    }

	/// <summary>
	/// Two-int record pairing a Star value from column 0 with Max_lv from column 1.
	/// </summary>
	public class PartnerStarLimitLv : ITDStruct
    {
        private int m_star;
        private int m_max_lv;

        public int Star { get { return m_star; } }
        public int Max_lv { get { return m_max_lv; } }

        /// <summary>
        /// Reads only columns 0 and 1; any later columns in the row are ignored.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_star = row.GetField(0).GetInt();
            m_max_lv = row.GetField(1).GetInt();
        }

        public ITDStruct Create() { return new PartnerStarLimitLv();  }
    }

	/// <summary>
	/// Four-column record in which column 2 is narrowed to a short while the rest stay int.
	/// </summary>
	public class PartnerUpStar : ITDStruct
    {
        private int m_star;
        private int m_star_require;
        /// <summary>
        /// Read with GetShort, so the stored value lies in the 16-bit range -32768 to 32767;
        /// Partner_num exposes it as short, and arithmetic with the int fields widens it to int.
        /// </summary>
        private short m_partner_num;
        private int m_lingshi;

        public int Star { get { return m_star; } }
        public int Star_require { get { return m_star_require; } }
        public short Partner_num { get { return m_partner_num; } }
        public int Lingshi { get { return m_lingshi; } }

        /// <summary>
        /// Column 2 is the only GetShort call in this class; changing that column to hold larger
        /// numbers would need both the field type and the accessor changed together.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_star = row.GetField(0).GetInt();
            m_star_require = row.GetField(1).GetInt();
            m_partner_num = row.GetField(2).GetShort();
            m_lingshi = row.GetField(3).GetInt();
        }

        /// <summary>
        /// Returns a new PartnerUpStar with all fields at zero until Init.
        /// </summary>
        public ITDStruct Create() { return new PartnerUpStar();  }
    }

	/// <summary>
	/// Eleven-column record: id at column 0, five strings at 1 to 5, then five ints at 6 to 10.
	/// </summary>
	public class Pet : ITDStruct
    {
        private int m_pet_id;
        private string m_pet_name;
        private string m_name_icon;
        private string m_icon;
        private string m_image_2D;
        private string m_model;
        /// <summary>
        /// Held as a raw int from column 6; no lookup against any other record happens in this
        /// class, and the same holds for the two other template ids at columns 7 and 10.
        /// </summary>
        private int m_skill_template_id;
        private int m_attr_template_id;
        private int m_quality;
        private int m_attr_num;
        private int m_grow_attr_template_id;

        public int Pet_id { get { return m_pet_id; } }
        public string Pet_name { get { return m_pet_name; } }
        public string Name_icon { get { return m_name_icon; } }
        public string Icon { get { return m_icon; } }
        public string Image_2D { get { return m_image_2D; } }
        public string Model { get { return m_model; } }
        public int Skill_template_id { get { return m_skill_template_id; } }
        public int Attr_template_id { get { return m_attr_template_id; } }
        public int Quality { get { return m_quality; } }
        public int Attr_num { get { return m_attr_num; } }
        public int Grow_attr_template_id { get { return m_grow_attr_template_id; } }

        /// <summary>
        /// Positional copy of columns 0 to 10; the three template ids are read as plain ints and
        /// stay unresolved.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_pet_id = row.GetField(0).GetInt();
            m_pet_name = row.GetField(1).GetString();
            m_name_icon = row.GetField(2).GetString();
            m_icon = row.GetField(3).GetString();
            m_image_2D = row.GetField(4).GetString();
            m_model = row.GetField(5).GetString();
            m_skill_template_id = row.GetField(6).GetInt();
            m_attr_template_id = row.GetField(7).GetInt();
            m_quality = row.GetField(8).GetInt();
            m_attr_num = row.GetField(9).GetInt();
            m_grow_attr_template_id = row.GetField(10).GetInt();
        }

        /// <summary>
        /// Returns a new Pet with null strings and zero ints.
        /// </summary>
        public ITDStruct Create() { return new Pet();  }
    }

	/// <summary>
	/// Two-column record: an Id at column 0 and an int-to-int dictionary at column 1.
	/// </summary>
	public class PetAttrTemplate : ITDStruct
    {
        private int m_id;
        /// <summary>
        /// Built by GetIntIntArr from column 1, the same accessor Partner uses for its column 9;
        /// the Rand_attrs property returns this dictionary itself.
        /// </summary>
        private Dictionary<int, int> m_rand_attrs;

        public int Id { get { return m_id; } }
        public Dictionary<int, int> Rand_attrs { get { return m_rand_attrs; } }

        /// <summary>
        /// Reads exactly two columns; the dictionary object comes straight from the accessor and is
        /// stored without further processing.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_rand_attrs = row.GetField(1).GetIntIntArr();
        }

        public ITDStruct Create() { return new PetAttrTemplate();  }
    }

	/// <summary>
	/// Two-int record, Lv from column 0 and Need_exp from column 1.
	/// </summary>
	public class PetLv : ITDStruct
    {
        private int m_lv;
        private int m_need_exp;

        public int Lv { get { return m_lv; } }
        public int Need_exp { get { return m_need_exp; } }

        /// <summary>
        /// Only columns 0 and 1 are read.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_lv = row.GetField(0).GetInt();
            m_need_exp = row.GetField(1).GetInt();
        }

        public ITDStruct Create() { return new PetLv();  }
    }

	/// <summary>
	/// Id plus two int arrays, read from columns 1 and 2.
	/// </summary>
	public class PetSkillTemplate : ITDStruct
    {
        private int m_id;
        /// <summary>
        /// From column 1 via GetIntArr; independent of m_passive_skill_rand_list, so the two arrays
        /// may differ in length, and Init stores them without filtering or de-duplicating.
        /// </summary>
        private int[] m_active_skill_rand_list;
        private int[] m_passive_skill_rand_list;

        public int Id { get { return m_id; } }
        public int[] Active_skill_rand_list { get { return m_active_skill_rand_list; } }
        public int[] Passive_skill_rand_list { get { return m_passive_skill_rand_list; } }

        /// <summary>
        /// Column 0 gives Id, column 1 the first array, column 2 the second; swapping those two
        /// columns in the data swaps the arrays silently because both use the same accessor.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_active_skill_rand_list = row.GetField(1).GetIntArr();
            m_passive_skill_rand_list = row.GetField(2).GetIntArr();
        }

        public ITDStruct Create() { return new PetSkillTemplate();  }
    }

	/// <summary>
	/// Same two-int shape as PetLv (Lv, Need_exp at columns 0 and 1) but a separate type, so the
	/// two records are filled and held apart.
	/// </summary>
	public class PlayerExp : ITDStruct
    {
        private int m_lv;
        private int m_need_exp;

        public int Lv { get { return m_lv; } }
        public int Need_exp { get { return m_need_exp; } }

        public void Init(TD.Row row)
        {
            m_lv = row.GetField(0).GetInt();
            m_need_exp = row.GetField(1).GetInt();
        }

        public ITDStruct Create() { return new PlayerExp();  }
    }

	/// <summary>
	/// Record holding only an Id from column 0; Init ignores any further columns present in the
	/// row.
	/// </summary>
	public class RandomMonGroup : ITDStruct
    {
        private int m_id;

        public int Id { get { return m_id; } }

        public void Init(TD.Row row)
        {
            m_id = row.GetField(0).GetInt();
        }

        public ITDStruct Create() { return new RandomMonGroup();  }
    }

	/// <summary>
	/// Single-field record with the same shape as RandomMonGroup: Id from column 0 and nothing
	/// else.
	/// </summary>
	public class RealTimePVPBase : ITDStruct
    {
        private int m_id;

        public int Id { get { return m_id; } }

        public void Init(TD.Row row)
        {
            m_id = row.GetField(0).GetInt();
        }

        public ITDStruct Create() { return new RealTimePVPBase();  }
    }

	/// <summary>
	/// Single int Id from column 0; no other column is read.
	/// </summary>
	public class RealTimePVPReward : ITDStruct
    {
        private int m_id;

        public int Id { get { return m_id; } }

        public void Init(TD.Row row)
        {
            m_id = row.GetField(0).GetInt();
        }

        public ITDStruct Create() { return new RealTimePVPReward();  }
    }

	/// <summary>
	/// Single int Id from column 0, like the two classes above.
	/// </summary>
	public class RealTimePVPTime : ITDStruct
    {
        private int m_id;

        public int Id { get { return m_id; } }

        public void Init(TD.Row row)
        {
            m_id = row.GetField(0).GetInt();
        }

        public ITDStruct Create() { return new RealTimePVPTime();  }
    }

	/// <summary>
	/// Only column 0 is read, stored as Seq rather than Id.
	/// </summary>
	public class RealTimePVPWinSeq : ITDStruct
    {
        private int m_seq;

        public int Seq { get { return m_seq; } }

        public void Init(TD.Row row)
        {
            m_seq = row.GetField(0).GetInt();
        }

        public ITDStruct Create() { return new RealTimePVPWinSeq();  }
    }

	/// <summary>
	/// Six-column record alternating ints and strings: ChapterID 0, ChapterName 1, AreaID 2,
	/// PrefabName 3, EnableDrag 4, AudioName 5.
	/// </summary>
	public class SceneCfg : ITDStruct
    {
        private int m_chapterID;
        private string m_chapterName;
        private int m_areaID;
        private string m_PrefabName;
        /// <summary>
        /// Raw int from column 4 rather than a bool; Init leaves the meaning of its values to
        /// readers.
        /// </summary>
        private int m_EnableDrag;
        private string m_AudioName;

        public int ChapterID { get { return m_chapterID; } }
        public string ChapterName { get { return m_chapterName; } }
        public int AreaID { get { return m_areaID; } }
        public string PrefabName { get { return m_PrefabName; } }
        public int EnableDrag { get { return m_EnableDrag; } }
        public string AudioName { get { return m_AudioName; } }

        /// <summary>
        /// Column order alternates int and string, so each index must line up with the accessor
        /// chosen for it here.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_chapterID = row.GetField(0).GetInt();
            m_chapterName = row.GetField(1).GetString();
            m_areaID = row.GetField(2).GetInt();
            m_PrefabName = row.GetField(3).GetString();
            m_EnableDrag = row.GetField(4).GetInt();
            m_AudioName = row.GetField(5).GetString();
        }

        public ITDStruct Create() { return new SceneCfg();  }
    }

	/// <summary>
	/// Seventeen-column record, indices 0 through 16, mixing a short id, ints, a float array, three
	/// int arrays and strings.
	/// </summary>
	public class SceneInstanceCfg : ITDStruct
    {
        /// <summary>
        /// Read with GetShort, so ids are limited to the 16-bit signed range, -32768 to 32767.
        /// </summary>
        private short m_Id;
        private string m_name;
        private int m_TemplateId;
        private int m_AttachmentType;
        private int m_InstanceType;
        private int m_OwnerDotChapterId;
        private int m_OwnerDotInnerId;
        /// <summary>
        /// From column 7 by GetFloatArr; Init does not check its length, so code treating it as a
        /// coordinate must handle arrays shorter than it expects.
        /// </summary>
        private float[] m_RelCoord;
        private int m_Rot;
        /// <summary>
        /// Three separate int arrays come from columns 9, 10 and 12; column 11, CreateOnLoad, sits
        /// between them, so the lists are not on consecutive indices.
        /// </summary>
        private int[] m_TriggerList;
        private int[] m_GlobalTriggerList;
        private int m_CreateOnLoad;
        private int[] m_ConflictTriggerList;
        /// <summary>
        /// A single string from column 13; unlike the int array lists beside it, no splitting into
        /// elements happens in Init.
        /// </summary>
        private string m_ConflictOptionList;
        private string m_ConflictImage;
        private string m_ConflictDialog;
        private int m_branch_task;

        public short Id { get { return m_Id; } }
        public string Name { get { return m_name; } }
        public int TemplateId { get { return m_TemplateId; } }
        public int AttachmentType { get { return m_AttachmentType; } }
        public int InstanceType { get { return m_InstanceType; } }
        public int OwnerDotChapterId { get { return m_OwnerDotChapterId; } }
        public int OwnerDotInnerId { get { return m_OwnerDotInnerId; } }
        public float[] RelCoord { get { return m_RelCoord; } }
        public int Rot { get { return m_Rot; } }
        public int[] TriggerList { get { return m_TriggerList; } }
        public int[] GlobalTriggerList { get { return m_GlobalTriggerList; } }
        public int CreateOnLoad { get { return m_CreateOnLoad; } }
        public int[] ConflictTriggerList { get { return m_ConflictTriggerList; } }
        public string ConflictOptionList { get { return m_ConflictOptionList; } }
        public string ConflictImage { get { return m_ConflictImage; } }
        public string ConflictDialog { get { return m_ConflictDialog; } }
        public int Branch_task { get { return m_branch_task; } }

        /// <summary>
        /// Positional copy of columns 0 to 16 with five different accessors; each index must match
        /// both the column order and the kind of value in that column.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_Id = row.GetField(0).GetShort();
            m_name = row.GetField(1).GetString();
            m_TemplateId = row.GetField(2).GetInt();
            m_AttachmentType = row.GetField(3).GetInt();
            m_InstanceType = row.GetField(4).GetInt();
            m_OwnerDotChapterId = row.GetField(5).GetInt();
            m_OwnerDotInnerId = row.GetField(6).GetInt();
            m_RelCoord = row.GetField(7).GetFloatArr();
            m_Rot = row.GetField(8).GetInt();
            m_TriggerList = row.GetField(9).GetIntArr();
            m_GlobalTriggerList = row.GetField(10).GetIntArr();
            m_CreateOnLoad = row.GetField(11).GetInt();
            m_ConflictTriggerList = row.GetField(12).GetIntArr();
            m_ConflictOptionList = row.GetField(13).GetString();
            m_ConflictImage = row.GetField(14).GetString();
            m_ConflictDialog = row.GetField(15).GetString();
            m_branch_task = row.GetField(16).GetInt();
        }

        /// <summary>
        /// Returns a new SceneInstanceCfg with a zero short id and null arrays until Init.
        /// </summary>
        public ITDStruct Create() { return new SceneInstanceCfg();  }
    }

	/// <summary>
	/// Nine-column record: short id at 0, three ints at 1 to 3, a string parameter at 4, a float
	/// array at 5, an int and a string at 6 and 7, and an int array at 8.
	/// </summary>
	public class SceneNodeCfg : ITDStruct
    {
        private short m_id;
        private int m_ChapterId;
        private int m_InnerId;
        private int m_NodeType;
        private string m_TypeParam;
        /// <summary>
        /// From column 5 via GetFloatArr, read the same way as RelCoord in SceneInstanceCfg and
        /// equally unchecked in length.
        /// </summary>
        private float[] m_Coord;
        private int m_LockTipType;
        /// <summary>
        /// Kept as an unparsed string from column 7, as is m_TypeParam from column 4.
        /// </summary>
        private string m_LockTipParam;
        private int[] m_TriggerList;

        public short Id { get { return m_id; } }
        public int ChapterId { get { return m_ChapterId; } }
        public int InnerId { get { return m_InnerId; } }
        public int NodeType { get { return m_NodeType; } }
        public string TypeParam { get { return m_TypeParam; } }
        public float[] Coord { get { return m_Coord; } }
        public int LockTipType { get { return m_LockTipType; } }
        public string LockTipParam { get { return m_LockTipParam; } }
        public int[] TriggerList { get { return m_TriggerList; } }

        /// <summary>
        /// Reads columns 0 to 8 in field order; the short id at column 0 is limited to -32768 to
        /// 32767.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_id = row.GetField(0).GetShort();
            m_ChapterId = row.GetField(1).GetInt();
            m_InnerId = row.GetField(2).GetInt();
            m_NodeType = row.GetField(3).GetInt();
            m_TypeParam = row.GetField(4).GetString();
            m_Coord = row.GetField(5).GetFloatArr();
            m_LockTipType = row.GetField(6).GetInt();
            m_LockTipParam = row.GetField(7).GetString();
            m_TriggerList = row.GetField(8).GetIntArr();
        }

        public ITDStruct Create() { return new SceneNodeCfg();  }
    }

	/// <summary>
	/// Eight-column record: short id at 0 and seven ints at 1 to 7.
	/// </summary>
	public class SceneNodeLineCfg : ITDStruct
    {
        private short m_id;
        private int m_ChapterId;
        private int m_SrcDotId;
        private int m_DstChapterId;
        private int m_DstInnerDotId;
        private int m_LockType;
        /// <summary>
        /// An int here, unlike the string parameters of SceneNodeCfg, so column 6 must hold a
        /// single integer value for GetInt.
        /// </summary>
        private int m_LockParam;
        private int m_ConnectionType;

        public short Id { get { return m_id; } }
        public int ChapterId { get { return m_ChapterId; } }
        public int SrcDotId { get { return m_SrcDotId; } }
        public int DstChapterId { get { return m_DstChapterId; } }
        public int DstInnerDotId { get { return m_DstInnerDotId; } }
        public int LockType { get { return m_LockType; } }
        public int LockParam { get { return m_LockParam; } }
        public int ConnectionType { get { return m_ConnectionType; } }

        /// <summary>
        /// Straight positional copy; Init does not check that the source and destination ids point
        /// to existing records.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_id = row.GetField(0).GetShort();
            m_ChapterId = row.GetField(1).GetInt();
            m_SrcDotId = row.GetField(2).GetInt();
            m_DstChapterId = row.GetField(3).GetInt();
            m_DstInnerDotId = row.GetField(4).GetInt();
            m_LockType = row.GetField(5).GetInt();
            m_LockParam = row.GetField(6).GetInt();
            m_ConnectionType = row.GetField(7).GetInt();
        }

        public ITDStruct Create() { return new SceneNodeLineCfg();  }
    }

	/// <summary>
	/// Eleven-column record: short TemplateId at 0, Name at 1, then two groups of four columns with
	/// the same types (int, string, string, string) at 2 to 5 and 6 to 9, and Qipao at 10.
	/// </summary>
	public class SceneTemplateCfg : ITDStruct
    {
        private short m_TemplateId;
        private string m_Name;
        private int m_CueType;
        private string m_ModelPath;
        private string m_FxPath;
        private string m_ActPath;
        /// <summary>
        /// Start of the second group, read with the same accessors as the first group at columns 2
        /// to 5; the two groups are stored independently.
        /// </summary>
        private int m_CueType2;
        private string m_ModelPath2;
        private string m_FxPath2;
        private string m_ActPath2;
        private string m_qipao;

        public short TemplateId { get { return m_TemplateId; } }
        public string Name { get { return m_Name; } }
        public int CueType { get { return m_CueType; } }
        public string ModelPath { get { return m_ModelPath; } }
        public string FxPath { get { return m_FxPath; } }
        public string ActPath { get { return m_ActPath; } }
        public int CueType2 { get { return m_CueType2; } }
        public string ModelPath2 { get { return m_ModelPath2; } }
        public string FxPath2 { get { return m_FxPath2; } }
        public string ActPath2 { get { return m_ActPath2; } }
        public string Qipao { get { return m_qipao; } }

        /// <summary>
        /// Swapping the two four-column groups in the data would swap the plain and suffixed
        /// properties without any type mismatch, since both groups share the same accessor
        /// sequence.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_TemplateId = row.GetField(0).GetShort();
            m_Name = row.GetField(1).GetString();
            m_CueType = row.GetField(2).GetInt();
            m_ModelPath = row.GetField(3).GetString();
            m_FxPath = row.GetField(4).GetString();
            m_ActPath = row.GetField(5).GetString();
            m_CueType2 = row.GetField(6).GetInt();
            m_ModelPath2 = row.GetField(7).GetString();
            m_FxPath2 = row.GetField(8).GetString();
            m_ActPath2 = row.GetField(9).GetString();
            m_qipao = row.GetField(10).GetString();
        }

        public ITDStruct Create() { return new SceneTemplateCfg();  }
    }

	/// <summary>
	/// Two-column record: an int type at column 0 and an icon string at column 1.
	/// </summary>
	public class Score : ITDStruct
    {
        private int m_score_type;
        private string m_score_icon;

        public int Score_type { get { return m_score_type; } }
        public string Score_icon { get { return m_score_icon; } }

        public void Init(TD.Row row)
        {
            m_score_type = row.GetField(0).GetInt();
            m_score_icon = row.GetField(1).GetString();
        }

        public ITDStruct Create() { return new Score();  }
    }

	/// <summary>
	/// Fourteen-column record, indices 0 through 13, mixing ints and strings.
	/// </summary>
	public class Shop : ITDStruct
    {
        private int m_id;
        private int m_shop_id;
        private int m_rank;
        private string m_name;
        /// <summary>
        /// A single string from column 4; unlike Partner's column 9 it is not parsed into a
        /// dictionary, so any structure inside it is left to the reader.
        /// </summary>
        private string m_goods;
        private int m_quality;
        private string m_icon;
        /// <summary>
        /// Cost, Show_price and Price come from columns 7, 8 and 9; Init copies each separately and
        /// enforces no relation between them.
        /// </summary>
        private int m_cost;
        private int m_show_price;
        private int m_price;
        private string m_description;
        /// <summary>
        /// Kept as a string from column 11, not an int like m_id.
        /// </summary>
        private string m_skuid;
        private string m_product_name;
        private int m_cost_money;

        public int Id { get { return m_id; } }
        public int Shop_id { get { return m_shop_id; } }
        public int Rank { get { return m_rank; } }
        public string Name { get { return m_name; } }
        public string Goods { get { return m_goods; } }
        public int Quality { get { return m_quality; } }
        public string Icon { get { return m_icon; } }
        public int Cost { get { return m_cost; } }
        public int Show_price { get { return m_show_price; } }
        public int Price { get { return m_price; } }
        public string Description { get { return m_description; } }
        public string Skuid { get { return m_skuid; } }
        public string Product_name { get { return m_product_name; } }
        public int Cost_money { get { return m_cost_money; } }

        /// <summary>
        /// Each of the fourteen columns is read once in index order; a missing or shifted column
        /// moves every later value into the wrong field.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_shop_id = row.GetField(1).GetInt();
            m_rank = row.GetField(2).GetInt();
            m_name = row.GetField(3).GetString();
            m_goods = row.GetField(4).GetString();
            m_quality = row.GetField(5).GetInt();
            m_icon = row.GetField(6).GetString();
            m_cost = row.GetField(7).GetInt();
            m_show_price = row.GetField(8).GetInt();
            m_price = row.GetField(9).GetInt();
            m_description = row.GetField(10).GetString();
            m_skuid = row.GetField(11).GetString();
            m_product_name = row.GetField(12).GetString();
            m_cost_money = row.GetField(13).GetInt();
        }

        public ITDStruct Create() { return new Shop();  }
    }

	/// <summary>
	/// Single int from column 0, exposed as Version.
	/// </summary>
	public class ShopVersion : ITDStruct
    {
        private int m_version;

        public int Version { get { return m_version; } }

        public void Init(TD.Row row)
        {
            m_version = row.GetField(0).GetInt();
        }

        public ITDStruct Create() { return new ShopVersion();  }
    }

	/// <summary>
	/// Single-field record: Id from column 0 only.
	/// </summary>
	public class Sign : ITDStruct
    {
        private int m_id;

        public int Id { get { return m_id; } }

        public void Init(TD.Row row)
        {
            m_id = row.GetField(0).GetInt();
        }

        public ITDStruct Create() { return new Sign();  }
    }

	/// <summary>
	/// Twenty-two-column record, indices 0 through 21, with four float fields at columns 7 to 10
	/// and three int arrays at 16, 20 and 21.
	/// </summary>
	public class Story : ITDStruct
    {
        private int m_id;
        private string m_name;
        private string m_lihui;
        private string m_emoji;
        private int m_pos;
        private string m_text;
        private string m_bg;
        /// <summary>
        /// Columns 7 to 10 are read with GetFloat, the only scalar float reads in this set of
        /// classes.
        /// </summary>
        private float m_speed;
        private float m_time;
        private float m_play_speed;
        private float m_cant_skip_time;
        private string m_sound;
        private string m_video;
        private string m_scree_shake;
        private string m_phone_shake;
        /// <summary>
        /// A single string from column 15, not split here.
        /// </summary>
        private string m_storys;
        /// <summary>
        /// An int array from column 16 despite the singular name, so Trigger_id may hold several
        /// values or none.
        /// </summary>
        private int[] m_trigger_id;
        private string m_camera_move;
        private string m_special;
        private string m_lihui_enter_type;
        /// <summary>
        /// Columns 20 and 21 both go through GetIntArr; Init does not check their lengths or make
        /// them match each other.
        /// </summary>
        private int[] m_rotation1;
        private int[] m_rotation2;

        public int Id { get { return m_id; } }
        public string Name { get { return m_name; } }
        public string Lihui { get { return m_lihui; } }
        public string Emoji { get { return m_emoji; } }
        public int Pos { get { return m_pos; } }
        public string Text { get { return m_text; } }
        public string Bg { get { return m_bg; } }
        public float Speed { get { return m_speed; } }
        public float Time { get { return m_time; } }
        public float Play_speed { get { return m_play_speed; } }
        public float Cant_skip_time { get { return m_cant_skip_time; } }
        public string Sound { get { return m_sound; } }
        public string Video { get { return m_video; } }
        public string Scree_shake { get { return m_scree_shake; } }
        public string Phone_shake { get { return m_phone_shake; } }
        public string Storys { get { return m_storys; } }
        public int[] Trigger_id { get { return m_trigger_id; } }
        public string Camera_move { get { return m_camera_move; } }
        public string Special { get { return m_special; } }
        public string Lihui_enter_type { get { return m_lihui_enter_type; } }
        public int[] Rotation1 { get { return m_rotation1; } }
        public int[] Rotation2 { get { return m_rotation2; } }

        /// <summary>
        /// Reads columns 0 through 21; with the string and float columns interleaved, each index
        /// must keep its accessor, so adding a column in the middle means renumbering every later
        /// GetField call.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_name = row.GetField(1).GetString();
            m_lihui = row.GetField(2).GetString();
            m_emoji = row.GetField(3).GetString();
            m_pos = row.GetField(4).GetInt();
            m_text = row.GetField(5).GetString();
            m_bg = row.GetField(6).GetString();
            m_speed = row.GetField(7).GetFloat();
            m_time = row.GetField(8).GetFloat();
            m_play_speed = row.GetField(9).GetFloat();
            m_cant_skip_time = row.GetField(10).GetFloat();
            m_sound = row.GetField(11).GetString();
            m_video = row.GetField(12).GetString();
            m_scree_shake = row.GetField(13).GetString();
            m_phone_shake = row.GetField(14).GetString();
            m_storys = row.GetField(15).GetString();
            m_trigger_id = row.GetField(16).GetIntArr();
            m_camera_move = row.GetField(17).GetString();
            m_special = row.GetField(18).GetString();
            m_lihui_enter_type = row.GetField(19).GetString();
            m_rotation1 = row.GetField(20).GetIntArr();
            m_rotation2 = row.GetField(21).GetIntArr();
        }

        public ITDStruct Create() { return new Story();  }
    }

	/// <summary>
	/// Two-column record: Fsm_id at column 0 and Fsm_name at column 1.
	/// </summary>
	public class StoryFsm : ITDStruct
    {
        private int m_fsm_id;
        private string m_fsm_name;

        public int Fsm_id { get { return m_fsm_id; } }
        public string Fsm_name { get { return m_fsm_name; } }

        public void Init(TD.Row row)
        {
            m_fsm_id = row.GetField(0).GetInt();
            m_fsm_name = row.GetField(1).GetString();
        }

        public ITDStruct Create() { return new StoryFsm();  }
    }

	/// <summary>
	/// Eight-column record: Id at 0, then three int and string pairs at columns 1 and 2, 3 and 4, 5
	/// and 6, and Anima at 7.
	/// </summary>
	public class SystemActive : ITDStruct
    {
        private int m_id;
        private int m_condition1;
        private string m_para1;
        private int m_condition2;
        private string m_para2;
        private int m_condition3;
        private string m_para3;
        private int m_anima;

        public int Id { get { return m_id; } }
        public int Condition1 { get { return m_condition1; } }
        public string Para1 { get { return m_para1; } }
        public int Condition2 { get { return m_condition2; } }
        public string Para2 { get { return m_para2; } }
        public int Condition3 { get { return m_condition3; } }
        public string Para3 { get { return m_para3; } }
        public int Anima { get { return m_anima; } }

        /// <summary>
        /// The pairs are read in alternating int and string order, so columns 1, 3 and 5 must hold
        /// integers and columns 2, 4 and 6 are kept as raw strings.
        /// </summary>
        public void Init(TD.Row row)
        {
            m_id = row.GetField(0).GetInt();
            m_condition1 = row.GetField(1).GetInt();
            m_para1 = row.GetField(2).GetString();
            m_condition2 = row.GetField(3).GetInt();
            m_para2 = row.GetField(4).GetString();
            m_condition3 = row.GetField(5).GetInt();
            m_para3 = row.GetField(6).GetString();
            m_anima = row.GetField(7).GetInt();
        }

        /// <summary>
        /// Returns a new SystemActive with all three pairs at their defaults until Init fills them.
        /// </summary>
        public ITDStruct Create() { return new SystemActive();  }
    }
}
