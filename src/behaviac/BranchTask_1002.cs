/*
 * Defines the nodes and the builder for the behaviour tree named branch/BranchTask_1002. Its
 * Sequence starts a sub-task through the agent's StartSubTask, then waits in a WaitforSignal until
 * CheckSubTask returns true, then runs the child that calls Finish. All node code casts the agent
 * to FENVEFEN.BranchTask, so an agent of any other type throws InvalidCastException.
 */
namespace behaviac
{
	[GeneratedTypeMetaInfoAttribute]
	internal class Action_bt_branch_BranchTask_1002_node3 : Action
	{
		private int	method_p0;
		private FENVEFEN.SubTaskType	method_p1;
		System.Collections.Generic.List<int>	method_p2;
		public Action_bt_branch_BranchTask_1002_node3()
		{
			m_resultOption = EBTStatus.BT_SUCCESS;
			// StartSubTask receives 3, SubTaskType.obtainGoods and the two-element list [90001, 1]
			// on every update.
			method_p0 = (int)3;
			method_p1 = (FENVEFEN.SubTaskType)FENVEFEN.SubTaskType.obtainGoods;
			method_p2 = new System.Collections.Generic.List<int>();
			method_p2.Capacity = 2;
		{
			int	_act_tmp0 = (int)90001;
			method_p2.Add(_act_tmp0);
		}
		{
			int	_act_tmp0 = (int)1;
			method_p2.Add(_act_tmp0);
		}
		}
		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)(pAgent)).StartSubTask(method_p0, method_p1, method_p2);
			return EBTStatus.BT_SUCCESS;
		}
	}

	[GeneratedTypeMetaInfoAttribute]
	internal class Condition_bt_branch_BranchTask_1002_node6 : Condition
	{
		public Condition_bt_branch_BranchTask_1002_node6()
		{
		}
		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		
	{
			{
				bool	opr0 = (bool)((FENVEFEN.BranchTask)(pAgent)).CheckSubTask();
				bool	opr1 = (bool)true;
				// Equality with true passes CheckSubTask's result straight through: true maps to
				// BT_SUCCESS and false to BT_FAILURE.
				bool	_condition_result = (bool)opr0 == opr1;
				return _condition_result ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
			}
			
			}
	}

	[GeneratedTypeMetaInfoAttribute]
	internal class Action_bt_branch_BranchTask_1002_node4 : Action
	{
		public Action_bt_branch_BranchTask_1002_node4()
		{
			m_resultOption = EBTStatus.BT_SUCCESS;
		}
		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)(pAgent)).Finish();
			return EBTStatus.BT_SUCCESS;
		}
	}

	public static class bt_branch_BranchTask_1002
	{
		public static bool build_behavior_tree(behaviac.BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			bt.SetId(-1);
			bt.SetName(@"branch/BranchTask_1002");
			bt.IsFSM=(bool)(false);
			behaviac.Sequence node2 = new behaviac.Sequence();
			node2.SetClassNameString("Sequence");
			node2.SetId(2);
			{
				// HasEvents flags are merged bottom-up, with each child ORed into its parent after
				// being added, and node2 is ORed into the tree last.
				bt.AddChild(node2);
				{
		behaviac.Action node3 = new Action_bt_branch_BranchTask_1002_node3();
		node3.SetClassNameString("Action");
		node3.SetId(3);
		{
			node2.AddChild(node3);
			node2.SetHasEvents(node2.HasEvents() | node3.HasEvents());
		}
	}
	{
		behaviac.WaitforSignal node5 = new behaviac.WaitforSignal();
		node5.SetClassNameString("WaitforSignal");
		node5.SetId(5);
		{
			node2.AddChild(node5);
			{
				behaviac.Condition node6 = new Condition_bt_branch_BranchTask_1002_node6();
				node6.SetClassNameString("Condition");
				node6.SetId(6);
				{
					// The condition node6 gates node4, so the Finish call waits until CheckSubTask
					// succeeds.
					node5.SetCustomCondition(node6);
					node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
				}
			}
		{
			behaviac.Action node4 = new Action_bt_branch_BranchTask_1002_node4();
			node4.SetClassNameString("Action");
			node4.SetId(4);
			{
				node5.AddChild(node4);
				node5.SetHasEvents(node5.HasEvents() | node4.HasEvents());
			}
		}
			node2.SetHasEvents(node2.HasEvents() | node5.HasEvents());
		}
	}
				bt.SetHasEvents(bt.HasEvents() | node2.HasEvents());
			}
			return true;
		}
	}
}
