/*
 * Opens a full-screen, stacked panel whose bundle name and panel name are both ui_black_bg, and on
 * each refresh lifts its canvas to sorting order 9999 so it draws over canvases with lower orders.
 */
using UnityEngine;
using System;
using DG.Tweening;

class ui_black_bg : BaseUIPanel {

	public static void OpenPanel(Action<GameObject, object> openedHandle = null, object body = null) {
		string panelName = "ui_black_bg";
		OpenPanelMsg obj = new OpenPanelMsg {
			Depth = 0,
			IsFullScreen = true,
			ABName = panelName,
			PanelName = panelName,
			OpenedHandle = openedHandle,
			Body = body,
			IsInStack = true
		};

		GlobalFunction.OpenPanel(obj);
	}

	public override void OnRefreshPanel(object obj) {
		this.GetComponent<Canvas>().sortingOrder = 9999;
	}
}
