/*
 * Returns a stored battle to the client: an int result beside an optional c_battle_info, packed
 * into one protobuf-net message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// The recorded battle; result 0 means it was not found.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_pvp_record")]
    public class s2c_pvp_record : global::ProtoBuf.IExtensible
    {
        public s2c_pvp_record() {}

        /// <summary>
        /// Zero is both the default and the not-found value, so an empty message decodes as not
        /// found.
        /// </summary>
        private int _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// A null battle_info is not written and reads back as null, so readers should check it
        /// whatever result says.
        /// </summary>
        private c_battle_info _battle_info;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battle_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public c_battle_info battle_info
        {
            get { return _battle_info; }
            set { _battle_info = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
