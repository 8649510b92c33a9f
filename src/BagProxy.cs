/*
 * Keeps the client-side inventory in step with the server: a full goods list rebuilds every index,
 * while update and delete messages patch it, and each change is passed on to SqliteProxy and
 * announced to the UI through notifications. Each item is stored by its unique id in one map and
 * grouped by config id in another. It also goes into at most one category collection: the loose
 * bag list, the unequipped equipment list, or a per-partner equipment list. Most request methods
 * keep their last sent message in a field, so the matching response handler can read the ids and
 * counts it sent. The list getters other than GetSuitList return the stored collections
 * themselves, not copies.
 */
using NetProtocal;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An id in itemDic should also appear in the cfgIdDic list for its goods id and in its category
/// collection. AddGoods and DeleteGoods update all of these together, so changes belong in those
/// methods rather than in one collection alone.
/// </summary>
class BagProxy : Proxy<BagProxy>
{
    public bool isShowSellTips = true;
    //道具包裹所有的信息
    Dictionary<int, Assets.Game.Proxy.Bag.ItemInfo> itemDic = new Dictionary<int, Assets.Game.Proxy.Bag.ItemInfo>();
    //道具包裹配置表id 与 List<ItemInfo> 可以用来做物品查询
    Dictionary<int, List<Assets.Game.Proxy.Bag.ItemInfo>> cfgIdDic = new Dictionary<int, List<Assets.Game.Proxy.Bag.ItemInfo>>();
    //背包里的物品信息
    List<Assets.Game.Proxy.Bag.ItemInfo> bagItemList = new List<Assets.Game.Proxy.Bag.ItemInfo>();
    //宝物列表
    List<Assets.Game.Proxy.Bag.EquipmentInfo> equipItemList = new List<Assets.Game.Proxy.Bag.EquipmentInfo>();
    //伙伴装备列表
    Dictionary<long, List<Assets.Game.Proxy.Bag.EquipmentInfo>> partnerEquipDic = new Dictionary<long, List<Assets.Game.Proxy.Bag.EquipmentInfo>>();

    //记录这次刷新添加的假，刷新之后删除
    List<int> virtualItemList = new List<int>();

    public BagProxy() : base()
    {
    }
    /// <summary>
    /// Registers the eight server responses this proxy handles, so it must run before any of them
    /// can arrive.
    /// </summary>
    public override void Init()
    {
        RegisterNetMsg<s2c_goods_list>(serviceNo.s2c_goods_list, s2c_goods_list);
        RegisterNetMsg<s2c_update_goods_list>(serviceNo.s2c_update_goods_list, s2c_update_goods_list);
        RegisterNetMsg<s2c_delete_goods>(serviceNo.s2c_delete_goods, s2c_delete_goods);
        RegisterNetMsg<s2c_trump_equip>(serviceNo.s2c_trump_equip, s2c_trump_equip);
        RegisterNetMsg<s2c_trump_unequip>(serviceNo.s2c_trump_unequip, s2c_trump_unequip);
        RegisterNetMsg<s2c_trump_up_lv>(serviceNo.s2c_trump_up_lv, s2c_trump_up_lv);
        RegisterNetMsg<s2c_goods_sell>(serviceNo.s2c_goods_sell, s2c_goods_sell);
        RegisterNetMsg<s2c_goods_use>(serviceNo.s2c_goods_use, s2c_goods_use);
    }
    #region ************c2s消息发送
    /// <summary>
    /// 发送请求背包信息
    /// </summary>
    public void c2s_goods_list()
    {
        NSocket.GetInstance().SendData(serviceNo.c2s_goods_list, null, true);
    }

    /// <summary>
    /// 添加宝物升级
    /// </summary>
    /// <param name="id"></param>
    /// <param name="costList"></param>
    c2s_trump_up_lv c2s_trump_up_lv_msg = new c2s_trump_up_lv();
    /// <summary>
    /// The message object is a field and is reused. On a successful reply, s2c_trump_up_lv writes
    /// the old and new levels into this same object and forwards it to the UI, so its id must still
    /// be the upgraded item when the reply comes back.
    /// </summary>
    public void c2s_trump_up_lv(int id, List<int> costList)
    {
        c2s_trump_up_lv_msg.id = id;
        c2s_trump_up_lv_msg.cost_id_list = costList;
        NSocket.GetInstance().SendData(serviceNo.c2s_trump_up_lv, c2s_trump_up_lv_msg);
    }

