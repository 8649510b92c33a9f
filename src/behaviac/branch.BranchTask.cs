/*
 * Builds a set of behaviac behavior trees, one per numbered static class, and each tree drives a
 * FENVEFEN.BranchTask agent through a single sub-task. Each build_behavior_tree fills the
 * passed-in tree and attaches a Sequence with two steps. The first step is an Action that calls
 * StartSubTask with constants fixed in that action's constructor. The second is a WaitforSignal
 * node whose custom Condition succeeds only while CheckSubTask() returns true, and whose child
 * Action calls Finish(). Node classes are tied to their builder by the number at the end of their
 * names, and HasEvents flags are ORed from the leaves up to the tree after each subtree is
 * attached.
 */
namespace behaviac
{
	/// <summary>
	/// Builder for the tree named branch/BranchTask_1044. It creates its nodes from the classes
	/// ending in _1044, so renaming one of those classes means editing this method too.
	/// </summary>
	public static class bt_branch_BranchTask_1044
	{
		/// <summary>
		/// Fills the BehaviorTree passed in rather than creating one. Its only path ends in return
		/// true, so the result cannot report a failed build.
		/// </summary>
		public static bool build_behavior_tree(BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			// The root takes id -1, and the nodes below use 2 through 6, each once. A node added
			// to this tree needs an id not already used here.
			bt.SetId(-1);
			bt.SetName("branch/BranchTask_1044");
			// With IsFSM false, the root runs as a behavior tree, and node1 is executed as its
			// child rather than as a state.
			bt.IsFSM = (false);
			Sequence node1 = new Sequence();
			{
				node1.SetClassNameString("Sequence");
				node1.SetId(2);
				// Each node is attached to its parent before its own children are built. The order
				// of AddChild calls on node1 sets the order in which the Sequence runs them: node3
				// first, node5 second.
				bt.AddChild(node1);
				Action_bt_branch_BranchTask_1044_node3 node3 = new Action_bt_branch_BranchTask_1044_node3();
				{
					node3.SetClassNameString("Action");
					node3.SetId(3);
					node1.AddChild(node3);
					// The parent's HasEvents is ORed with the child's right after the child is
					// attached, so a true flag anywhere below reaches bt. If every flag is false,
					// every OR keeps false.
					node1.SetHasEvents(node1.HasEvents() | node3.HasEvents());
				}

				WaitforSignal node5 = new WaitforSignal();
				{
					node5.SetClassNameString("WaitforSignal");
					node5.SetId(5);
					node1.AddChild(node5);
					Condition_bt_branch_BranchTask_1044_node6 node6 = new Condition_bt_branch_BranchTask_1044_node6();
					{
						node6.SetClassNameString("Condition");
						node6.SetId(6);
						// node6 is registered as node5's custom condition instead of through
						// AddChild, so it is not one of node5's children. Its HasEvents is still
						// merged on the next line.
						node5.SetCustomCondition(node6);
						node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
					}

					Action_bt_branch_BranchTask_1044_node4 node4 = new Action_bt_branch_BranchTask_1044_node4();
					{
						node4.SetClassNameString("Action");
						node4.SetId(4);
						// node4 goes under node5 rather than node1, so it runs as part of the
						// WaitforSignal step and not as a third step of the Sequence.
						node5.AddChild(node4);
						node5.SetHasEvents(node5.HasEvents() | node4.HasEvents());
					}

					// This merge has to come after node6 and node4 have been folded into node5. If
					// it ran earlier, their events would never reach node1 or bt.
					node1.SetHasEvents(node1.HasEvents() | node5.HasEvents());
				}

				// Last link of the propagation chain: leaves into node5, node3 and node5 into
				// node1, node1 into bt. The tree's flag is complete only after this line runs.
				bt.SetHasEvents(bt.HasEvents() | node1.HasEvents());
			}
			return true;
		}
	}

