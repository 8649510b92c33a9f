/*
 * Holds an equipment variant of the player's base attributes and a suit id/piece-count pair.
 */
namespace Assets.Game.Proxy.Bag
{
    class EquipBaseAttribInfo : Player.BaseAttribInfo
    {
        public EquipBaseAttribInfo() : base()
        {
        }
    }

    public class SuitInfo
    {
        public int id;
        public int count;
    }
}
