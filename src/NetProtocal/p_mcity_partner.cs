/*
 * Declares a protobuf-net message holding two required int32 values, a partner id at tag 1 and a
 * skin at tag 2; p_mcity_rob carries a list of these.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_mcity_partner")]
    public class p_mcity_partner : global::ProtoBuf.IExtensible
    {
        public p_mcity_partner() {}
        
        private int _partner_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"partner_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int partner_id
        {
            get { return _partner_id; }
            set { _partner_id = value; }
        }
        private int _skin;
        /// <summary>
        /// Both members are required, so each entry always encodes both keys; a partner id of 5 and
        /// a skin of 0 give the bytes 08 05 10 00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"skin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int skin
        {
            get { return _skin; }
            set { _skin = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
