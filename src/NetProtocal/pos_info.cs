/*
 * Defines the protobuf-net contract for one arena shop slot: the product, its state, score type
 * and count, under tags 1 to 4.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProtocal
{
    [Serializable, ProtoContract(Name = "pos_info")]
    public class pos_info : IExtensible
    {
        private p_reward_msg _product;
        [ProtoMember(1, IsRequired = true, Name = "product", DataFormat = DataFormat.Default)]
        public p_reward_msg product
        {
            get { return _product; }
            set { _product = value; }
        }

        /// <summary>
        /// Defaults to 0; ArenaProxy sets it to 1 after a successful purchase of this slot.
        /// </summary>
        private int _state;
        [ProtoMember(2, IsRequired = false, Name = "state", DataFormat = DataFormat.TwosComplement), DefaultValue(0)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Has no tag, so it is never serialized; ArenaProxy.SetGoodsPos fills it with a 1-based
        /// index after each shop load.
        /// </summary>
        public int pos;

        private int _score_type;
        [ProtoMember(3, IsRequired = true, Name = "score_type", DataFormat = DataFormat.TwosComplement)]
        public int score_type
        {
            get { return _score_type; }
            set { _score_type = value; }
        }

        private int _num;
        [ProtoMember(4, IsRequired = true, Name = "num", DataFormat = DataFormat.TwosComplement)]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
