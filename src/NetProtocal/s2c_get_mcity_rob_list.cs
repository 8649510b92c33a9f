/*
 * Declares a protobuf-net reply made of an e_code at tag 1 that defaults to ok, a repeated list of
 * p_mcity_rob entries at tag 2 and an optional int32 next_refresh_left_time at tag 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_mcity_rob_list")]
    public class s2c_get_mcity_rob_list : global::ProtoBuf.IExtensible
    {
        public s2c_get_mcity_rob_list() {}
        
        /// <summary>
        /// An enum is sent as its integer varint; because the default is ok, an ok code is left off
        /// the wire, and a reader that gets no tag 1 reports ok.
        /// </summary>
        private e_code _code = NetProtocal.e_code.ok;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        private List<p_mcity_rob> _rob_list = new List<p_mcity_rob>();
        /// <summary>
        /// Entries are written as one tag 2 message apiece, so zero entries write nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"rob_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_mcity_rob> rob_list
        {
            get { return _rob_list; }
            set { _rob_list = value; }
        }
        private int _next_refresh_left_time;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"next_refresh_left_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int next_refresh_left_time
        {
            get { return _next_refresh_left_time; }
            set { _next_refresh_left_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
