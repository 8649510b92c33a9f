/*
 * Records which kind of battle was last started and the turn it began on. SetVisibleMonsterBattle
 * stores the monster attachment; both setters store the type and save
 * WonderlandManager.Instance.TurnCount. SetMineMonsterBattle leaves VisibleMonsterAttachment as it
 * was.
 */
using Game.Graph;
using Game.PVE;

namespace Game.Wonderland
{
    public class WonderlandBattleInfo
    {
        protected IVisibleMonsterAttachment m_visible_monster_attachment;
        protected int m_battle_turn_count;

        /// <summary>
        /// Stays Not_Defined until one of the Set methods runs.
        /// </summary>
        protected BattleType m_battle_type = BattleType.Not_Defined;

        public WonderlandBattleInfo()
        {

        }

        public BattleType BattleType
        {
            get { return m_battle_type; }
            set { m_battle_type = value; }
        }

        public IVisibleMonsterAttachment VisibleMonsterAttachment
        {
            get { return m_visible_monster_attachment; }
        }

        public int BattleTurnCount
        {
            get { return m_battle_turn_count; }
            set { m_battle_turn_count = value; }
        }

        public void SetMineMonsterBattle()
        {
            this.BattleType = BattleType.MineMonster;
            SaveBattleTurnInfo();
        }

        public void SetVisibleMonsterBattle(IVisibleMonsterAttachment p_visible_monster_attachment)
        {
            this.BattleType = BattleType.VisibleMonster;
            m_visible_monster_attachment = p_visible_monster_attachment;
            SaveBattleTurnInfo();
        }

        protected void SaveBattleTurnInfo()
        {
            // Reads the global WonderlandManager singleton, so it must exist before a battle is
            // set.
            this.BattleTurnCount = WonderlandManager.Instance.TurnCount;
        }
    }// WonderlandBattleInfo class
}// Game.Wonderland namespace
