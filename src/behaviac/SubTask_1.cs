/*
 * Builds a two-state FSM named "sub/SubTask_1" for a FENVEFEN.SubTask agent and defines the
 * transition, effector and end-state nodes it uses. State 1 is the start, and its transition polls
 * CheckProgress and moves to state 4 once that succeeds. State 4 then calls Finish, while the
 * effector runs DestroySubTask in the success phase. Node ids tie the parts together, so InitialId
 * 1 and TargetStateId 4 must match the SetId values in build_behavior_tree.
 */
namespace behaviac
{
	[GeneratedTypeMetaInfoAttribute]
	class Transition_bt_sub_SubTask_1_attach3 : Transition
	{
		public Transition_bt_sub_SubTask_1_attach3()
		{
			TargetStateId = 4;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			EBTStatus result = EBTStatus.BT_SUCCESS;

			do
			{
				{
					// The cast throws InvalidCastException if the tree runs on an agent that is
					// not a FENVEFEN.SubTask. Example: CheckProgress false yields BT_FAILURE and
					// the FSM stays in state 1; true leaves BT_SUCCESS.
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
	class Effector_bt_sub_SubTask_1_attach5 : Effector
	{
		public Effector_bt_sub_SubTask_1_attach5()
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
	class State_bt_sub_SubTask_1_node4 : State
	{
		public State_bt_sub_SubTask_1_node4()
		{
			// Flags id 4 as the FSM's end state; its update still calls Finish and returns
			// BT_RUNNING on every tick it runs.
			this.m_bIsEndState = true;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.SubTask)pAgent).Finish();
			return EBTStatus.BT_RUNNING;
		}
	}

	public static class bt_sub_SubTask_1 
	{
		public static bool build_behavior_tree(behaviac.BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			bt.SetId(-1);
			bt.SetName("sub/SubTask_1");
			bt.IsFSM = true;
			{
				behaviac.FSM node0 = new behaviac.FSM();
				node0.SetClassNameString("FSM");
				node0.SetId(-1);
				node0.InitialId = 1;

				{
					behaviac.State_bt_sub_SubTask_1_node1 node1 = new behaviac.State_bt_sub_SubTask_1_node1();
					node1.SetClassNameString("State");
					node1.SetId(1);

					{
						behaviac.Precondition_bt_sub_SubTask_1_attach2 attach = new behaviac.Precondition_bt_sub_SubTask_1_attach2();
						attach.SetClassNameString("Precondition");
						attach.SetId(2);
						node1.Attach(attach
							, true
							, false
							, false
						);
					}
					{
						behaviac.Transition_bt_sub_SubTask_1_attach3 attach = new behaviac.Transition_bt_sub_SubTask_1_attach3();
						attach.SetClassNameString("Transition");
						attach.SetId(3);
						// The three flags mark the attachment as precondition, effector or
						// transition, in that order, matching how ids 2, 5 and 3 are attached.
						node1.Attach(attach
							, false
							, false
							, true
						);
					}
					{
						behaviac.Effector_bt_sub_SubTask_1_attach5 attach = new behaviac.Effector_bt_sub_SubTask_1_attach5();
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
					behaviac.State_bt_sub_SubTask_1_node4 node4 = new behaviac.State_bt_sub_SubTask_1_node4();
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
