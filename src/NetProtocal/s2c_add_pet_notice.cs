/*
 * Server-to-client message that carries one pet record under protobuf tag 1. Protobuf-net builds
 * it with the empty constructor and fills pet_info through the property setter.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// A soul pet the player has gained.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_add_pet_notice")]
    public class s2c_add_pet_notice : global::ProtoBuf.IExtensible
    {
        public s2c_add_pet_notice() {}

        /// <summary>
        /// Stays null when tag 1 is absent from the payload, so a reader that gets no tag 1 sees
        /// null here. A null value is not written on serialization.
        /// </summary>
        private p_pet _pet_info;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pet_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public p_pet pet_info
        {
            get { return _pet_info; }
            set { _pet_info = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
