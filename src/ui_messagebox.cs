/*
 * Shows a message box whose text, sorting order and depth come from the refresh argument. It hides
 * itself by playing an exit animation on the click area and closing the panel once the clip ends.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using TMPro;

class ui_messagebox : BaseUIPanel {
	private Transform b_reset_layer;
	private Button b_hotArea;
	private TextMeshProUGUI b_txt;

	public class MessageBoxData
	{
		public string _str;
		public int   sorting_layer;
		public float z_pox;
	}

	public override void AddComponentEvents ()
	{
		Utility.AddButtonEvent(b_hotArea,OnExitBtnClicked);
	}

	private MessageBoxData m_data;
	public override void OnRefreshPanel(object obj){
		// A MessageBoxData sets the text, sorting order and local z. A plain string sets only the
		// text. Null or empty text keeps the current text.
		if (obj is MessageBoxData) {
			m_data = obj as MessageBoxData;
			if (!string.IsNullOrEmpty(m_data._str)) {
				b_txt.text = m_data._str;
			}

			SortingGroup group = b_reset_layer.GetComponent<SortingGroup> ();
			if ( group != null ) {
				group.enabled = true;
				group.sortingOrder = m_data.sorting_layer;
			}

			Vector3 pox = b_reset_layer.localPosition;
			pox.z = m_data.z_pox;
			b_reset_layer.localPosition = pox;
		} else {
			string str = obj as string;
			if (!string.IsNullOrEmpty(str)) {
				b_txt.text = obj as string;
			}
		}
	}

	void OnExitBtnClicked() {
		Animation a = b_reset_layer.GetComponent<Animation>();
		// The clip length is read first so that the close timer fires only after the exit
		// animation has finished.
		float t = a.GetClip ("ui_alltips_messagebox_out").length;
		a.Play ("ui_alltips_messagebox_out");
		Singleton<TimerManager>.instance.AddTimerAction(t,delegate(object obj) {
			GlobalFunction.ClosePanel("ui_messagebox");
		});
	}
}
