/*
 * A protobuf-net message carrying one dungeon's state. It has a required type id, time and
 * challenge count, and optional position, formation and purchase count that default to 1, null and
 * 0. mGroupType has no ProtoMember attribute, so it never travels on the wire. It exists only in
 * memory, and the formation panel reads it to choose its mode.
 */
using System;
using System.ComponentModel;

namespace NetProtocal
{
    [global::ProtoBuf.ProtoContract(Name=@"p_dungeon_info")]
    [Serializable]
    public class p_dungeon_info : global::ProtoBuf.IExtensible
    {
        public ui_dungeon_change_GroupType mGroupType;
        private int _type_id;
        private p_time _time;
        /// <summary>
        /// _pos starts at 1 to match its DefaultValue(1). protobuf-net leaves out an optional
        /// member that equals its declared default when writing, so a pos of 1 is not sent, and a
        /// missing pos reads back as 1.
        /// </summary>
        private int _pos = 1;
        private p_formation _formation = null;
        private int _buy_count = 0;
        private int _challenge_count;
        /// <summary>
        /// Holds any received fields that no member here maps to. GetExtensionObject creates it on
        /// demand when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type_id
        {
            get { return _type_id; }
            set { _type_id = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public p_time time
        {
            get { return _time; }
            set { _time = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(1)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(p_formation))]
        public p_formation formation
        {
            get { return _formation; }
            set { _formation = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"buy_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buy_count
        {
            get { return _buy_count; }
            set { _buy_count = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"challenge_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int challenge_count
        {
            get { return _challenge_count; }
            set { _challenge_count = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