    /// <summary>
    /// 发送宝物装备
    /// </summary>
    /// <param name="id"></param>
    /// <param name="partnerId"></param>
    c2s_trump_equip c2s_trump_equip_msg = new c2s_trump_equip();
    /// <summary>
    /// The id and partner stay in the field after sending; s2c_trump_equip reads the id to refresh
    /// the affected partner and passes the whole object as its notification payload.
    /// </summary>
    public void c2s_trump_equip(int id, long partnerId)
    {
        c2s_trump_equip_msg.id = id;
        c2s_trump_equip_msg.partner_unique_id = partnerId;
        NSocket.GetInstance().SendData(serviceNo.c2s_trump_equip, c2s_trump_equip_msg);
    }

    /// <summary>
    /// 发送宝物卸下
    /// </summary>
    /// <param name="id"></param>
     c2s_trump_unequip c2s_trump_unequip_msg = new c2s_trump_unequip();
    /// <summary>
    /// s2c_trump_unequip reads the id kept here to find the partner whose attributes change.
    /// </summary>
    public void c2s_trump_unequip(int id)
    {
        c2s_trump_unequip_msg.id = id;
        NSocket.GetInstance().SendData(serviceNo.c2s_trump_unequip, c2s_trump_unequip_msg);
    }

    /// <summary>
    /// 出售道具
    /// </summary>
     c2s_goods_sell c2s_goods_sell_msg = new c2s_goods_sell();
    /// <summary>
    /// s2c_goods_sell multiplies the stored num by the item's configured sell price to build its
    /// tip text.
    /// </summary>
    public void c2s_goods_sell(int goodsId, int count)
    {
        c2s_goods_sell_msg.id = goodsId;
        c2s_goods_sell_msg.num = count;
        NSocket.GetInstance().SendData(serviceNo.c2s_goods_sell, c2s_goods_sell_msg);
    }

    /// <summary>
    /// 道具使用
    /// </summary>
    /// <param name="goodsId"></param>
    /// <param name="count"></param>
    public void c2s_goods_use(int goodsId, int count)
    {
        // A fresh message is built on each call, because the use response needs nothing from the
        // request.
        c2s_goods_use c2s_goods_use_msg = new c2s_goods_use();
        c2s_goods_use_msg.id = goodsId;
        c2s_goods_use_msg.num = count;
        NSocket.GetInstance().SendData(serviceNo.c2s_goods_use, c2s_goods_use_msg);
    }

    /// <summary>
    /// 合成碎片
    /// </summary>
    /// <param name="goodsId"></param>
    public void c2s_compose_trump(int goodsId)
    {
        var msg = new c2s_compose_trump();
        msg.goods_id = goodsId;
        NSocket.GetInstance().SendData(serviceNo.c2s_compose_trump, msg);
    }
    #endregion ************c2s消息发送

    #region ************s2c消息返回
    /// <summary>
    /// Rebuilds everything from scratch: all five collections are emptied first, so any item
    /// missing from s2c is dropped. When isLocal is true, no ids are read from SqliteProxy, every
    /// item is marked new, and the list is not written back to SqliteProxy.
    /// </summary>
    public void s2c_goods_list(s2c_goods_list s2c, bool isLocal = false)
    {
        itemDic.Clear();
        cfgIdDic.Clear();
        bagItemList.Clear();
        equipItemList.Clear();
        partnerEquipDic.Clear();

        List<int> newGoodsIds = null;
        if(isLocal == false)
        {
            newGoodsIds = Proxy<SqliteProxy>.Instance.GetAllOldGoodsIds();
        }        

        p_goods_info goodsInfo;
        for (int i = 0; i < s2c.goods_list.Count; i++)
        {
            goodsInfo = s2c.goods_list[i];
            // Ids missing from the SqliteProxy list are flagged new, and ids found there keep the
            // isNew they arrived with. Example: stored ids {1, 2} and incoming ids 1 and 3 make
            // item 3 new and leave item 1 unchanged. A null or empty list marks every item new.
            if (newGoodsIds != null && newGoodsIds.Count > 0)
            {
                if (newGoodsIds.Contains(goodsInfo.id) == false)
                {
                    goodsInfo.isNew = true;
                }
            }
            else
            {
                goodsInfo.isNew = true;
            }
            // addRed is false, so a full reload never raises red points.
            AddGoods(goodsInfo, goodsInfo.isNew, false);
        }
        if (isLocal == false)
        {
            Proxy<SqliteProxy>.Instance.s2c_goods_list(s2c);
        }
    }
    void s2c_goods_list(s2c_goods_list s2c)
    {
        s2c_goods_list(s2c, false);
    }

