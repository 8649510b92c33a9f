/*
 * Asks to draw from one card pool. pool_id goes in field 1, and the draw count, one or ten, goes
 * as a draw_type enum in field 2 of a protobuf-net message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to draw cards from one pool, once or ten times.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_draw")]
    public class c2s_draw : global::ProtoBuf.IExtensible
    {
        public c2s_draw() {}

        private int _pool_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pool_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pool_id
        {
            get { return _pool_id; }
            set { _pool_id = value; }
        }
        /// <summary>
        /// The initializer and the DefaultValue are both draw_one, so a single draw is omitted on
        /// the wire and still reads back as draw_one. If the two ever differed, an omitted draw_one
        /// would arrive as the initializer's value.
        /// </summary>
        private draw_type _type = NetProtocal.draw_type.draw_one;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.draw_type.draw_one)]
        public draw_type type
        {
            get { return _type; }
            set { _type = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
