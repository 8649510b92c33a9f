/*
 * Request message c2s_get_realtime_pvp_rank carrying one optional int page, which protobuf-net
 * writes as field number 1.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"c2s_get_realtime_pvp_rank")]
    public class c2s_get_realtime_pvp_rank : global::ProtoBuf.IExtensible
    {
        public c2s_get_realtime_pvp_rank() {}
        /// <summary>
        /// The field initializer and DefaultValue both equal 1, so page 1 is left out on write and
        /// an absent field reads back as 1. Page 3, by contrast, goes out as bytes 08 03.
        /// </summary>
        private int _page = 1;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(1)]
        public int page
        {
            get { return _page; }
            set { _page = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
