/*
 * Reply with one int count at tag 1, encoded as a varint and skipped when it is 0.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Number of energy purchases made today.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_buy_energy_count")]
    public class s2c_get_buy_energy_count : global::ProtoBuf.IExtensible
    {
        public s2c_get_buy_energy_count() {}

        /// <summary>
        /// Zero is the default, so a count of 0 sends no bytes for this field and an empty payload
        /// decodes as 0. A count of 3 is written as one tag byte and one value byte.
        /// </summary>
        private int _buy_count;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buy_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int buy_count
        {
            get { return _buy_count; }
            set { _buy_count = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
