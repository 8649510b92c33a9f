/*
 * Declares a protobuf-net message holding one required int32 rob_times at tag 1 and an extension
 * store for unknown fields.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_mcity_refresh_rob_times")]
    public class s2c_mcity_refresh_rob_times : global::ProtoBuf.IExtensible
    {
        public s2c_mcity_refresh_rob_times() {}
        
        private int _rob_times;
        /// <summary>
        /// Required, so a value of 0 is still written as key 0x08 followed by a zero byte instead
        /// of being omitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rob_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rob_times
        {
            get { return _rob_times; }
            set { _rob_times = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
