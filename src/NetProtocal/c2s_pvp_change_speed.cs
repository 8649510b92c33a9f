/*
 * Sends the chosen battle speed as one int under tag 1, read and written by protobuf-net.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to change the battle speed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_pvp_change_speed")]
    public class c2s_pvp_change_speed : global::ProtoBuf.IExtensible
    {
        public c2s_pvp_change_speed() {}

        private int _speed;
        /// <summary>
        /// The value is sent as is, with no range check here. A speed of 0 equals the DefaultValue
        /// and is omitted, giving an empty message body.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int speed
        {
            get { return _speed; }
            set { _speed = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
