/*
 * Holds the left and right battle light references and helpers for putting actor objects into
 * render layers. Reset reads the original scene object from the scene controller and passes it to
 * SetLights. SwitchLights uses that same path for a given scene object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Battle
{
	internal class BattleLightControl : Singleton<BattleLightControl>
	{
		Transform battleLightLeft;
		Transform battleLightRigh;

		Light lightLeft;
		Light lightRigh;

		public void Reset ()
		{
			GameObject sceneGO = Singleton<BattleSceneControl>.instance.SceneGOOrgin;
			SetLights (sceneGO);
		}

		private void SetLights (GameObject sceneGO)
		{ 
		}

		public void SwitchLights (GameObject sceneGO)
		{
			SetLights (sceneGO);
		}

		//下个回合，换个右方站位前的灯光
		public void NextRightRound ()
		{ 
		}

		//把战斗角色加入到灯光裁剪层
		private void AddActorsToLayer (IEnumerable<IBattleActor> battleActors, LayerType type)
		{
			foreach (var item in battleActors) {
				AddActorsToLayer (item, type);
			}
		}

		/// <summary>
		/// Sorting order is set on the actor's object and its children, derived from the actor's
		/// battle ID through BattleHelper.
		/// </summary>
		private void AddActorsToLayer (IBattleActor battleActor, LayerType type)
		{
			BattleHelper.SetSortingOrderRecursively (battleActor.BattleID, battleActor.gameobject);
		}

		/// <summary>
		/// Walks the children depth first and assigns the layer to every descendant, but not to go
		/// itself.
		/// </summary>
		private void AddActorsToLayer (GameObject go, int layer)
		{
			for (int i = 0; i < go.transform.childCount; i++) {
				Transform item = go.transform.GetChild (i);
				item.gameObject.layer = layer;
				AddActorsToLayer (item.gameObject, layer);
			}
		}

		/// <summary>
		/// Combines two layer bits, e.g. layers 8 and 9 give 256 | 512 = 768.
		/// </summary>
		private int GetLayerMask (LayerType type1, LayerType type2)
		{
			return GetLayerMask ((int)type1) | GetLayerMask ((int)type2);
		}

		private int GetLayerMask (int layer)
		{
			// One bit per layer; C# masks an int shift count to 5 bits, so only layers 0 to 31 map
			// to distinct bits.
			return 1 << layer;
		}
	}
}
