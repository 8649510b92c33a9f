/*
 * Queues damage numbers for each battle actor and shows them one at a time through the battle UI.
 * AddTextBloodToTarget adds the value and crit flag to that actor's queue. It starts a coroutine
 * on the shared coroutine controller only when the queue is idle. The coroutine drains the queue
 * with a fixed delay between numbers and marks it idle again once the queue is empty. Clear stops
 * every actor's coroutine and drops all queues.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 控制连续掉血的显示
namespace Battle
{
	internal class BattleBloodControl : Singleton<BattleBloodControl>
	{
		/// <summary>
		/// One queue record per target actor, created on the first hit and kept until Clear.
		/// </summary>
		Dictionary<IBattleActor, BloodQueueActor> bloodQueueDic = new Dictionary<IBattleActor, BloodQueueActor> ();

		public void AddTextBloodToTarget (IBattleActor target, int value, bool isCrit)
		{
			if (BattleManager.instance.IsLoading ()) {
				// loading状态不出血
				return;
			}

			BloodQueueActor bloodQueue;
            bloodQueueDic.TryGetValue (target, out bloodQueue);
			if (null == bloodQueue) {
				bloodQueue = CreateBloodQueueActor (target);
				bloodQueueDic [target] = bloodQueue;
			}
			// Both queues are enqueued and dequeued together, so the nth value is always shown
			// with the nth crit flag.
			bloodQueue.bloods.Enqueue (value);
			bloodQueue.crits.Enqueue (isCrit);

			// A running drain picks up the new entry by itself, so a second coroutine is started
			// only when the queue is idle.
			if (bloodQueue.isComplete) {
				bloodQueue.coroutine = Singleton<BattleCoroutControl>.instance.Start (ShowQueueBlood (bloodQueue));
			}
		}

		System.Collections.IEnumerator ShowQueueBlood (BloodQueueActor bloodQueue)
		{
			while (true) {
				// Set before the first wait so hits arriving during the delay are appended instead
				// of starting another coroutine.
				bloodQueue.isComplete = false;
				Singleton<BattleUIControl>.instance.ShowFontBlood (bloodQueue.bloods.Dequeue (), bloodQueue.target, bloodQueue.crits.Dequeue ());
				yield return new BattleWait (BattleConsts.BLOODFONT_DELAY_SHOW);
				// Checked after the wait, so a hit enqueued during the delay is shown on the next
				// loop instead of ending the drain.
				if (bloodQueue.bloods.Count <= 0) {
					bloodQueue.isComplete = true;
					yield break;
				}
			}
		}

		public void Reset ()
		{
		}

		public void Clear ()
		{
			foreach (var item in bloodQueueDic) {
				Singleton<BattleCoroutControl>.instance.Stop (item.Value.coroutine);
			}
			bloodQueueDic.Clear ();
		}

		private BloodQueueActor CreateBloodQueueActor (IBattleActor target)
		{
			BloodQueueActor bloodQueue = new BloodQueueActor () {
				target = target,
				bloods = new Queue<int> (),
				crits = new Queue<bool> (),
				isComplete = true,
			};
			return bloodQueue;
		}


		class BloodQueueActor
		{
			public IBattleActor target;
			public Queue<int> bloods;
			public Queue<bool> crits;
			public bool isComplete;//表示是否已经打完
			public Coroutine coroutine;
		}
	}
}
