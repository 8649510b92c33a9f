/*
 * Defines the node classes of a behaviac state machine that runs a reconnect flow on the agent.
 * Two state classes return running on every update and are not end states, so control leaves them
 * only through transitions such as the always-transition to node 18. Enter-phase preconditions do
 * their work when a state is entered: they store the retry count 3 and the interval 10 as agent
 * variables, show or hide tips, set gameStartState to -1 and call OnLoginSuccess. An effector sets
 * curRetryTimes back to 0 on success. Classes that cast pAgent need a BT.Reconnect agent.
 */
namespace behaviac
{
[behaviac.GeneratedTypeMetaInfo]
internal class State_bt_reconnect_Reconnect_node1 : State
{
	public State_bt_reconnect_Reconnect_node1()
	{
		// Not an end state, and its update always returns running, so the machine stays here until
		// a transition leaves.
		m_bIsEndState = false;
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		return EBTStatus.BT_RUNNING;
	}
}

[behaviac.GeneratedTypeMetaInfo]
internal class Precondition_bt_reconnect_Reconnect_attach14 : Precondition
{
	public Precondition_bt_reconnect_Reconnect_attach14()
	{
		// The enter phase runs this when the owning state is entered. IsAnd combines its result
		// with the other preconditions by AND, and since it always returns success it never blocks
		// entry.
		Phase = Precondition.EPhase.E_ENTER;
		IsAnd = true;
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		EBTStatus result = EBTStatus.BT_SUCCESS;
		int value = 3;
		// Sets the agent variable totalRetryTimes to 3 on entry.
		pAgent.SetVariable<int>("totalRetryTimes", 1045276471u, value);
		return result;
	}
}

[behaviac.GeneratedTypeMetaInfo]
internal class Precondition_bt_reconnect_Reconnect_attach15 : Precondition
{
	public Precondition_bt_reconnect_Reconnect_attach15()
	{
		Phase = Precondition.EPhase.E_ENTER;
		IsAnd = true;
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		EBTStatus result = EBTStatus.BT_SUCCESS;
		int value = 10;
		// Sets the agent variable interval to 10 on entry.
		pAgent.SetVariable<int>("interval", 797525399u, value);
		return result;
	}
}

[behaviac.GeneratedTypeMetaInfo]
internal class Precondition_bt_reconnect_Reconnect_attach57 : Precondition
{
	public Precondition_bt_reconnect_Reconnect_attach57()
	{
		Phase = Precondition.EPhase.E_ENTER;
		IsAnd = true;
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		EBTStatus result = EBTStatus.BT_SUCCESS;
		((BT.Reconnect)pAgent).ShowReconnectTips();
		return result;
	}
}

[behaviac.GeneratedTypeMetaInfo]
internal class AlwaysTransition_bt_reconnect_Reconnect_attach4 : AlwaysTransition
{
	public AlwaysTransition_bt_reconnect_Reconnect_attach4()
	{
		// Targets the node with id 18. ETP_Always lets the transition be taken with no condition
		// to check.
		TargetStateId = 18;
		TransitionPhase = AlwaysTransition.ETransitionPhase.ETP_Always;
	}
}

[behaviac.GeneratedTypeMetaInfo]
internal class Effector_bt_reconnect_Reconnect_attach75 : Effector
{
	public Effector_bt_reconnect_Reconnect_attach75()
	{
		// Runs only when the owning node ends in success, and then sets curRetryTimes back to 0.
		Phase = Effector.EPhase.E_SUCCESS;
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		EBTStatus result = EBTStatus.BT_SUCCESS;
		int value = 0;
		pAgent.SetVariable<int>("curRetryTimes", 1649076587u, value);
		return result;
	}
}

[behaviac.GeneratedTypeMetaInfo]
internal class State_bt_reconnect_Reconnect_node5 : State
{
	public State_bt_reconnect_Reconnect_node5()
	{
		m_bIsEndState = false;
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		return EBTStatus.BT_RUNNING;
	}
}

[behaviac.GeneratedTypeMetaInfo]
internal class Precondition_bt_reconnect_Reconnect_attach93 : Precondition
{
	public Precondition_bt_reconnect_Reconnect_attach93()
	{
		Phase = Precondition.EPhase.E_ENTER;
		IsAnd = true;
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		EBTStatus result = EBTStatus.BT_SUCCESS;
		// Writes -1 straight into the agent's gameStartState field rather than through
		// SetVariable.
		int value = -1;
		((BT.Reconnect)pAgent).gameStartState = value;
		return result;
	}
}

[behaviac.GeneratedTypeMetaInfo]
internal class Precondition_bt_reconnect_Reconnect_attach17 : Precondition
{
	public Precondition_bt_reconnect_Reconnect_attach17()
	{
		Phase = Precondition.EPhase.E_ENTER;
		IsAnd = true;
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		EBTStatus result = EBTStatus.BT_SUCCESS;
		((BT.Reconnect)pAgent).HideTips();
		return result;
	}
}

[behaviac.GeneratedTypeMetaInfo]
internal class Precondition_bt_reconnect_Reconnect_attach70 : Precondition
{
	public Precondition_bt_reconnect_Reconnect_attach70()
	{
		Phase = Precondition.EPhase.E_ENTER;
		IsAnd = true;
	}

	protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
	{
		EBTStatus result = EBTStatus.BT_SUCCESS;
		((BT.Reconnect)pAgent).OnLoginSuccess();
		return result;
	}
}
}
