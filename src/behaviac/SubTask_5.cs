/*
 * Sets up "sub/SubTask_5" as a finite state machine over a FENVEFEN.SubTask agent and defines its
 * states and attachments. State 1 is the initial state: a precondition calls InitSubTask on entry,
 * the state calls Update and stays running, and a transition polls CheckProgress and targets state
 * 4 when it is true. State 4 is the end state and calls Finish, and effector 5 calls
 * DestroySubTask in the success phase. Ids 1 to 5 must match between the constructors and
 * build_behavior_tree.
 */
namespace behaviac
{
	[GeneratedTypeMetaInfoAttribute]
	class State_bt_sub_SubTask_5_node1 : State
	{
		public State_bt_sub_SubTask_5_node1()
		{
			this.m_bIsEndState = false;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.SubTask)pAgent).Update();
			// Returning BT_RUNNING on each tick keeps state 1 active until transition 3 succeeds.
			return EBTStatus.BT_RUNNING;
		}
	}


	[GeneratedTypeMetaInfoAttribute]
	class Precondition_bt_sub_SubTask_5_attach2 : Precondition
	{
		public Precondition_bt_sub_SubTask_5_attach2()
		{
			Phase = EPhase.E_ENTER;
			IsAnd = true;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;
			((FENVEFEN.SubTask)pAgent).InitSubTask();
			return result;
		}
	}
	[GeneratedTypeMetaInfoAttribute]
	class Transition_bt_sub_SubTask_5_attach3 : Transition
	{
		public Transition_bt_sub_SubTask_5_attach3()
		{
			// This id must equal the SetId given to State_bt_sub_SubTask_5_node4 below.
			TargetStateId = 4;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;

			do
			{
				{
					// Example: CheckProgress false gives BT_FAILURE via the break, while true
					// keeps BT_SUCCESS. A null pAgent throws on the call, and a non-SubTask agent
					// throws on the cast.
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
	class Effector_bt_sub_SubTask_5_attach5 : Effector
	{
		public Effector_bt_sub_SubTask_5_attach5()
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
	class State_bt_sub_SubTask_5_node4 : State
	{
		public State_bt_sub_SubTask_5_node4()
		{
			this.m_bIsEndState = true;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.SubTask)pAgent).Finish();
			return EBTStatus.BT_RUNNING;
		}
	}

	public static class bt_sub_SubTask_5 
	{
		public static bool build_behavior_tree(behaviac.BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			bt.SetId(-1);
			bt.SetName("sub/SubTask_5");
			bt.IsFSM = true;
			{
				behaviac.FSM node0 = new behaviac.FSM();
				node0.SetClassNameString("FSM");
				node0.SetId(-1);
				// Starting at id 1 means node1's enter precondition, and with it InitSubTask,
				// comes before any Update or CheckProgress call.
				node0.InitialId = 1;

				{
					behaviac.State_bt_sub_SubTask_5_node1 node1 = new behaviac.State_bt_sub_SubTask_5_node1();
					node1.SetClassNameString("State");
					node1.SetId(1);

					{
						behaviac.Precondition_bt_sub_SubTask_5_attach2 attach = new behaviac.Precondition_bt_sub_SubTask_5_attach2();
						attach.SetClassNameString("Precondition");
						attach.SetId(2);
						node1.Attach(attach
							, true
							, false
							, false
						);
					}
					{
						behaviac.Transition_bt_sub_SubTask_5_attach3 attach = new behaviac.Transition_bt_sub_SubTask_5_attach3();
						attach.SetClassNameString("Transition");
						attach.SetId(3);
						node1.Attach(attach
							, false
							, false
							, true
						);
					}
					{
						behaviac.Effector_bt_sub_SubTask_5_attach5 attach = new behaviac.Effector_bt_sub_SubTask_5_attach5();
						attach.SetClassNameString("Effector");
						attach.SetId(5);
						// The flags mean precondition, effector and transition, in that order, so
						// here only the effector flag is set.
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
					behaviac.State_bt_sub_SubTask_5_node4 node4 = new behaviac.State_bt_sub_SubTask_5_node4();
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