    /// <summary>
    /// 添加新道具
    /// </summary>
    /// <param name="goodsInfo"></param>
    /// <param name="addRed"></param>
    public void AddGoods(p_goods_info goodsInfo, bool isNew = false, bool addRed = true)
    {
        // Overwrites isNew with the argument before indexing. cfg is used without a null check, so
        // goods_id must exist in GoodsConfig.
        p_goods_info info = goodsInfo;
        info.isNew = isNew;
        Assets.Game.Proxy.Bag.ItemInfo itemInfo;
        var cfg = Singleton<GoodsConfig>.instance.Get(info.goods_id);
        var goodsType = (Assets.Game.Proxy.Bag.EItemType)(cfg.Type);
        switch (goodsType)
        {
            case Assets.Game.Proxy.Bag.EItemType.equipment:
                itemInfo = new Assets.Game.Proxy.Bag.EquipmentInfo(info);
                // A partner_unique_id of 0 means unequipped: the item goes to equipItemList and
                // may raise a partner-equip red point. Any other value files it under that
                // partner's list, which is created on first use.
                if (info.partner_unique_id == 0)
                {
                    equipItemList.Add(itemInfo as Assets.Game.Proxy.Bag.EquipmentInfo);
                    if (addRed == true)
                    {
                        Proxy<RedPointProxy>.Instance.AddRedPoint(RedPointEnum.e_partner_equip, itemInfo.id);
                    }
                }
                else
                {
                    List<Assets.Game.Proxy.Bag.EquipmentInfo> myEquipList;
                    if (partnerEquipDic.TryGetValue(info.partner_unique_id, out myEquipList) == false)
                    {
                        // 6 is only the starting capacity; the list can grow past it.
                        myEquipList = new List<Assets.Game.Proxy.Bag.EquipmentInfo>(6);
                        partnerEquipDic.Add(info.partner_unique_id, myEquipList);
                    }
                    myEquipList.Add(itemInfo as Assets.Game.Proxy.Bag.EquipmentInfo);
                }
                break;
            // Partner-compose goods are indexed only by id and config id, so they never appear in
            // the bag or equipment lists.
            case Assets.Game.Proxy.Bag.EItemType.partnerCompose:
                itemInfo = new Assets.Game.Proxy.Bag.ItemInfo(info);
                break;
            // Every other type goes into the bag list, but only normal items raise a goods red
            // point.
            default:
                itemInfo = new Assets.Game.Proxy.Bag.ItemInfo(info);
                bagItemList.Add(itemInfo);
                //普通道具才加入红点
                if(addRed == true && goodsType == Assets.Game.Proxy.Bag.EItemType.normal)
                {
                    Proxy<RedPointProxy>.Instance.AddRedPoint(RedPointEnum.e_goods, itemInfo.id);
                }                
                break;
        }
        // The indexer replaces an existing entry with the same id, while the config-id list below
        // appends. To update a known id, delete it first, as UpdataGoods does, or it ends up in
        // the lists twice.
        itemDic[info.id] = itemInfo;

        List<Assets.Game.Proxy.Bag.ItemInfo> goodsList;
        if (cfgIdDic.TryGetValue(info.goods_id, out goodsList) == false)
        {
            goodsList = new List<Assets.Game.Proxy.Bag.ItemInfo>();
            cfgIdDic.Add(info.goods_id, goodsList);
        }
        goodsList.Add(itemInfo);
        //是假的东西才放进去
        if(itemInfo.id < 0 && virtualItemList.IndexOf(itemInfo.id) == -1)
        {
            virtualItemList.Add(itemInfo.id);
        }
    }

    /// <summary>
    /// An unknown id is added as new, with a red point by default. A known id is removed from every
    /// index and added again with isNew false and no red point, which refreshes its data without
    /// leaving duplicate list entries.
    /// </summary>
    private void UpdataGoods(p_goods_info goodsInfo)
    {
        Assets.Game.Proxy.Bag.ItemInfo itemInfo;
        if (itemDic.TryGetValue(goodsInfo.id, out itemInfo) == false)
        {
            AddGoods(goodsInfo, true);
        }
        //物品变化
        else
        {
            DeleteGoods(goodsInfo.id);
            AddGoods(goodsInfo, false, false);
        }
    }

