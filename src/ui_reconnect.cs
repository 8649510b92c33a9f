/*
 * Opens a reconnect overlay by name through GlobalFunction.OpenPanel and, in the same call,
 * requests the arena log from ArenaProxy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

class ui_reconnect : BaseUIPanel
{
	Transform b_chonglian;
	Transform b_denglu;

	public ui_reconnect()
	{
	}

	public static void OpenPanel(System.Action<GameObject ,  object> openedHandle = null, object body = null)
    {
		string name = "ui_reconnect";
		OpenPanelMsg msgData = new OpenPanelMsg(); ;
		msgData.Depth = 0;
		msgData.IsFullScreen = false;
		msgData.ABName = name;
		msgData.PanelName = name;
		msgData.OpenedHandle = openedHandle;
		msgData.Body = body;
		GlobalFunction.OpenPanel(name , msgData);
		Proxy<ArenaProxy>.Instance.c2s_get_arena_log();		
    }
    void Start ()
	{
		// Sets a high sorting order and moves each direct child to local position (0, 0, -1000),
		// replacing any x and y the prefab gave it.
		GetComponent<Canvas>().sortingOrder = 10000;

		Vector3 vec = new Vector3(0, 0, -1000);

		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).localPosition = vec;
		}
	}
	public override void OnDestroy()
	{
		base.OnDestroy();
	}
}
