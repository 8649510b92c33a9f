namespace Trigger
{
    /// <summary>
    /// What a trigger does when it fires, cast from the TriggerCfg column Msg. none must be 0, the
    /// message of an empty trigger. The code gives no other number, so the rest follow in the
    /// order TriggerMsgProxy registers them, and the table must use these numbers.
    /// TrainBattleWin and TrainBattleLose are set only by code.
    /// </summary>
    public enum MessageType
    {
        none = 0,
        Story = 1,
        Battle = 2,
        TrainBattle = 3,
        BubbleShow = 4,
        SocketSend = 5,
        Callback = 6,
        BubbleFunction = 7,
        BubbleStory = 8,
        CreateMonster = 9,
        TrainBattleWin = 10,
        TrainBattleLose = 11,
    }
}
