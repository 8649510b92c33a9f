/*
 * Describes a server notice carrying one int skin_id under tag 1, serialized by protobuf-net from
 * its attributes.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// A partner skin the player has gained.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_partner_add_skin")]
    public class s2c_partner_add_skin : global::ProtoBuf.IExtensible
    {
        public s2c_partner_add_skin() {}

        private int _skin_id;
        /// <summary>
        /// skin_id defaults to 0, so a zero id is never put on the wire, and a notice without tag 1
        /// reads as skin_id 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"skin_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int skin_id
        {
            get { return _skin_id; }
            set { _skin_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
