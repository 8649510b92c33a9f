/*
 * Nested optionally as c_battle_info.pvp_result, it combines a string srv_pvp_id, an e_pvp_result
 * enum value and an int winner, all required.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    //pvp战斗的结果
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"c_pvp_result")]
    public class c_pvp_result : global::ProtoBuf.IExtensible
    {
        public c_pvp_result() {}
        /// <summary>
        /// A string here, while s2c_pvp_global_join_result.srv_pvp_id is an int, so moving the
        /// value between them needs a conversion.
        /// </summary>
        private string _srv_pvp_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"srv_pvp_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string srv_pvp_id
        {
            get { return _srv_pvp_id; }
            set { _srv_pvp_id = value; }
        }
        /// <summary>
        /// The enum is written as a varint of its underlying value, so each member's numeric value
        /// fixes its wire form.
        /// </summary>
        private e_pvp_result _result;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public e_pvp_result result
        {
            get { return _result; }
            set { _result = value; }
        }
        private int _winner;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"winner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int winner
        {
            get { return _winner; }
            set { _winner = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
