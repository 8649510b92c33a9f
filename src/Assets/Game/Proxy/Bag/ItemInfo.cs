/*
 * Builds the basic item record from a server goods entry, copying its id, count and new flag and
 * looking up the config row by goods id.
 */
using UnityEngine;
using NetProtocal;
using TDStruct;

namespace Assets.Game.Proxy.Bag
{
    /// <summary>
    /// 物品类
    /// </summary>
    public class ItemInfo
    {
        public int id;
        public Goods cfg;
        public int count;
        public bool isNew;

        public ItemInfo(p_goods_info socketInfo)
        {
            id = socketInfo.id;
            cfg = Singleton<GoodsConfig>.instance.Get(socketInfo.goods_id);
            count = socketInfo.num;
            isNew = socketInfo.isNew;
        }
    }
}
