/*
 * Ends a turn: input is reopened, TurnCount goes up by one and node states are refreshed.
 */
using Game.Graph;
using Game.PVE;

namespace Game.Wonderland.Event
{
    /// <summary>
    /// 回合结束事件
    /// 功能：
    ///     恢复输入事件，增加回合数，更新节点状态
    /// </summary>
    public class TurnFinishEvent : IEvent
    {
        public TurnFinishEvent()
        {

        }

        public static void Execute(IWonderlandManager p_wonderland_manager)
        {
            // TurnFinishEvent is set and then replaced by WaitingForInput within the same call.
            p_wonderland_manager.TurnState = TurnState.TurnFinishEvent;

            p_wonderland_manager.TurnState = TurnState.WaitingForInput;

            // Post-increment: t_turn_count keeps the old count while TurnCount is already one
            // higher; MonsterCheckEvent compares its marker against this new count.
            int t_turn_count = p_wonderland_manager.TurnCount++;

            p_wonderland_manager.UpdateNodeState();
        }
    }
}
