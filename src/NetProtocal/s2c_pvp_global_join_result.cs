/*
 * Message s2c_pvp_global_join_result holding a required int result and an optional int srv_pvp_id.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"s2c_pvp_global_join_result")]
    public class s2c_pvp_global_join_result : global::ProtoBuf.IExtensible
    {
        public s2c_pvp_global_join_result() {}
        /// <summary>
        /// result is a plain int with no codes defined in this class. Because the field is
        /// required, 0 is still written.
        /// </summary>
        private int _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Omitted when 0 and read back as 0 when absent, so a missing id and an id of 0 look the
        /// same. A value of 25 encodes as bytes 10 19.
        /// </summary>
        private int _srv_pvp_id = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"srv_pvp_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int srv_pvp_id
        {
            get { return _srv_pvp_id; }
            set { _srv_pvp_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
