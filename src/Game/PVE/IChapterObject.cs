/*
 * An attachment with an instance parameter and a countdown update call.
 */
using Game.Graph;
using System;

namespace Game.PVE
{
	public interface IChapterObject : IAttachment, IDisposable
	{
		IAttachment InitInstanceParam(int p_instance_param);

		int InstanceParam { get; }

		void OnUpdateCountDown();
	}
}
