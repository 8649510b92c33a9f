/*
 * Starts a box monster's escape, but only from WaitingForInput. It asks the monster for an escape
 * target and either runs BoxMonsterMoveToEvent or calls ShowCanntEscape and returns to input.
 */
using Game.PVE;
using Game.Graph;

namespace Game.Wonderland.Event
{
    /// <summary>
    /// 宝箱怪出发事件
    /// </summary>
    public class BoxMonsterStartEvent
    {
        public BoxMonsterStartEvent()
        {
        }

        public static void Execute(IWonderlandManager p_wonderland_manager, BoxMonsterAttachment p_box_monster)
        {
            LogHelper.Log("BoxMonsterStartEvent.Execute()");

            
            // Any other state means another step of the turn is still running, so the request is
            // dropped with a warning.
            if (p_wonderland_manager.TurnState != TurnState.WaitingForInput)
            {
                LogHelper.LogWarnning("Wonderland State error: " + p_wonderland_manager);
                return;
            }

            p_wonderland_manager.TurnState = TurnState.BoxMonsterStartMove;
            INode t_taget_node = p_box_monster.GetEscapeTarget();

            // A null target means there is nowhere to go; the state is restored so the player can
            // act again.
            if (t_taget_node == null)
            {
                p_box_monster.ShowCanntEscape();
                p_wonderland_manager.TurnState = TurnState.WaitingForInput;

                return;
            }
            
            BoxMonsterMoveToEvent.Execute(p_wonderland_manager, p_box_monster, t_taget_node);
        }
    }
}
