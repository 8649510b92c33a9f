/*
 * One drag sample: a Vector3 movement delta and a float time.
 */
using UnityEngine;

namespace Game.Graph
{
	internal struct DragInfo
	{
		public Vector3 m_delta;

		public float m_time;
	}
}
