/*
 * Runs battle coroutines on BattleManager's DummyMono, so that all of them share one host and
 * StopAll or Clear can halt every one at once.
 */
using System.Collections;
using UnityEngine;

namespace Battle
{
	internal sealed class BattleCoroutControl : Singleton<BattleCoroutControl>
	{
		public BattleCoroutControl() { }
		public Coroutine Start(IEnumerator enumerator)
		{
			return BattleManager.instance.DummyMono.StartCoroutine(enumerator);
		}

		public void Stop(IEnumerator enumerator)
		{
			// A null handle is ignored instead of being passed to Unity.
			if(null == enumerator)
			{
				return;
			}
			BattleManager.instance.DummyMono.StopCoroutine(enumerator);
		}

		public void Stop(Coroutine coroutine)
		{
			if(null == coroutine)
			{
				return;
			}
			BattleManager.instance.DummyMono.StopCoroutine(coroutine);
		}

		public void StopAll()
		{
			BattleManager.instance.DummyMono.StopAllCoroutines();
		}

		/// <summary>
		/// Clear is the same as StopAll, so it also ends coroutines that were started on DummyMono
		/// outside this class.
		/// </summary>
		public void Clear()
		{
			StopAll();
		}
	}
}
