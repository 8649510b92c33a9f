/*
 * Holds one typed score as two int varints under tags 1 and 2; either field equal to 0 is omitted
 * and reads back as 0.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// One score balance of the player, keyed by score_type.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_score")]
    public class p_score : global::ProtoBuf.IExtensible
    {
        public p_score() {}

        private int _score_type;
        /// <summary>
        /// score_type is a raw int, not an enum, so any number passes through unchecked.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"score_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int score_type
        {
            get { return _score_type; }
            set { _score_type = value; }
        }
        private int _score;
        /// <summary>
        /// A negative score would be written as a ten-byte varint, because the format is
        /// TwosComplement rather than ZigZag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