	/// <summary>
	/// Start step of tree 1045. The constructor fixes the three arguments once, and update_impl
	/// hands them to StartSubTask each time the node runs.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1045_node3 : Action
	{
		/// <summary>
		/// Arguments for StartSubTask, assigned only in the constructor. The same List instance is
		/// passed on every call rather than a fresh one.
		/// </summary>
		int method_p0;
		FENVEFEN.SubTaskType method_p1;
		System.Collections.Generic.List<int> method_p2;

		public Action_bt_branch_BranchTask_1045_node3() {
			// The node's result option is set to BT_SUCCESS, which matches the status update_impl
			// returns.
			m_resultOption = EBTStatus.BT_SUCCESS;
			// The fields map to StartSubTask's parameters in order: this int first, then the
			// SubTaskType, then the list.
			method_p0 = 49;
			method_p1 = FENVEFEN.SubTaskType.killMonster;
			method_p2 = new System.Collections.Generic.List<int>();
			// Capacity matches the two items added next, so the list is sized once. Items keep
			// insertion order: 20013 at index 0, then 3 at index 1.
			method_p2.Capacity = 2;
			{
				int item = 20013;
				method_p2.Add(item);
			}
			{
				int item = 3;
				method_p2.Add(item);
			}
		}

		/// <summary>
		/// The agent is cast without a check. Each tree must therefore run on a FENVEFEN.BranchTask
		/// agent, or the cast throws.
		/// </summary>
		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);
			// Returns success at once without waiting for the sub-task, so the Sequence moves
			// straight on to the WaitforSignal node, which does the waiting.
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Condition for tree 1045's WaitforSignal. It has no fields, so its result depends only on
	/// what CheckSubTask() returns for the agent.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Condition_bt_branch_BranchTask_1045_node6 : Condition
	{

		public Condition_bt_branch_BranchTask_1045_node6() {
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			bool opl_r = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
			// The right operand is fixed to true, so the comparison simply passes the result of
			// CheckSubTask() through.
			bool opl_p = true;

			bool opl_o = opl_r == opl_p;
			// If CheckSubTask() returns false, false == true leaves opl_o false and the node
			// returns BT_FAILURE. If it returns true, the node returns BT_SUCCESS.
			return opl_o ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
		}
	}