    /// <summary>
    /// Applies each changed item, then deletes every recorded virtual item, including negative ids
    /// added in this same batch. Only after that does it save to SqliteProxy and tell the bag UI to
    /// redraw.
    /// </summary>
    public void s2c_update_goods_list(s2c_update_goods_list s2c)
    {
        for (int i = 0; i < s2c.update_list.Count; i++)
        {
            UpdataGoods(s2c.update_list[i]);
        }
        
        //删除该次刷新里的虚拟道具（临时做的）
        for (int i = 0; i < virtualItemList.Count; i++)
        {
            DeleteGoods(virtualItemList[i]);
        }
        // The tracking list is replaced after the loop, so the next batch starts with no virtual
        // ids.
        virtualItemList = new List<int>();

        Proxy<SqliteProxy>.Instance.s2c_update_goods_list(s2c);
        GlobalFunction.SendNotification(ENotificationIDs.ui_bag_update_item_list);
    }

    /// <summary>
    /// Removes an item from its category collection, its config-id list and itemDic. The id must be
    /// present, because item.cfg is read without a null check. The category is read again from
    /// GoodsConfig rather than from the stored object's type.
    /// </summary>
    private void DeleteGoods(int deleteId)
    {
        Assets.Game.Proxy.Bag.ItemInfo item = GetItemInfo(deleteId);
        var cfg = Singleton<GoodsConfig>.instance.Get(item.cfg.Goods_id);
        var goodsType = (Assets.Game.Proxy.Bag.EItemType)(cfg.Type);
        
        int index;
        switch (goodsType)
        {
            case Assets.Game.Proxy.Bag.EItemType.equipment:
                Assets.Game.Proxy.Bag.EquipmentInfo equipItem = item as Assets.Game.Proxy.Bag.EquipmentInfo;
                // For equipped pieces, the item is removed from its partner's list, and that
                // partner's attributes are recomputed if PlayerProxy knows the partner.
                if (equipItem.PartnerId > 0)
                {
                    List<Assets.Game.Proxy.Bag.EquipmentInfo> myEquipList;
                    if (partnerEquipDic.TryGetValue(equipItem.PartnerId, out myEquipList) == true)
                    {
                        index = myEquipList.FindIndex(info => { return info.id == deleteId; });
                        if (index != -1)
                        {
                            myEquipList.RemoveAt(index);
                            var partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(equipItem.PartnerId);
                            if(partnerInfo != null)
                            {
                                partnerInfo.RefreshAttrib();
                            }
                        }
                    }
                }
                else
                {
                    index = equipItemList.FindIndex(info => { return info.id == deleteId; });
                    if (index != -1)
                    {
                        equipItemList.RemoveAt(index);
                    }
                }
                break;
            // Partner-compose items also end up here. Since they are never in bagItemList,
            // FindIndex returns -1 and only the id maps are cleaned.
            default:
                index = bagItemList.FindIndex(info => { return info.id == deleteId; });
                if (index != -1)
                {
                    bagItemList.RemoveAt(index);
                }
                break;
        }

        List<Assets.Game.Proxy.Bag.ItemInfo> goodsList;
        if (cfgIdDic.TryGetValue(item.cfg.Goods_id, out goodsList))
        {
            index = goodsList.FindIndex(info => { return info.id == deleteId; });
            if (index != -1)
            {
                goodsList.RemoveAt(index);
            }
        }
        itemDic.Remove(deleteId);
    }

