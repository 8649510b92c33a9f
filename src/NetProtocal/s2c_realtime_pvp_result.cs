/*
 * Carries the three parts of a score match battle's score from server to client as a protobuf-net
 * message. The numbers 1 to 3 are the wire tags, so changing one breaks decoding against the other
 * side. Each part is optional: a zero is not written, and a part missing from the message reads
 * back as 0.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Score gained in a score match battle, by part.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_realtime_pvp_result")]
    public class s2c_realtime_pvp_result : global::ProtoBuf.IExtensible
    {
        public s2c_realtime_pvp_result() {}

        private int _base_score;
        /// <summary>
        /// TwosComplement is a plain varint, so a negative part still decodes correctly but takes
        /// ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"base_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int base_score
        {
            get { return _base_score; }
            set { _base_score = value; }
        }
        private int _seq_score;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"seq_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int seq_score
        {
            get { return _seq_score; }
            set { _seq_score = value; }
        }
        private int _win_seq_score;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"win_seq_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int win_seq_score
        {
            get { return _win_seq_score; }
            set { _win_seq_score = value; }
        }
        /// <summary>
        /// Holds any fields whose tags this class does not know, so they survive a decode and
        /// re-encode.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
