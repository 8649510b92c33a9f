/*
 * Sends the state of all red points in one protobuf-net message, as repeated field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// State of every red point.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_red_tip")]
    public class s2c_red_tip : global::ProtoBuf.IExtensible
    {
        public s2c_red_tip() {}

        /// <summary>
        /// Starts empty, so a message with no entries gives an empty list rather than null. Each
        /// p_red_tip received is appended in wire order.
        /// </summary>
        private List<p_red_tip> _red_tip_list = new List<p_red_tip>();
        [global::ProtoBuf.ProtoMember(1, Name=@"red_tip_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_red_tip> red_tip_list
        {
            get { return _red_tip_list; }
            set { _red_tip_list = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
