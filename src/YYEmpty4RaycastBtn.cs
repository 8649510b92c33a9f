/*
 * A Graphic that draws no geometry but can still receive UI raycasts and events.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 空的图片用于接受事件
/// </summary>
public class YYEmpty4RaycastBtn : MaskableGraphic
{
	protected YYEmpty4RaycastBtn()
	{
		base.useLegacyMeshGeneration = false;
	}

	protected override void OnPopulateMesh(VertexHelper vh)
	{
		vh.Clear();
	}
}
