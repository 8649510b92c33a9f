/// <summary>
/// Goods table Type values; they match Assets.Game.Proxy.Bag.EItemType.
/// </summary>
public enum EGoodsType
{
    e_normal = 1,
}
