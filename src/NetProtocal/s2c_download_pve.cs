/*
 * Carries story-thread progress as six varint fields: tag 1 for the main thread, tags 2 to 5 for
 * four branch threads, and tag 6 as a repeated list of global entries. A scalar field equal to 0
 * is left out when serialized. A record with every thread at 0 and no global entries therefore
 * encodes to an empty payload. Protobuf-net fills the fields through their setters after the empty
 * constructor runs.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Progress of the story trigger threads: the main thread, four branches and the global list.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_download_pve")]
    public class s2c_download_pve : global::ProtoBuf.IExtensible
    {
        public s2c_download_pve() {}

        /// <summary>
        /// Progress of the main thread. It reads 0 both when unset and when sent as 0.
        /// </summary>
        private int _main;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"main", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int main
        {
            get { return _main; }
            set { _main = value; }
        }
        /// <summary>
        /// Tags 2 through 5 follow the same rule as main. Each of the four branch fields defaults
        /// to 0 and is decoded independently.
        /// </summary>
        private int _branch1;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"branch1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int branch1
        {
            get { return _branch1; }
            set { _branch1 = value; }
        }
        private int _branch2;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"branch2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int branch2
        {
            get { return _branch2; }
            set { _branch2 = value; }
        }
        private int _branch3;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"branch3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int branch3
        {
            get { return _branch3; }
            set { _branch3 = value; }
        }
        private int _branch4;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"branch4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int branch4
        {
            get { return _branch4; }
            set { _branch4 = value; }
        }
        /// <summary>
        /// Repeated int field that is not packed, so each entry is its own tag 6 varint. Order and
        /// duplicates are kept as received, and the list is empty rather than null on a new
        /// instance.
        /// </summary>
        private List<int> _global = new List<int>();
        [global::ProtoBuf.ProtoMember(6, Name=@"global", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> global
        {
            get { return _global; }
            set { _global = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
