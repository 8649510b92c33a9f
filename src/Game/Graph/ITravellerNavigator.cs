/*
 * Path state for one traveller: the previous target, the current target, the start node and the
 * moving path. It also takes move, portal, flash and stop requests, records the path, and gives a
 * revive node.
 */
using System;
using System.Collections.Generic;

namespace Game.Graph
{
	public interface ITravellerNavigator : IDisposable
	{
		ITraveller Traveller
		{
			get;
		}

		INode PreNavgationTarget
		{
			get;
			set;
		}

		List<INode> MovingPath
		{
			get;
			set;
		}

		INode MovingTarget
		{
			get;
			set;
		}

		INode StartMovingNode
		{
			get;
			set;
		}


		void MoveTo(int p_node_id, bool p_will_check_trigger);

		void PortalTo(int p_dst_node_id);

		void FlashTo(int p_node_id);

		void Stop();


		void RecordMovingPath(INode p_key_dot_object);

		INode GetReviveNode();
	}
}
