/*
 * Protobuf contract for a server broadcast. It carries a bulletin type, a message id, a raw string
 * and a list of typed parameters. Content turns these into display text: types 1 to 3 format the
 * CommonMsgConfig template for id with each parameter rendered by its kind, type 4 uses str as is,
 * and any other type yields an empty string.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace NetProtocal
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"s2c_broadcast")]
    public class s2c_broadcast : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required field 1; its value is compared with the BulletinType values, and any other
        /// value gives empty Content.
        /// </summary>
        private int _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private int _id;
        /// <summary>
        /// Optional; missing on the wire leaves 0. For types 1 to 3 it is the key of the format
        /// template.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Defaults to empty; only type 4 displays it, and BulletinProxy compares param[0].str, not
        /// this field.
        /// </summary>
        private string _str = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"str", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string str
        {
            get { return _str; }
            set { _str = value; }
        }
        /// <summary>
        /// Initialised to an empty list so Count and indexing work even when no params arrive.
        /// </summary>
        private global::System.Collections.Generic.List<broadcast_param> _param = new global::System.Collections.Generic.List<broadcast_param>();
        [global::ProtoBuf.ProtoMember(4, Name = @"param", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<broadcast_param> param
        {
            get { return _param; }
            set { _param = value; }
        }

        public string Content
        {
            get
            {
                string content = string.Empty;
                switch (type)
                {
                    case (int)BulletinProxy.BulletinType.eSystem:
                    case (int)BulletinProxy.BulletinType.eCommon:
                    case (int)BulletinProxy.BulletinType.eActivity:
                        // The template uses numbered placeholders that take the rendered params in
                        // list order.
                        string tag = Singleton<CommonMsgConfig>.instance.GetString(id);
                        var paramList = new System.Collections.Generic.List<object>();
                        for (int i = 0; i < param.Count; ++i)
                        {
                            string tempStr = string.Empty;
                            // A param kind not handled below still adds an empty string, so later
                            // params keep their placeholder positions.
                            switch (param[i].type)
                            {
                                case e_broadcast_param_type.goods:
                                    // int.Parse throws FormatException if str is not an integer.
                                    int goodsId = int.Parse(param[i].str);
                                    TDStruct.Goods goods = Singleton<GoodsConfig>.instance.Get(goodsId);
                                    if (goods != null)
                                        tempStr = goods.Goods_name;
                                    else
                                        tempStr = Singleton<CommonMsgConfig>.instance.GetString(1092);
                                    break;

                                case e_broadcast_param_type.normal:
                                    tempStr = param[i].str;
                                    break;

                                case e_broadcast_param_type.partner:
                                    int partnerId = int.Parse(param[i].str);
                                    TDStruct.Partner partner = Singleton<PartnerConfig>.instance.Get(partnerId);
                                    if (partner != null)
                                    {
                                        string colorStr = Singleton<PartnerConfig>.instance.GetQualityColor(partner.Quality);
                                        // Wraps the partner name in a rich-text colour tag, e.g.
                                        // colour "ff0000" and name "Rin" give
                                        // "<color=#ff0000>Rin</color>".
                                        tempStr = string.Format("<color=#{0}>{1}</color>", colorStr, partner.Name);
                                    }
                                    else
                                        tempStr = Singleton<CommonMsgConfig>.instance.GetString(1092);
                                    break;
                            }
                            paramList.Add(tempStr);
                        }
                        if (paramList.Count > 0)
                        {
                            // string.Format throws FormatException if the template names a
                            // placeholder index beyond the param count.
                            content = string.Format(tag, paramList.ToArray());
                        }
                        else
                        {
                            // With no params the template is used verbatim, so braces in it are
                            // not treated as placeholders.
                            content = tag;
                        }
                        break;

                    case (int)BulletinProxy.BulletinType.ePlatform:
                        content = str;
                        break;
                }
                return content;
            }

        }

        /// <summary>
        /// Holds unknown wire fields; it is created on demand by Extensible.GetExtensionObject when
        /// createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
