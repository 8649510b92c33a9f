/*
 * Declares a protobuf-net message with two optional int32 fields, cur_production at tag 1 and
 * last_production_time at tag 2, each defaulting to 0.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_mcity_build_info")]
    public class s2c_get_mcity_build_info : global::ProtoBuf.IExtensible
    {
        public s2c_get_mcity_build_info() {}
        
        private int _cur_production;
        /// <summary>
        /// A value of 0 is skipped on write because it equals the DefaultValue, so a message where
        /// both fields are 0 serializes to zero bytes and reads back as 0 and 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cur_production", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int cur_production
        {
            get { return _cur_production; }
            set { _cur_production = value; }
        }
        private int _last_production_time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"last_production_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int last_production_time
        {
            get { return _last_production_time; }
            set { _last_production_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
