/*
 * Item categories valued 1 to 4, so the default 0 names none.
 */
namespace Assets.Game.Proxy.Bag
{
    /// <summary>
    /// 道具类型
    /// </summary>
    public enum EItemType
    {
        normal = 1,
        equipment = 2,
        material = 3,
        partnerCompose = 4,
    }
}
