/*
 * View of a node. It is initialized under a parent GameObject with an x/z offset, loads its models
 * and refreshes from its Node.
 */
using System;
using UnityEngine;

namespace Game.Graph
{
	public interface INodeView : IDisposable
	{
		void Init(UnityEngine.GameObject p_parent_go, Vector2 p_offset_xz);


		Node Node { get; }

		Vector2 Position_XZ { get; }

		GameObject RootGo { get; }

		GameObject NormalGo { get; }


		void LoadModels();

		void UpdateNodeView();
	}
}
