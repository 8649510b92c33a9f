/*
 * Sends the id of the recorded battle to replay as a long under tag 1.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to replay a recorded battle.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_pvp_record")]
    public class c2s_pvp_record : global::ProtoBuf.IExtensible
    {
        public c2s_pvp_record() {}

        private long _reocord_id;
        /// <summary>
        /// The wire name is reocord_id, spelled as here. Binary protobuf encoding uses only the tag
        /// number, so the spelling matters only where names are compared. An id of 0 is omitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reocord_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long reocord_id
        {
            get { return _reocord_id; }
            set { _reocord_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
