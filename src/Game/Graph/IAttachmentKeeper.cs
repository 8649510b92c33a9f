/*
 * Holds a list of attachment objects. Objects are added by scene object id, with an optional
 * attachment, and the whole set can be dropped onto a target node of a given graph manager.
 */
using System;
using System.Collections.Generic;

namespace Game.Graph
{
	public interface IAttachmentKeeper : IDisposable
	{
		List<IAttachmentObject> AttachmentObjectList { get; }

		IAttachmentObject AddAttachmentObject(int p_scene_object_id, IAttachment attachment = null);

		void DropAllAttachmentObjects(IGraphManager p_graph_manager, int p_target_node_id);
	}
}
