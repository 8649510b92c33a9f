/*
 * Builds "sub/SubTask_3", a two-state FSM for a FENVEFEN.SubTask agent, together with the node
 * classes it attaches, and declares one tree-local vector<int>. On entering state 1 a precondition
 * calls InitSubTask. The state then calls Update on each tick while its transition checks
 * CheckProgress, switching to state 4 once that returns true. An effector in the success phase
 * calls DestroySubTask, and end state 4 calls Finish. InitialId 1 and TargetStateId 4 only work
 * while they match the SetId values below.
 */
namespace behaviac
{
	[GeneratedTypeMetaInfoAttribute]
	class State_bt_sub_SubTask_3_node1 : State
	{
		public State_bt_sub_SubTask_3_node1()
		{
			this.m_bIsEndState = false;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.SubTask)pAgent).Update();
			// BT_RUNNING means the state never completes on its own; only transition 3 moves the
			// FSM on.
			return EBTStatus.BT_RUNNING;
		}
	}


	[GeneratedTypeMetaInfoAttribute]
	class Precondition_bt_sub_SubTask_3_attach2 : Precondition
	{
		public Precondition_bt_sub_SubTask_3_attach2()
		{
			Phase = EPhase.E_ENTER;
			IsAnd = true;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			// The result is fixed at BT_SUCCESS, so entry to state 1 is never refused, and the
			// call runs as a side effect on enter.
			EBTStatus result = EBTStatus.BT_SUCCESS;
			((FENVEFEN.SubTask)pAgent).InitSubTask();
			return result;
		}
	}
	[GeneratedTypeMetaInfoAttribute]
	class Transition_bt_sub_SubTask_3_attach3 : Transition
	{
		public Transition_bt_sub_SubTask_3_attach3()
		{
			TargetStateId = 4;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;

			do
			{
				{
					// Example: CheckProgress false sets BT_FAILURE and breaks out, leaving the FSM
					// in state 1; true keeps BT_SUCCESS, so target id 4 is taken. The cast throws
					// if the agent is not a FENVEFEN.SubTask.
					bool opr_equal_return_value = (((FENVEFEN.SubTask)pAgent).CheckProgress() == true);
					if (!opr_equal_return_value)
					{
						result = EBTStatus.BT_FAILURE;

						break;
					}

				}
			} while (false);

			return result;
		}
	}

	[GeneratedTypeMetaInfoAttribute]
	class Effector_bt_sub_SubTask_3_attach5 : Effector
	{
		public Effector_bt_sub_SubTask_3_attach5()
		{
			Phase = EPhase.E_SUCCESS;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;

			((FENVEFEN.SubTask)pAgent).DestroySubTask();
	
			return result;
		}
	}

	[GeneratedTypeMetaInfoAttribute]
	class State_bt_sub_SubTask_3_node4 : State
	{
		public State_bt_sub_SubTask_3_node4()
		{
			this.m_bIsEndState = true;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.SubTask)pAgent).Finish();
			return EBTStatus.BT_RUNNING;
		}
	}

	public static class bt_sub_SubTask_3 
	{
		public static bool build_behavior_tree(behaviac.BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			bt.SetId(-1);
			bt.SetName("sub/SubTask_3");
			bt.IsFSM = true;
			// Declares a local of type vector<int> on agent type FENVEFEN::SubTask under the given
			// name, with its initial value passed in serialized string form.
			bt.AddLocal("FENVEFEN::SubTask", "vector<int>", "_$local_task_param_$_0", "0:");
			{
				behaviac.FSM node0 = new behaviac.FSM();
				node0.SetClassNameString("FSM");
				node0.SetId(-1);
				node0.InitialId = 1;

				{
					behaviac.State_bt_sub_SubTask_3_node1 node1 = new behaviac.State_bt_sub_SubTask_3_node1();
					node1.SetClassNameString("State");
					node1.SetId(1);

					{
						behaviac.Precondition_bt_sub_SubTask_3_attach2 attach = new behaviac.Precondition_bt_sub_SubTask_3_attach2();
						attach.SetClassNameString("Precondition");
						attach.SetId(2);
						node1.Attach(attach
							, true
							, false
							, false
						);
					}
					{
						behaviac.Transition_bt_sub_SubTask_3_attach3 attach = new behaviac.Transition_bt_sub_SubTask_3_attach3();
						attach.SetClassNameString("Transition");
						attach.SetId(3);
						node1.Attach(attach
							, false
							, false
							, true
						);
					}
					{
						behaviac.Effector_bt_sub_SubTask_3_attach5 attach = new behaviac.Effector_bt_sub_SubTask_3_attach5();
						attach.SetClassNameString("Effector");
						attach.SetId(5);
						node1.Attach(attach
							, false
							, true
							, false
						);
					}
					node0.AddChild(node1);
					node0.SetHasEvents(node0.HasEvents() | node1.HasEvents());
				}

				{
					behaviac.State_bt_sub_SubTask_3_node4 node4 = new behaviac.State_bt_sub_SubTask_3_node4();
					node4.SetClassNameString("State");
					node4.SetId(4);
					node0.AddChild(node4);
					node0.SetHasEvents(node0.HasEvents() | node4.HasEvents());
				}
				bt.AddChild(node0);
			}
	        return true;
		}
	}
}
