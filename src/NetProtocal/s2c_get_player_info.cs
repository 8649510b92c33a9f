/*
 * Describes the server reply with a player's base values under tags 1 to 15, serialized by
 * protobuf-net from the attributes. Scalars are optional with a default of 0 or an empty string,
 * so default values are left off the wire and absent ones read back as the default. The five list
 * fields repeat unpacked and start empty. Ids use long, counters use int, and the int lists carry
 * one varint entry per element.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// The player's base data, sent after login and cached locally.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_player_info")]
    public class s2c_get_player_info : global::ProtoBuf.IExtensible
    {
        public s2c_get_player_info() {}

        private long _id;
        /// <summary>
        /// id is a 64-bit long sent as a varint; 0 is the default and is not written, so a reply
        /// without tag 1 yields id 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _nickname = string.Empty;
        /// <summary>
        /// nickname starts as an empty string instead of null, so a missing tag 2 still gives a
        /// usable string.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string nickname
        {
            get { return _nickname; }
            set { _nickname = value; }
        }
        private int _gold;
        /// <summary>
        /// gold, exp, energy and lingshi are 32-bit ints: a value above 2147483647 can't fit, and a
        /// negative one costs ten bytes under TwosComplement.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int gold
        {
            get { return _gold; }
            set { _gold = value; }
        }
        private int _exp;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        private int _energy;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int energy
        {
            get { return _energy; }
            set { _energy = value; }
        }
        private int _lingshi;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"lingshi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int lingshi
        {
            get { return _lingshi; }
            set { _lingshi = value; }
        }
        private int _major_id;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"major_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int major_id
        {
            get { return _major_id; }
            set { _major_id = value; }
        }
        private int _major_skill_template_id;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"major_skill_template_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int major_skill_template_id
        {
            get { return _major_skill_template_id; }
            set { _major_skill_template_id = value; }
        }
        private List<int> _major_skin_list = new List<int>();
        /// <summary>
        /// major_skin_list repeats without packing, so each int is written with its own tag 9
        /// header; three skins take three tag-and-varint pairs.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, Name=@"major_skin_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> major_skin_list
        {
            get { return _major_skin_list; }
            set { _major_skin_list = value; }
        }
        /// <summary>
        /// Config ids of every partner the player has ever owned.
        /// </summary>
        private List<int> _partner_id_list = new List<int>();
        /// <summary>
        /// partner_id_list and partner_skin_list use the same unpacked layout under tags 10 and 11;
        /// an empty list writes nothing and reads back empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name=@"partner_id_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> partner_id_list
        {
            get { return _partner_id_list; }
            set { _partner_id_list = value; }
        }
        private List<int> _partner_skin_list = new List<int>();
        [global::ProtoBuf.ProtoMember(11, Name=@"partner_skin_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> partner_skin_list
        {
            get { return _partner_skin_list; }
            set { _partner_skin_list = value; }
        }
        private long _pet_unique_id;
        /// <summary>
        /// pet_unique_id is a long like id, and 0 is its default, so a reply can't distinguish a
        /// sent 0 from a missing tag 12.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"pet_unique_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long pet_unique_id
        {
            get { return _pet_unique_id; }
            set { _pet_unique_id = value; }
        }
        private List<p_score> _score_list = new List<p_score>();
        /// <summary>
        /// score_list holds nested p_score messages, one length-delimited entry each under tag 13.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, Name=@"score_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_score> score_list
        {
            get { return _score_list; }
            set { _score_list = value; }
        }
        private int _spell;
        /// <summary>
        /// spell and super_spell follow the same rule as the other ints: 0 is not written, and an
        /// absent field reads as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"spell", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int spell
        {
            get { return _spell; }
            set { _spell = value; }
        }
        private int _super_spell;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"super_spell", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int super_spell
        {
            get { return _super_spell; }
            set { _super_spell = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net keeps fields with tags the contract doesn't list in extensionObject, which
        /// is created only when createIfMissing is true, so those fields survive a read and
        /// re-write.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
