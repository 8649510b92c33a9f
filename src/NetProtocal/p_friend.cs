/*
 * Protobuf-net contract for one friend entry, with wire fields 1 to 6 exposed as properties over
 * private backing fields. The public fields mApplyCode and donateSort carry no ProtoMember
 * attribute, so they stay client-side and are not serialized. The lv and platform-string backing
 * fields start at the values named in their DefaultValue attributes.
 */
using System;
using ProtoBuf;

#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace NetProtocal
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"p_friend")]
    public class p_friend : IExtensible
    {
        /// <summary>
        /// Client-only result of an agree reply; FriendProxy holds it at -1 while the application
        /// is pending.
        /// </summary>
        public int mApplyCode = 0;
        //排序用
        public int  donateSort;
        /// <summary>
        /// _friend_id and _lv are sort keys in FriendProxy.SortFriendList by name, so renaming them
        /// changes the friend order.
        /// </summary>
        private long _friend_id;
        private string _nickname;
        private int _lv = 1;
        
        private string _pf_icon = "";
        private string _pf_name = "";
        private e_donate_state _donate_state;
        
        /// <summary>
        /// Required id used by FriendProxy to match apply replies, deletions and donate-state
        /// updates.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"friend_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long friend_id
        {
            get { return _friend_id; }
            set { _friend_id = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string nickname
        {
            get { return _nickname; }
            set { _nickname = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(1)]
        public int lv
        {
            get { return _lv; }
            set { _lv = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"pf_icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string pf_icon
        {
            get { return _pf_icon; }
            set { _pf_icon = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"pf_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string pf_name
        {
            get { return _pf_name; }
            set { _pf_name = value; }
        }
        /// <summary>
        /// FriendProxy maps this value to donateSort before each sort.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"donate_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(e_donate_state.default_donate)]
        public e_donate_state donate_state
        {
            get { return _donate_state; }
            set { _donate_state = value; }
        }

        private IExtension extensionObject;
        /// <summary>
        /// Returns protobuf-net's store for unknown fields, created on demand when createIfMissing
        /// is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
