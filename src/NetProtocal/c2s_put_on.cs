/*
 * Asks the server to put one partner into one training slot. protobuf-net writes the slot as tag 1
 * and the partner's unique id as tag 2.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to place a partner in a training slot.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_put_on")]
    public class c2s_put_on : global::ProtoBuf.IExtensible
    {
        public c2s_put_on() {}

        private int _pos;
        /// <summary>
        /// A pos of 0 equals the DefaultValue, so it is left off the wire and the receiver falls
        /// back to 0 for tag 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private long _partner_unique_id;
        /// <summary>
        /// A long partner id, matching the type of the partner ids used by the other partner
        /// requests.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"partner_unique_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long partner_unique_id
        {
            get { return _partner_unique_id; }
            set { _partner_unique_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
