/*
 * Sends m_sure's event when m_bool is true and m_false's event when it is false, by name. A null
 * event sends nothing.
 */
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions.Behavior.MiniGame
{
    [ActionCategory("MiniGame")]
	[Tooltip("小游戏: 比较")]
	public class MiniConditionalExpression : FsmStateAction
	{
		[Tooltip("创建npc id.")]
		public FsmBool	m_bool	= new FsmBool(false);
		public FsmEvent m_sure;
		public FsmEvent m_false;

		public MiniConditionalExpression()
		{
			UnityEngine.Debug.Log("######## Construction MiniConditionalExpression.");
		}

		public override void OnEnter()
		{
			UnityEngine.Debug.Log("MiniConditionalExpression OnEnter.");

			// It also never calls Finish, so if no event is sent the FSM stays in this state.
			if (m_bool == null)
			{
				return;
			}

            if (m_bool.Value)
            {
                if (m_sure != null)
                {
                    Fsm.Event(m_sure.Name);
                }

            }
            else
            {
                if (m_false != null)
                {
                    Fsm.Event(m_false.Name);
                }
            }
        }
	}
}
