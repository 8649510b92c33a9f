/*
 * Tells the client the applied battle speed through a protobuf-net message with one int.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// The battle speed the server applied.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_pvp_change_speed")]
    public class s2c_pvp_change_speed : global::ProtoBuf.IExtensible
    {
        public s2c_pvp_change_speed() {}

        /// <summary>
        /// No range is enforced here; a speed of zero equals DefaultValue, so it is omitted on the
        /// wire and an absent field reads back as zero.
        /// </summary>
        private int _speed;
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
