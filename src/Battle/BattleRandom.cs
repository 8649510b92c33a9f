/*
 * Draws battle random numbers from a precomputed list kept on the battle info rather than
 * generating them per call, so a run that starts from the same list and index gets the same draws.
 * Each draw reads the value at the 1-based randomIndex, logs it with the call stack, and advances
 * the index, wrapping from the list's end back to 1. The public helpers turn that raw value into a
 * pass check, a fixed-point rate or a list index.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
/// <summary>
/// Battle random.
/// </summary>
namespace Battle{
	class BattleRandom : Singleton<BattleRandom>
	{
		private int InvokeIndex = 0;
		public BattleRandom ()
		{
		
		}

		public int RandIndex{
			get{
				return BattleManager.instance.BattleInfo.randomIndex;
			}
		}

		public void PrintRand()
		{
			var battleInfo = BattleManager.instance.BattleInfo;
			List<int> randList = battleInfo.randomList;
			int index = battleInfo.randomIndex;
			string randListString = string.Empty;
			for (int i = 0; i < randList.Count; i++) {
				randListString += " " + i + ":" + randList[i];
			}
			UnityEngine.Debug.LogWarningFormat (" == Turn: {2}, == Random Index:{0} list:{1}", index, randListString, BattleManager.instance.TotalTurn);
		}


		public bool IsPassRandom(int numerator){
			// Passes when the drawn value is at or below numerator; with values from
			// GenerateBattleRandomList, numerator 2500 passes for draws 0 through 2500.
			return GetRandom () <= numerator;
		}


		public void GenerateBattleRandomList(){
			var battleInfo = BattleManager.instance.BattleInfo;
			battleInfo.randomList = new List<int> (10);
			// Replaces any existing list with ten values in 0 to 9999; randomIndex is not reset
			// here.
			for (int i = 1; i <= 10; i++) {
				battleInfo.randomList.Add (UnityEngine.Random.Range(0, 10000));
			}
		}


		public T GetRandomList<T>(List<T> list){
			int index = GetRandomIndex<T>(list);
            return list[index];
		}

		public int GetRandomIndex<T>(List<T> list){
			int count = list.Count();
			return GetRandomIndex (count);
		}


		int GetRandomIndex(int length){
			Fix64 rate = GetRandomFixRate();
			// Scales length by the rate and truncates toward zero through the long cast.
			return (int)((long)(Fix64.c(length)*rate));
		}


		public Fix64 GetRandomFixRate(){
			Fix64 rate = GetRandomFix ();
			return rate / BattleFormula.rate_denominator;
		}


		public Fix64 GetRandomFix(){
			int randomValue = GetRandom ();
			return new Fix64 (randomValue);
		}


		int GetRandom(){
			var battleInfo = BattleManager.instance.BattleInfo;
			List<int> rs = battleInfo.randomList;
			int index = battleInfo.randomIndex;
			int value = rs [index - 1];	//from 1
			UnityEngine.Debug.LogWarningFormat ("======= Random Invko ==== {0} Index:{2},  === {1}", InvokeIndex, OutputCallStack (), index);
			InvokeIndex++;
			incrementRandomIndex ();
			return value;
		}


		public int GetCurrentRandom(){
			var battleInfo = BattleManager.instance.BattleInfo;
			List<int> rs = battleInfo.randomList;
			int index = battleInfo.randomIndex;
			int value = rs [index - 1];	//from 1
			return value;
		}

		void incrementRandomIndex(){
			var battleInfo = BattleManager.instance.BattleInfo;
			List<int> randList = battleInfo.randomList;
			int index = battleInfo.randomIndex;
			index++;
			// Wraps after the last element: with ten values, index 10 becomes 1 rather than 11.
			if (index > randList.Count) {
				index = 1;
			}
			battleInfo.randomIndex = index;
		}



		/// <summary>
		/// Resets only the log counter; randomIndex and the list on the battle info are left as
		/// they are.
		/// </summary>
		public void  Clear(){
			InvokeIndex = 0;
		}


		public static string OutputCallStack()
		{
			StackTrace st = new StackTrace ();  
			StackFrame[] sfs = st.GetFrames ();  
			string stackTrace = string.Empty;
			for (int i = 1; i < sfs.Length; ++i)  
			{  
				var method = sfs [i].GetMethod ();
				stackTrace += string.Format ("[CALL STACK][{0}]: {1}.{2}\n", i, method.DeclaringType.FullName, method.Name);
			}  
			return stackTrace;
		}
	}
}
