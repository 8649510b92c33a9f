/*
 * Describes a server reply carrying a list of p_friend entries plus two int counters, all
 * serialized by protobuf-net from the attributes. The counters are optional with default 0, so a
 * zero is left off the wire and an absent counter reads back as 0.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Friend list, with today's remaining donations and the donations received.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_friend_list")]
    public class s2c_get_friend_list : global::ProtoBuf.IExtensible
    {
        public s2c_get_friend_list() {}

        private List<p_friend> _friend_list = new List<p_friend>();
        /// <summary>
        /// Tag 1 repeats unpacked, with one length-delimited p_friend per entry; an empty list
        /// costs no bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"friend_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_friend> friend_list
        {
            get { return _friend_list; }
            set { _friend_list = value; }
        }
        private int _left_donate_times;
        /// <summary>
        /// left_donate_times reads as 0 both when the server sent 0 and when it sent nothing, so
        /// the two cases look the same to the receiver.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"left_donate_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int left_donate_times
        {
            get { return _left_donate_times; }
            set { _left_donate_times = value; }
        }
        private int _receive_donate;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"receive_donate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int receive_donate
        {
            get { return _receive_donate; }
            set { _receive_donate = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
