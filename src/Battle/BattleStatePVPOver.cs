
/*
 * Ends a PVP battle by turning auto fight off, closing the PVP entry choice panel and broadcasting
 * battle_end with the current battle info.
 */
namespace Battle
{
    class BattleStatePVPOver : BattleStateOver
    {
        public BattleStatePVPOver()
        {
        }

        protected override void GotoNext()
        {
            BattleManager.instance.SetAutoFight(false);
            BattleInfo battleInfo = BattleManager.instance.BattleInfo;
            BattleResult result = battleInfo.result;
            GlobalFunction.ClosePanel("ui_pvp_entry_choose");
            GlobalFunction.SendNotification(ENotificationIDs.battle_end, BattleManager.instance.BattleInfo);
        }
    }
}
