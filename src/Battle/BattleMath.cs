/*
 * Holds a fixed lookup from target counts one to six to Fix64 values, which BattleFormula reads
 * for its multi-target damage factor.
 */
using System.Collections.Generic;

using UnityEngine;

namespace Battle
{
	internal class BattleMath
	{
		public static readonly Dictionary<int, Fix64> Sqrl = new Dictionary<int, Fix64>
		{
			{
				1,
				Fix64.FromRaw(4294967296L)
			},
			{
				2,
				Fix64.FromRaw(6073942750L)
			},
			{
				3,
				Fix64.FromRaw(7438883357L)
			},
			{
				4,
				Fix64.FromRaw(8589934592L)
			},
			{
				5,
				Fix64.FromRaw(9603546874L)
			},
			{
				6,
				Fix64.FromRaw(10520092895L)
			}
		};
	}
}