	/// <summary>
	/// Final step of tree 1045. It calls Finish() and reports success, and because it sits under
	/// the WaitforSignal node it can only run after node3 has completed.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1045_node4 : Action
	{

		public Action_bt_branch_BranchTask_1045_node4() {
			m_resultOption = EBTStatus.BT_SUCCESS;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).Finish();
			// Returns BT_SUCCESS no matter what Finish() does. Any value Finish() returns is
			// ignored.
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Builder for branch/BranchTask_1045, with the same layout and ids as the 1044 builder. Only
	/// the tree name and the _1045 node classes differ.
	/// </summary>
	public static class bt_branch_BranchTask_1045
	{
		public static bool build_behavior_tree(BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			bt.SetId(-1);
			bt.SetName("branch/BranchTask_1045");
			bt.IsFSM = (false);
			// The node3 created here always returns BT_SUCCESS, so this Sequence always goes on to
			// node5. Under standard Sequence rules, a failing child would stop it at that child.
			Sequence node1 = new Sequence();
			{
				node1.SetClassNameString("Sequence");
				node1.SetId(2);
				bt.AddChild(node1);
				Action_bt_branch_BranchTask_1045_node3 node3 = new Action_bt_branch_BranchTask_1045_node3();
				{
					node3.SetClassNameString("Action");
					node3.SetId(3);
					node1.AddChild(node3);
					node1.SetHasEvents(node1.HasEvents() | node3.HasEvents());
				}

				WaitforSignal node5 = new WaitforSignal();
				{
					node5.SetClassNameString("WaitforSignal");
					node5.SetId(5);
					node1.AddChild(node5);
					Condition_bt_branch_BranchTask_1045_node6 node6 = new Condition_bt_branch_BranchTask_1045_node6();
					{
						node6.SetClassNameString("Condition");
						node6.SetId(6);
						// Attaching the condition before node4 is added keeps the same build order
						// used in every builder of this file.
						node5.SetCustomCondition(node6);
						node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
					}

					Action_bt_branch_BranchTask_1045_node4 node4 = new Action_bt_branch_BranchTask_1045_node4();
					{
						node4.SetClassNameString("Action");
						node4.SetId(4);
						node5.AddChild(node4);
						node5.SetHasEvents(node5.HasEvents() | node4.HasEvents());
					}

					node1.SetHasEvents(node1.HasEvents() | node5.HasEvents());
				}

				bt.SetHasEvents(bt.HasEvents() | node1.HasEvents());
			}
			// Always true, as in every builder here.
			return true;
		}
	}

	/// <summary>
	/// Start action for tree 1046. It matches the 1045 one except for its arguments: 50,
	/// SubTaskType.storyEnd, and a one-item list.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1046_node3 : Action
	{
		int method_p0;
		FENVEFEN.SubTaskType method_p1;
		System.Collections.Generic.List<int> method_p2;

		public Action_bt_branch_BranchTask_1046_node3() {
			m_resultOption = EBTStatus.BT_SUCCESS;
			// The first argument rises by one from tree to tree: 49 in 1045, 50 here, and so on up
			// to 57 in 1053.
			method_p0 = 50;
			method_p1 = FENVEFEN.SubTaskType.storyEnd;
			method_p2 = new System.Collections.Generic.List<int>();
			// Capacity 1 for the single item added next, which becomes the list's only element, at
			// index 0.
			method_p2.Capacity = 1;
			{
				int item = 1040231;
				method_p2.Add(item);
			}
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);
			// Same immediate success as the other start actions; the wait for the sub-task belongs
			// to node5.
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Condition for tree 1046, with the same logic as in 1045: BT_SUCCESS only when CheckSubTask()
	/// is true, BT_FAILURE otherwise.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Condition_bt_branch_BranchTask_1046_node6 : Condition
	{

		public Condition_bt_branch_BranchTask_1046_node6() {
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			bool opl_r = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
			bool opl_p = true;

			bool opl_o = opl_r == opl_p;
			return opl_o ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
		}
	}

	/// <summary>
	/// Finish step for tree 1046. It runs as node5's child, after node3 has called StartSubTask.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1046_node4 : Action
	{

		public Action_bt_branch_BranchTask_1046_node4() {
			m_resultOption = EBTStatus.BT_SUCCESS;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).Finish();
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Builder for branch/BranchTask_1046. Layout: Sequence id 2 holding Action id 3, then
	/// WaitforSignal id 5 with Condition id 6 and Action id 4.
	/// </summary>
	public static class bt_branch_BranchTask_1046
	{
		public static bool build_behavior_tree(BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			bt.SetId(-1);
			// The number in this name matches the suffix of the class and of the node classes it
			// instantiates, 1046.
			bt.SetName("branch/BranchTask_1046");
			bt.IsFSM = (false);
			Sequence node1 = new Sequence();
			{
				node1.SetClassNameString("Sequence");
				node1.SetId(2);
				bt.AddChild(node1);
				Action_bt_branch_BranchTask_1046_node3 node3 = new Action_bt_branch_BranchTask_1046_node3();
				{
					node3.SetClassNameString("Action");
					node3.SetId(3);
					node1.AddChild(node3);
					node1.SetHasEvents(node1.HasEvents() | node3.HasEvents());
				}

				WaitforSignal node5 = new WaitforSignal();
				{
					node5.SetClassNameString("WaitforSignal");
					node5.SetId(5);
					node1.AddChild(node5);
					Condition_bt_branch_BranchTask_1046_node6 node6 = new Condition_bt_branch_BranchTask_1046_node6();
					{
						node6.SetClassNameString("Condition");
						node6.SetId(6);
						// As in the other trees, the condition is attached with
						// SetCustomCondition, so node5 ends up with a single child.
						node5.SetCustomCondition(node6);
						node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
					}

					Action_bt_branch_BranchTask_1046_node4 node4 = new Action_bt_branch_BranchTask_1046_node4();
					{
						node4.SetClassNameString("Action");
						node4.SetId(4);
						node5.AddChild(node4);
						node5.SetHasEvents(node5.HasEvents() | node4.HasEvents());
					}

					node1.SetHasEvents(node1.HasEvents() | node5.HasEvents());
				}

				bt.SetHasEvents(bt.HasEvents() | node1.HasEvents());
			}
			return true;
		}
	}

	/// <summary>
	/// Start action for tree 1047: first argument 51, SubTaskType.storyEnd, and a one-item list.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1047_node3 : Action
	{
		int method_p0;
		FENVEFEN.SubTaskType method_p1;
		System.Collections.Generic.List<int> method_p2;

		public Action_bt_branch_BranchTask_1047_node3() {
			m_resultOption = EBTStatus.BT_SUCCESS;
			method_p0 = 51;
			method_p1 = FENVEFEN.SubTaskType.storyEnd;
			method_p2 = new System.Collections.Generic.List<int>();
			// Capacity 1 matches the single Add that follows.
			method_p2.Capacity = 1;
			{
				int item = 1040241;
				method_p2.Add(item);
			}
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Condition for tree 1047, which succeeds only while CheckSubTask() is true.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Condition_bt_branch_BranchTask_1047_node6 : Condition
	{

		public Condition_bt_branch_BranchTask_1047_node6() {
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			bool opl_r = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
			bool opl_p = true;

			bool opl_o = opl_r == opl_p;
			return opl_o ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
		}
	}

	/// <summary>
	/// Finish step for tree 1047. It always returns BT_SUCCESS once Finish() has been called.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1047_node4 : Action
	{

		public Action_bt_branch_BranchTask_1047_node4() {
			m_resultOption = EBTStatus.BT_SUCCESS;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).Finish();
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Builder for branch/BranchTask_1047, with the same node ids and build order as the other
	/// builders in this file.
	/// </summary>
	public static class bt_branch_BranchTask_1047
	{
		public static bool build_behavior_tree(BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			bt.SetId(-1);
			bt.SetName("branch/BranchTask_1047");
			bt.IsFSM = (false);
			Sequence node1 = new Sequence();
			{
				node1.SetClassNameString("Sequence");
				node1.SetId(2);
				bt.AddChild(node1);
				Action_bt_branch_BranchTask_1047_node3 node3 = new Action_bt_branch_BranchTask_1047_node3();
				{
					node3.SetClassNameString("Action");
					node3.SetId(3);
					node1.AddChild(node3);
					node1.SetHasEvents(node1.HasEvents() | node3.HasEvents());
				}

				WaitforSignal node5 = new WaitforSignal();
				{
					node5.SetClassNameString("WaitforSignal");
					node5.SetId(5);
					node1.AddChild(node5);
					Condition_bt_branch_BranchTask_1047_node6 node6 = new Condition_bt_branch_BranchTask_1047_node6();
					{
						node6.SetClassNameString("Condition");
						node6.SetId(6);
						node5.SetCustomCondition(node6);
						node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
					}

					Action_bt_branch_BranchTask_1047_node4 node4 = new Action_bt_branch_BranchTask_1047_node4();
					{
						node4.SetClassNameString("Action");
						node4.SetId(4);
						node5.AddChild(node4);
						node5.SetHasEvents(node5.HasEvents() | node4.HasEvents());
					}

					node1.SetHasEvents(node1.HasEvents() | node5.HasEvents());
				}

				// The tree's HasEvents is settled only after node1 has merged both of its steps.
				bt.SetHasEvents(bt.HasEvents() | node1.HasEvents());
			}
			return true;
		}
	}

	/// <summary>
	/// Start action for tree 1048. Apart from 1045, it is the only tree here with a two-item list,
	/// and it uses SubTaskType.obtainGoods and first argument 52.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1048_node3 : Action
	{
		int method_p0;
		FENVEFEN.SubTaskType method_p1;
		System.Collections.Generic.List<int> method_p2;

		public Action_bt_branch_BranchTask_1048_node3() {
			m_resultOption = EBTStatus.BT_SUCCESS;
			method_p0 = 52;
			method_p1 = FENVEFEN.SubTaskType.obtainGoods;
			method_p2 = new System.Collections.Generic.List<int>();
			// Capacity 2 for the two items added next, in order: 90008 at index 0, then 1 at index
			// 1.
			method_p2.Capacity = 2;
			{
				int item = 90008;
				method_p2.Add(item);
			}
			{
				int item = 1;
				method_p2.Add(item);
			}
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Condition for tree 1048. Like the others, it has no state and relies on CheckSubTask()
	/// alone.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Condition_bt_branch_BranchTask_1048_node6 : Condition
	{

		public Condition_bt_branch_BranchTask_1048_node6() {
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			bool opl_r = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
			bool opl_p = true;

			bool opl_o = opl_r == opl_p;
			return opl_o ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
		}
	}

	/// <summary>
	/// Finish step for tree 1048, reached only through node5.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1048_node4 : Action
	{

		public Action_bt_branch_BranchTask_1048_node4() {
			m_resultOption = EBTStatus.BT_SUCCESS;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).Finish();
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Builder for branch/BranchTask_1048. It attaches nodes in the same order as the other
	/// builders, so only the classes and the name differ.
	/// </summary>
	public static class bt_branch_BranchTask_1048
	{
		public static bool build_behavior_tree(BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			bt.SetId(-1);
			bt.SetName("branch/BranchTask_1048");
			bt.IsFSM = (false);
			Sequence node1 = new Sequence();
			{
				node1.SetClassNameString("Sequence");
				node1.SetId(2);
				bt.AddChild(node1);
				Action_bt_branch_BranchTask_1048_node3 node3 = new Action_bt_branch_BranchTask_1048_node3();
				{
					node3.SetClassNameString("Action");
					node3.SetId(3);
					node1.AddChild(node3);
					node1.SetHasEvents(node1.HasEvents() | node3.HasEvents());
				}

				WaitforSignal node5 = new WaitforSignal();
				{
					node5.SetClassNameString("WaitforSignal");
					node5.SetId(5);
					node1.AddChild(node5);
					Condition_bt_branch_BranchTask_1048_node6 node6 = new Condition_bt_branch_BranchTask_1048_node6();
					{
						node6.SetClassNameString("Condition");
						node6.SetId(6);
						node5.SetCustomCondition(node6);
						node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
					}

					Action_bt_branch_BranchTask_1048_node4 node4 = new Action_bt_branch_BranchTask_1048_node4();
					{
						node4.SetClassNameString("Action");
						node4.SetId(4);
						node5.AddChild(node4);
						node5.SetHasEvents(node5.HasEvents() | node4.HasEvents());
					}

					node1.SetHasEvents(node1.HasEvents() | node5.HasEvents());
				}

				// Final OR into bt, after node1 holds both of its children.
				bt.SetHasEvents(bt.HasEvents() | node1.HasEvents());
			}
			return true;
		}
	}

	/// <summary>
	/// Start action for tree 1049: first argument 53, SubTaskType.storyEnd, and a one-item list.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1049_node3 : Action
	{
		int method_p0;
		FENVEFEN.SubTaskType method_p1;
		System.Collections.Generic.List<int> method_p2;

		public Action_bt_branch_BranchTask_1049_node3() {
			m_resultOption = EBTStatus.BT_SUCCESS;
			method_p0 = 53;
			method_p1 = FENVEFEN.SubTaskType.storyEnd;
			method_p2 = new System.Collections.Generic.List<int>();
			// One item, so the capacity is set to 1.
			method_p2.Capacity = 1;
			{
				int item = 1040261;
				method_p2.Add(item);
			}
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Condition for tree 1049. It returns BT_FAILURE whenever CheckSubTask() is false.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Condition_bt_branch_BranchTask_1049_node6 : Condition
	{

		public Condition_bt_branch_BranchTask_1049_node6() {
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			bool opl_r = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
			bool opl_p = true;

			bool opl_o = opl_r == opl_p;
			return opl_o ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
		}
	}

	/// <summary>
	/// Finish step for tree 1049. It calls Finish() and then returns BT_SUCCESS.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1049_node4 : Action
	{

		public Action_bt_branch_BranchTask_1049_node4() {
			m_resultOption = EBTStatus.BT_SUCCESS;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).Finish();
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Builder for branch/BranchTask_1049. Node ids 2 to 6 repeat those of the other trees, since
	/// ids only have to be distinct within one tree.
	/// </summary>
	public static class bt_branch_BranchTask_1049
	{
		public static bool build_behavior_tree(BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			bt.SetId(-1);
			bt.SetName("branch/BranchTask_1049");
			bt.IsFSM = (false);
			Sequence node1 = new Sequence();
			{
				node1.SetClassNameString("Sequence");
				node1.SetId(2);
				bt.AddChild(node1);
				Action_bt_branch_BranchTask_1049_node3 node3 = new Action_bt_branch_BranchTask_1049_node3();
				{
					node3.SetClassNameString("Action");
					node3.SetId(3);
					node1.AddChild(node3);
					node1.SetHasEvents(node1.HasEvents() | node3.HasEvents());
				}

				WaitforSignal node5 = new WaitforSignal();
				{
					node5.SetClassNameString("WaitforSignal");
					node5.SetId(5);
					node1.AddChild(node5);
					Condition_bt_branch_BranchTask_1049_node6 node6 = new Condition_bt_branch_BranchTask_1049_node6();
					{
						node6.SetClassNameString("Condition");
						node6.SetId(6);
						node5.SetCustomCondition(node6);
						node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
					}

					Action_bt_branch_BranchTask_1049_node4 node4 = new Action_bt_branch_BranchTask_1049_node4();
					{
						node4.SetClassNameString("Action");
						node4.SetId(4);
						node5.AddChild(node4);
						node5.SetHasEvents(node5.HasEvents() | node4.HasEvents());
					}

					node1.SetHasEvents(node1.HasEvents() | node5.HasEvents());
				}

				// Completes the HasEvents chain for this tree.
				bt.SetHasEvents(bt.HasEvents() | node1.HasEvents());
			}
			return true;
		}
	}

	/// <summary>
	/// Start action for tree 1050: first argument 54, SubTaskType.storyEnd, and a one-item list.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1050_node3 : Action
	{
		int method_p0;
		FENVEFEN.SubTaskType method_p1;
		System.Collections.Generic.List<int> method_p2;

		public Action_bt_branch_BranchTask_1050_node3() {
			m_resultOption = EBTStatus.BT_SUCCESS;
			method_p0 = 54;
			method_p1 = FENVEFEN.SubTaskType.storyEnd;
			method_p2 = new System.Collections.Generic.List<int>();
			// Capacity 1 for the one element added below.
			method_p2.Capacity = 1;
			{
				int item = 1040271;
				method_p2.Add(item);
			}
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Condition for tree 1050. It maps CheckSubTask() true to BT_SUCCESS and false to BT_FAILURE.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Condition_bt_branch_BranchTask_1050_node6 : Condition
	{

		public Condition_bt_branch_BranchTask_1050_node6() {
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			bool opl_r = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
			bool opl_p = true;

			bool opl_o = opl_r == opl_p;
			return opl_o ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
		}
	}

	/// <summary>
	/// Finish step for tree 1050, run as the WaitforSignal node's child.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1050_node4 : Action
	{

		public Action_bt_branch_BranchTask_1050_node4() {
			m_resultOption = EBTStatus.BT_SUCCESS;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).Finish();
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Builder for branch/BranchTask_1050, following the same two-step Sequence layout.
	/// </summary>
	public static class bt_branch_BranchTask_1050
	{
		public static bool build_behavior_tree(BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			bt.SetId(-1);
			bt.SetName("branch/BranchTask_1050");
			bt.IsFSM = (false);
			Sequence node1 = new Sequence();
			{
				node1.SetClassNameString("Sequence");
				node1.SetId(2);
				bt.AddChild(node1);
				Action_bt_branch_BranchTask_1050_node3 node3 = new Action_bt_branch_BranchTask_1050_node3();
				{
					node3.SetClassNameString("Action");
					node3.SetId(3);
					node1.AddChild(node3);
					node1.SetHasEvents(node1.HasEvents() | node3.HasEvents());
				}

				WaitforSignal node5 = new WaitforSignal();
				{
					node5.SetClassNameString("WaitforSignal");
					node5.SetId(5);
					node1.AddChild(node5);
					Condition_bt_branch_BranchTask_1050_node6 node6 = new Condition_bt_branch_BranchTask_1050_node6();
					{
						node6.SetClassNameString("Condition");
						node6.SetId(6);
						node5.SetCustomCondition(node6);
						node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
					}

					Action_bt_branch_BranchTask_1050_node4 node4 = new Action_bt_branch_BranchTask_1050_node4();
					{
						node4.SetClassNameString("Action");
						node4.SetId(4);
						node5.AddChild(node4);
						node5.SetHasEvents(node5.HasEvents() | node4.HasEvents());
					}

					node1.SetHasEvents(node1.HasEvents() | node5.HasEvents());
				}

				// Folds node1's flag into the tree last, after both steps are attached.
				bt.SetHasEvents(bt.HasEvents() | node1.HasEvents());
			}
			return true;
		}
	}

	/// <summary>
	/// Start action for tree 1051: first argument 55, SubTaskType.storyEnd, and a one-item list.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1051_node3 : Action
	{
		int method_p0;
		FENVEFEN.SubTaskType method_p1;
		System.Collections.Generic.List<int> method_p2;

		public Action_bt_branch_BranchTask_1051_node3() {
			m_resultOption = EBTStatus.BT_SUCCESS;
			method_p0 = 55;
			method_p1 = FENVEFEN.SubTaskType.storyEnd;
			method_p2 = new System.Collections.Generic.List<int>();
			// Capacity 1 for a single item.
			method_p2.Capacity = 1;
			{
				int item = 1040281;
				method_p2.Add(item);
			}
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Condition for tree 1051, evaluated by node5 as its custom condition.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Condition_bt_branch_BranchTask_1051_node6 : Condition
	{

		public Condition_bt_branch_BranchTask_1051_node6() {
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			bool opl_r = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
			bool opl_p = true;

			bool opl_o = opl_r == opl_p;
			return opl_o ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
		}
	}

	/// <summary>
	/// Finish step for tree 1051. It returns BT_SUCCESS after calling Finish().
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1051_node4 : Action
	{

		public Action_bt_branch_BranchTask_1051_node4() {
			m_resultOption = EBTStatus.BT_SUCCESS;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).Finish();
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Builder for branch/BranchTask_1051, structured like the other builders.
	/// </summary>
	public static class bt_branch_BranchTask_1051
	{
		public static bool build_behavior_tree(BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			bt.SetId(-1);
			bt.SetName("branch/BranchTask_1051");
			bt.IsFSM = (false);
			Sequence node1 = new Sequence();
			{
				node1.SetClassNameString("Sequence");
				node1.SetId(2);
				bt.AddChild(node1);
				Action_bt_branch_BranchTask_1051_node3 node3 = new Action_bt_branch_BranchTask_1051_node3();
				{
					node3.SetClassNameString("Action");
					node3.SetId(3);
					node1.AddChild(node3);
					node1.SetHasEvents(node1.HasEvents() | node3.HasEvents());
				}

				WaitforSignal node5 = new WaitforSignal();
				{
					node5.SetClassNameString("WaitforSignal");
					node5.SetId(5);
					node1.AddChild(node5);
					Condition_bt_branch_BranchTask_1051_node6 node6 = new Condition_bt_branch_BranchTask_1051_node6();
					{
						node6.SetClassNameString("Condition");
						node6.SetId(6);
						node5.SetCustomCondition(node6);
						node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
					}

					Action_bt_branch_BranchTask_1051_node4 node4 = new Action_bt_branch_BranchTask_1051_node4();
					{
						node4.SetClassNameString("Action");
						node4.SetId(4);
						node5.AddChild(node4);
						node5.SetHasEvents(node5.HasEvents() | node4.HasEvents());
					}

					node1.SetHasEvents(node1.HasEvents() | node5.HasEvents());
				}

				// The tree-level HasEvents merge, done last.
				bt.SetHasEvents(bt.HasEvents() | node1.HasEvents());
			}
			return true;
		}
	}

	/// <summary>
	/// Start action for tree 1052: first argument 56, SubTaskType.storyEnd, and a one-item list.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1052_node3 : Action
	{
		int method_p0;
		FENVEFEN.SubTaskType method_p1;
		System.Collections.Generic.List<int> method_p2;

		public Action_bt_branch_BranchTask_1052_node3() {
			m_resultOption = EBTStatus.BT_SUCCESS;
			method_p0 = 56;
			method_p1 = FENVEFEN.SubTaskType.storyEnd;
			method_p2 = new System.Collections.Generic.List<int>();
			// Capacity 1 for the single Add below.
			method_p2.Capacity = 1;
			{
				int item = 1040291;
				method_p2.Add(item);
			}
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Condition for tree 1052. It succeeds only while CheckSubTask() returns true.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Condition_bt_branch_BranchTask_1052_node6 : Condition
	{

		public Condition_bt_branch_BranchTask_1052_node6() {
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			bool opl_r = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
			bool opl_p = true;

			bool opl_o = opl_r == opl_p;
			return opl_o ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
		}
	}

	/// <summary>
	/// Finish step for tree 1052, which sits under node5.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1052_node4 : Action
	{

		public Action_bt_branch_BranchTask_1052_node4() {
			m_resultOption = EBTStatus.BT_SUCCESS;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).Finish();
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Builder for branch/BranchTask_1052, with the same ids and order as the rest.
	/// </summary>
	public static class bt_branch_BranchTask_1052
	{
		public static bool build_behavior_tree(BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			bt.SetId(-1);
			bt.SetName("branch/BranchTask_1052");
			bt.IsFSM = (false);
			Sequence node1 = new Sequence();
			{
				node1.SetClassNameString("Sequence");
				node1.SetId(2);
				bt.AddChild(node1);
				Action_bt_branch_BranchTask_1052_node3 node3 = new Action_bt_branch_BranchTask_1052_node3();
				{
					node3.SetClassNameString("Action");
					node3.SetId(3);
					node1.AddChild(node3);
					node1.SetHasEvents(node1.HasEvents() | node3.HasEvents());
				}

				WaitforSignal node5 = new WaitforSignal();
				{
					node5.SetClassNameString("WaitforSignal");
					node5.SetId(5);
					node1.AddChild(node5);
					Condition_bt_branch_BranchTask_1052_node6 node6 = new Condition_bt_branch_BranchTask_1052_node6();
					{
						node6.SetClassNameString("Condition");
						node6.SetId(6);
						node5.SetCustomCondition(node6);
						node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
					}

					Action_bt_branch_BranchTask_1052_node4 node4 = new Action_bt_branch_BranchTask_1052_node4();
					{
						node4.SetClassNameString("Action");
						node4.SetId(4);
						node5.AddChild(node4);
						node5.SetHasEvents(node5.HasEvents() | node4.HasEvents());
					}

					node1.SetHasEvents(node1.HasEvents() | node5.HasEvents());
				}

				// Propagates node1's flag to the tree after both steps are merged.
				bt.SetHasEvents(bt.HasEvents() | node1.HasEvents());
			}
			return true;
		}
	}

	/// <summary>
	/// Start action for tree 1053, the last in this file: first argument 57, SubTaskType.storyEnd,
	/// and a one-item list.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1053_node3 : Action
	{
		int method_p0;
		FENVEFEN.SubTaskType method_p1;
		System.Collections.Generic.List<int> method_p2;

		public Action_bt_branch_BranchTask_1053_node3() {
			m_resultOption = EBTStatus.BT_SUCCESS;
			method_p0 = 57;
			method_p1 = FENVEFEN.SubTaskType.storyEnd;
			method_p2 = new System.Collections.Generic.List<int>();
			// Capacity 1 for the one element.
			method_p2.Capacity = 1;
			{
				int item = 1040310;
				method_p2.Add(item);
			}
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).StartSubTask(method_p0, method_p1, method_p2);
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Condition for tree 1053, with the same pass-through of CheckSubTask() against true.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Condition_bt_branch_BranchTask_1053_node6 : Condition
	{

		public Condition_bt_branch_BranchTask_1053_node6() {
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			bool opl_r = ((FENVEFEN.BranchTask)pAgent).CheckSubTask();
			bool opl_p = true;

			bool opl_o = opl_r == opl_p;
			return opl_o ? EBTStatus.BT_SUCCESS : EBTStatus.BT_FAILURE;
		}
	}

	/// <summary>
	/// Finish step for tree 1053. It calls Finish() and returns BT_SUCCESS.
	/// </summary>
	[GeneratedTypeMetaInfoAttribute()]
	internal class Action_bt_branch_BranchTask_1053_node4 : Action
	{

		public Action_bt_branch_BranchTask_1053_node4() {
			m_resultOption = EBTStatus.BT_SUCCESS;
		}

		protected override EBTStatus update_impl(Agent pAgent, EBTStatus childStatus)
		{
			((FENVEFEN.BranchTask)pAgent).Finish();
			return EBTStatus.BT_SUCCESS;
		}
	}

	/// <summary>
	/// Builder for branch/BranchTask_1053, the last of the builders here, with the same layout as
	/// the others.
	/// </summary>
	public static class bt_branch_BranchTask_1053
	{
		public static bool build_behavior_tree(BehaviorTree bt)
		{
			bt.SetClassNameString("BehaviorTree");
			bt.SetId(-1);
			bt.SetName("branch/BranchTask_1053");
			bt.IsFSM = (false);
			Sequence node1 = new Sequence();
			{
				node1.SetClassNameString("Sequence");
				node1.SetId(2);
				bt.AddChild(node1);
				Action_bt_branch_BranchTask_1053_node3 node3 = new Action_bt_branch_BranchTask_1053_node3();
				{
					node3.SetClassNameString("Action");
					node3.SetId(3);
					node1.AddChild(node3);
					node1.SetHasEvents(node1.HasEvents() | node3.HasEvents());
				}

				WaitforSignal node5 = new WaitforSignal();
				{
					node5.SetClassNameString("WaitforSignal");
					node5.SetId(5);
					node1.AddChild(node5);
					Condition_bt_branch_BranchTask_1053_node6 node6 = new Condition_bt_branch_BranchTask_1053_node6();
					{
						node6.SetClassNameString("Condition");
						node6.SetId(6);
						node5.SetCustomCondition(node6);
						node5.SetHasEvents(node5.HasEvents() | node6.HasEvents());
					}

					Action_bt_branch_BranchTask_1053_node4 node4 = new Action_bt_branch_BranchTask_1053_node4();
					{
						node4.SetClassNameString("Action");
						node4.SetId(4);
						node5.AddChild(node4);
						node5.SetHasEvents(node5.HasEvents() | node4.HasEvents());
					}

					// node5's flag is merged into node1 only after node6 and node4 have been
					// folded into node5.
					node1.SetHasEvents(node1.HasEvents() | node5.HasEvents());
				}

				bt.SetHasEvents(bt.HasEvents() | node1.HasEvents());
			}
			// Always true, as in every builder in this file.
			return true;
		}
	}

}
