/*
 * Describes a server reply that pairs a list of p_train_pos slots under tag 1 with an int under
 * tag 2, both serialized by protobuf-net from the attributes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Training slots, and the server time at which double experience ends (0 when none).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_exp_train_info")]
    public class s2c_get_exp_train_info : global::ProtoBuf.IExtensible
    {
        public s2c_get_exp_train_info() {}

        private List<p_train_pos> _train_info = new List<p_train_pos>();
        /// <summary>
        /// Each slot is written as its own length-delimited entry; a reply with no slots sends no
        /// tag 1 at all, and the list stays empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"train_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_train_pos> train_info
        {
            get { return _train_info; }
            set { _train_info = value; }
        }
        private int _double_time;
        /// <summary>
        /// A double_time of 0 equals the default and is not written, so a missing tag 2 also reads
        /// as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"double_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int double_time
        {
            get { return _double_time; }
            set { _double_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