    /// <summary>
    /// Removes each listed id, then clears a red-point category only when its list is empty,
    /// passing 0 as the id. For example, deleting the last unequipped equipment clears the
    /// partner-equip red point.
    /// </summary>
    public void s2c_delete_goods(s2c_delete_goods s2c)
    {
        int deleteId;
        for (int i = 0; i < s2c.del_id_list.Count; i++)
        {
            deleteId = s2c.del_id_list[i];
            DeleteGoods(deleteId);
        }
        //消除红点
        if(equipItemList.Count == 0)
        {
            Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_partner_equip, 0);
        }
        if(bagItemList.Count == 0)
        {
            Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_goods, 0);
        }
        Proxy<SqliteProxy>.Instance.s2c_delete_goods(s2c);
        GlobalFunction.SendNotification(ENotificationIDs.ui_bag_update_item_list);
    }

    /// <summary>
    /// On success, copies the old and new level and old_vice_attrs from the reply into the stored
    /// request, which still holds the upgraded id and cost list. It then sends that object as the
    /// level-up notification payload.
    /// </summary>
    void s2c_trump_up_lv(s2c_trump_up_lv s2c)
    {
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }
        UnityEngine.Debug.Log(Singleton<CommonMsgConfig>.instance.GetString(2));
        c2s_trump_up_lv_msg.old_lv = s2c.old_lv;
        c2s_trump_up_lv_msg.new_lv = s2c.new_lv;
        c2s_trump_up_lv_msg.old_vice_attrs = s2c.old_vice_attrs;
        GlobalFunction.SendNotification(ENotificationIDs.ui_bag_item_level_up, c2s_trump_up_lv_msg);
        SetPartnerInfoOnEquipChange(c2s_trump_up_lv_msg.id);//宝物升级影响到伙伴属性
    }

    /// <summary>
    /// Only the reply's code is read; the equipped item's id comes from the stored request.
    /// </summary>
    public void s2c_trump_equip(s2c_trump_equip s2c)
    {
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }
        SetPartnerInfoOnEquipChange(c2s_trump_equip_msg.id);//宝物装备影响到伙伴属性
        AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "uisound12", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly);
        GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(3));
        GlobalFunction.SendNotification(ENotificationIDs.ui_bag_equip_item, c2s_trump_equip_msg);
    }

    /// <summary>
    /// As with equipping, the item id comes from the stored request, and the same object is the
    /// notification payload.
    /// </summary>
    public void s2c_trump_unequip(s2c_trump_unequip s2c)
    {
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }
        AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, "uisound13", AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly);
        GlobalFunction.SendNotification(ENotificationIDs.ui_bag_upequip_item, c2s_trump_unequip_msg);
        SetPartnerInfoOnEquipChange(c2s_trump_unequip_msg.id);//宝物卸下影响到伙伴属性
    }

    /// <summary>
    /// Searches every partner's equipment list for the id and refreshes the attributes of the
    /// partner holding it. break exits only the inner loop, so the search continues over the
    /// remaining partners. The two partner notifications are sent even when no partner holds the
    /// id.
    /// </summary>
    private void SetPartnerInfoOnEquipChange(int p_equip_id)
    {
        List<Assets.Game.Proxy.Bag.EquipmentInfo> partnerEquipKeyValue = null;
        foreach (var KeyValue in partnerEquipDic)
        {
            partnerEquipKeyValue = KeyValue.Value;
            if (partnerEquipKeyValue == null) continue;
            for (int i = 0; i < partnerEquipKeyValue.Count; i++)
            {
                if (partnerEquipKeyValue[i].id == p_equip_id)
                {
                    var partnerInfo = Proxy<PlayerProxy>.Instance.GetPartnerInfo(partnerEquipKeyValue[i].PartnerId);
                    if (partnerInfo != null)
                    {
                        partnerInfo.RefreshAttrib();
                    }
                    break;
                }
            }
        }
        GlobalFunction.SendNotification(ENotificationIDs.patrner_update);
        GlobalFunction.SendNotification(ENotificationIDs.role_partner_info);
    }

    /// <summary>
    /// Example: selling 3 of an item whose config Sell is 20 shows 60 in the tip. The item is
    /// fetched only for its config, so it must still be in itemDic when this reply arrives.
    /// </summary>
    public void s2c_goods_sell(s2c_goods_sell s2c)
    {
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }
        Assets.Game.Proxy.Bag.ItemInfo item = Proxy<BagProxy>.Instance.GetItemInfo(c2s_goods_sell_msg.id);//只用于取配置值
        GlobalFunction.ShowTipsWords(string.Format(Singleton<CommonMsgConfig>.instance.GetString(1363), Singleton<CommonMsgConfig>.instance.GetString(1279), c2s_goods_sell_msg.num * item.cfg.Sell));
    }

    void s2c_goods_use(s2c_goods_use s2c)
    {
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }
        GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(5));
    }

    public void s2c_compose_trump(s2c_compose_trump s2c)
    {
        
    }

    #endregion ************s2c消息返回
    #region ***数据处理相关
    /// <summary>
    /// This insertion path is keyed by info.cfg.Goods_id and takes an already built ItemInfo.
    /// Unlike AddGoods, it raises no red points and does not track virtual ids.
    /// </summary>
    void AddItemInfo(Assets.Game.Proxy.Bag.ItemInfo info)
    {
        itemDic[info.id] = info;
        AddItemToCfgItemList(info);
        AddItemToTypeBag(info);
    }

    /// <summary>
    /// 添加到CfgId字典里
    /// </summary>
    /// <param name="cfgItem"></param>
    void AddItemToCfgItemList(Assets.Game.Proxy.Bag.ItemInfo info)
    {
        List<Assets.Game.Proxy.Bag.ItemInfo> goodsList;
        if (cfgIdDic.TryGetValue(info.cfg.Goods_id, out goodsList) == false)
        {
            goodsList = new List<Assets.Game.Proxy.Bag.ItemInfo>();
            cfgIdDic[info.cfg.Goods_id] = goodsList;
        }
        goodsList.Add(info);
    }

    /// <summary>
    /// 道具分类为装备还是消耗品
    /// </summary>
    /// <param name="info"></param>
    void AddItemToTypeBag(Assets.Game.Proxy.Bag.ItemInfo info)
    {
        // There are only two buckets here: all equipment goes to equipItemList whatever its
        // partner, and partner-compose items go to bagItemList.
        var goodsType = (Assets.Game.Proxy.Bag.EItemType)(info.cfg.Type);
        switch (goodsType)
        {
            case Assets.Game.Proxy.Bag.EItemType.equipment:
                equipItemList.Add(info as Assets.Game.Proxy.Bag.EquipmentInfo);
                break;
            default:
                bagItemList.Add(info);
                break;
        }
    }

    /// <summary>
    /// 根据configId获取物品数量
    /// </summary>
    /// <param name="cfgId"></param>
    /// <returns></returns>
    public int GetItemCountByCfgId(int cfgId)
    {
        // Sums count over every stack sharing the config id. cfgIdDic holds all items, so equipped
        // and partner-compose ones are counted too. For example, stacks of 5 and 3 give 8, and an
        // unknown id gives 0.
        List<Assets.Game.Proxy.Bag.ItemInfo> itemList;
        int count = 0;
        if (cfgIdDic.TryGetValue(cfgId, out itemList))
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                count += itemList[i].count;
            }
        }
        return count;
    }

    /// <summary>
    /// 根据configId获取物品列表
    /// </summary>
    /// <param name="cfgId"></param>
    /// <returns></returns>
    public List<Assets.Game.Proxy.Bag.ItemInfo> GetItemListByCfgId(int cfgId)
    {
        // Returns null when no item has that config id. Otherwise it returns the stored list, so
        // any change a caller makes alters the proxy's index.
        List<Assets.Game.Proxy.Bag.ItemInfo> itemList;
        cfgIdDic.TryGetValue(cfgId, out itemList);
        return itemList;
    }

    /// <summary>
    /// 根据道具唯一id获取道具信息
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public Assets.Game.Proxy.Bag.ItemInfo GetItemInfo(int itemId)
    {
        // Null when the id is unknown.
        Assets.Game.Proxy.Bag.ItemInfo itemInfo;
        itemDic.TryGetValue(itemId, out itemInfo);
        return itemInfo;
    }

    /// <summary>
    /// Returns the live list. Clear swaps in a new list, so a reference kept across Clear still
    /// shows the old contents.
    /// </summary>
    public List<Assets.Game.Proxy.Bag.ItemInfo> GetBagItemList()
    {
        return bagItemList;
    }


    public List<Assets.Game.Proxy.Bag.EquipmentInfo> GetEquipmentList()
    {
        return equipItemList;
    }

    public Assets.Game.Proxy.Bag.EquipmentInfo GetEquipmentItem(int p_euqip_id)
    {
        // Looks only at unequipped equipment, so an item worn by a partner returns null.
        for (int i = 0; i < equipItemList.Count; i++)
        {
            if (p_euqip_id == equipItemList[i].id)
            {
                return equipItemList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Null when the partner has no equipment recorded.
    /// </summary>
    public List<Assets.Game.Proxy.Bag.EquipmentInfo> GetPartnerEquipList(long partnerId)
    {
        List<Assets.Game.Proxy.Bag.EquipmentInfo> eqlist = null;
        partnerEquipDic.TryGetValue(partnerId, out eqlist);
        return eqlist;
    }

    /// <summary>
    /// 根据部位获取伙伴装备
    /// </summary>
    /// <param name="part"></param>
    /// <returns></returns>
    public Assets.Game.Proxy.Bag.EquipmentInfo GetPartnerEquipByPart(long partnerId, int part)
    {
        // Returns the first piece whose config Part matches, or null if there is none.
        List<Assets.Game.Proxy.Bag.EquipmentInfo> eqlist = GetPartnerEquipList(partnerId);
        if (eqlist == null || eqlist.Count == 0) return null;
        for (int i = 0; i < eqlist.Count; i++)
        {
            var equip = eqlist[i];
            if (equip.cfg.Part == part)
            {
                return equip;
            }
        }

        return null;
    }
    #endregion ***数据处理相关


    /// <summary>
    /// Counts a partner's equipped pieces per Suit_id and keeps only suits with at least two
    /// pieces. For example, pieces in suits 7, 7, 7 and 9 give one entry {id 7, count 3}. It
    /// returns an empty list, never null, when the partner has no equipment.
    /// </summary>
    public List<Assets.Game.Proxy.Bag.SuitInfo> GetSuitList(long partnerId)
    {
        Assets.Game.Proxy.Bag.EquipmentInfo equip;
        List<Assets.Game.Proxy.Bag.SuitInfo> suitList = new List<Assets.Game.Proxy.Bag.SuitInfo>(3);
        List<Assets.Game.Proxy.Bag.EquipmentInfo> equipList = GetPartnerEquipList(partnerId);
        if (equipList == null || equipList.Count == 0) return suitList;
        Dictionary<int, int> suitDic = new Dictionary<int, int>(equipList.Count);
        int curCount;
        //1.先统计套装组成他的装备数量
        for (int i = 0; i < equipList.Count; i++)
        {
            equip = equipList[i];
            // TryGetValue leaves curCount at 0 for a new suit id, so the first piece stores 1.
            suitDic.TryGetValue(equip.cfg.Suit_id, out curCount);
            suitDic[equip.cfg.Suit_id] = curCount + 1;
        }

        //2.只获取数量大于1的
        foreach (var suit in suitDic)
        {
            if (suit.Value > 1)
            {
                suitList.Add(new Assets.Game.Proxy.Bag.SuitInfo() { id = suit.Key, count = suit.Value });
            }
        }
        return suitList;
    }
    
    /// <summary>
    /// Resets isNew in memory only for bag-list items, but makes the same SqliteProxy call as
    /// ClearEquipItemIsNewTip.
    /// </summary>
    public void ClearBagItemIsNewTip()
    {
        for (int i = 0; i < bagItemList.Count; i++)
        {
            bagItemList[i].isNew = false;
        }
        Proxy<SqliteProxy>.Instance.ClearAllGoodsNewState();
    }

    /// <summary>
    /// Covers both unequipped equipment and every partner's equipped list.
    /// </summary>
    public void ClearEquipItemIsNewTip()
    {
        for (int i = 0; i < equipItemList.Count; i++)
        {
            equipItemList[i].isNew = false;
        }
        foreach (var item in partnerEquipDic)
        {
            for (int i = 0; i < item.Value.Count; i++)
            {
                item.Value[i].isNew = false;
            }
        }

        Proxy<SqliteProxy>.Instance.ClearAllGoodsNewState();
    }

    /// <summary>
    /// New collections are created instead of emptying the old ones, so lists handed out earlier
    /// keep their contents. isShowSellTips is not reset.
    /// </summary>
    public override void Clear()
    {
        //道具包裹所有的信息
        itemDic = new Dictionary<int, Assets.Game.Proxy.Bag.ItemInfo>();
        //道具包裹配置表id 与 List<ItemInfo> 可以用来做物品查询
        cfgIdDic = new Dictionary<int, List<Assets.Game.Proxy.Bag.ItemInfo>>();
        //背包物品信息
        bagItemList = new List<Assets.Game.Proxy.Bag.ItemInfo>();
        //宝物列表
        equipItemList = new List<Assets.Game.Proxy.Bag.EquipmentInfo>();
        //伙伴装备列表
        partnerEquipDic = new Dictionary<long, List<Assets.Game.Proxy.Bag.EquipmentInfo>>();
        //记录这次刷新添加的假，刷新之后删除
        virtualItemList = new List<int>();
    }
}
