/*
 * Recomputes the node state, custom rules and focused node for a settable graph manager.
 */
using System;

namespace Game.Graph
{
	public interface INodeStateManager : IDisposable
	{
		IGraphManager GraphManager { get; set; }


		void UpdateNodeState();

		void UpdateCustomRule();

		void UpdateFocusedNode();
	}
}
