/*
 * Message s2c_pvp_global_leav_result carrying a single required int result under tag 1.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"s2c_pvp_global_leav_result")]
    public class s2c_pvp_global_leav_result : global::ProtoBuf.IExtensible
    {
        public s2c_pvp_global_leav_result() {}
        /// <summary>
        /// Required, so 0 is written as bytes 08 00 rather than omitted. A negative code would take
        /// ten bytes.
        /// </summary>
        private int _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
