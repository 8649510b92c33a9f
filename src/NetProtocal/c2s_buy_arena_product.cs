/*
 * Asks to buy the arena shop goods at one position, sent as a single varint field in a
 * protobuf-net message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to buy the arena shop goods at a position (from 1).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_buy_arena_product")]
    public class c2s_buy_arena_product : global::ProtoBuf.IExtensible
    {
        public c2s_buy_arena_product() {}

        /// <summary>
        /// Positions count from 1. 0 is the DefaultValue and is omitted on the wire, so a message
        /// with pos left unset arrives as 0.
        /// </summary>
        private int _pos;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
