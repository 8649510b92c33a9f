/*
 * Shows a modal message box built from a MsgBoxData: a text, an optional toggle and a row of
 * pooled buttons, one per callback entry. OnRefreshPanel builds the button pool and then fills the
 * UI, and ResetData refills it with new data. Each button click copies the toggle state into the
 * data, runs the matching callback and may close the panel. A battle_block_click notification is
 * sent with true on refresh and with false on destroy.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

class ui_common_box : BaseUIPanel
{
	/// <summary>
	/// Component on each spawned button; _index links the button back to its entry in
	/// _list_call_back.
	/// </summary>
	public class sure_item : MonoBehaviour
	{
		public Button b_item;
		public TextMeshProUGUI b_text;
		public int _index;
	}

	private Text b_text;
    private Toggle b_toggle;
    private GridLayoutGroup b_button_Grid;
    private sure_item b_t_sure_item;

	[HideInInspector] private MsgBoxData m_box_data;
	private PoolManager.PoolGroup m_box_pool_group = null;
	private PoolManager.PrefabPool m_box_pool = null;

	public override void SetPanlAttribite()
	{
		PanelName = GetType().ToString();
		IsHaveBg = true;
		IsBgClickClose = false;
    }

    public override void OnRefreshPanel(object obj)
	{
		GlobalFunction.SendNotification(ENotificationIDs.battle_block_click, true);
		// PoolCreate must run before OnRefreshUI, because OnRefreshUI despawns and spawns through
		// m_box_pool_group.
		PoolCreate();
		OnRefreshUI(obj as MsgBoxData);
    }

	public void OnRefreshUI(MsgBoxData data)
	{
		m_box_data = data;
		if (m_box_data != null)
		{
			// A zero _z_pos leaves child depth as it is; any other value sets z on every direct
			// child.
			if (m_box_data._z_pos != 0)
			{
				for (int i = 0; i < transform.childCount; i++)
				{
					Transform child = transform.GetChild(i);
					Vector3 pos = child.localPosition;
					pos.z = m_box_data._z_pos;
					child.localPosition = pos;
				}
			}
			// The canvas sorting order only changes for positive values.
			if (m_box_data._sort_order > 0)
			{
				GetComponent<Canvas>().sortingOrder = m_box_data._sort_order;
			}
			b_toggle.gameObject.SetActive(m_box_data._show_toggle);
			// The toggle is reset to off on each refresh, so an earlier choice does not reach
			// _toggleState.
			b_toggle.isOn = false;
			b_text.text = m_box_data._text;
			Vector2 space = b_button_Grid.spacing;
            // Exactly three buttons get the more negative spacing, which pulls the cells closer
            // together; any other count uses -4.3.
            if (m_box_data._bt_num == 3)
            {
	            space.x = -32.6f;
            }
            else
            {
	            space.x = -4.3f;
            }
            b_button_Grid.spacing = space;
			// Despawning first keeps a refresh through ResetData from adding to buttons left over
			// from earlier data.
			m_box_pool_group.DespawnAll();
            // _list_call_back must hold at least _bt_num entries, because the name is read for
            // each index from 0 to _bt_num - 1.
            for (int i = 0; i < m_box_data._bt_num; i++)
            {
				sure_item item = m_box_pool_group.Spawn(b_t_sure_item.transform, b_button_Grid.transform).GetComponent<sure_item>();
				item.transform.SetParent(b_button_Grid.transform, false);
				item._index = i;
				item.b_text.text = m_box_data._list_call_back[i]._name;
				Utility.SetButtonEvent(item.b_item, OnClickItem);
			}
		}
	}

	void PoolCreate()
	{
		this.m_box_pool_group = PoolManager.PoolManager.groups.Create("sure_item");
		this.m_box_pool = new PoolManager.PrefabPool();
		this.m_box_pool.logMessages = false;
		this.m_box_pool.prefab = this.b_t_sure_item.transform;
		this.m_box_pool_group.CreatePool(this.m_box_pool);
	}

	void PoolDelete()
	{
		if (this.m_box_pool_group != null)
		{
			this.m_box_pool_group.Destroy();
		}
	}

	public override void OnDestroy()
	{
		GlobalFunction.SendNotification(ENotificationIDs.battle_block_click, false);
		base.OnDestroy();
		PoolDelete();
	}

	private void OnClickItem(Button p_bt)
	{
		if (p_bt == null)
			return;

		// The handler receives the Button, and the sure_item component is looked up on the
		// button's parent.
		sure_item item = p_bt.transform.parent.GetComponent<sure_item>();
		if (item == null)
			return;

		// The state is copied before the callback runs, so the callback can read whether the
		// toggle was on.
		m_box_data._toggleState = b_toggle.isOn;
		// A missing entry or a null callback is skipped, but CloseThisUI still runs.
		if (m_box_data._list_call_back != null && m_box_data._list_call_back.Count > item._index
			&& m_box_data._list_call_back[item._index]._call_back != null)
		{
			m_box_data._list_call_back[item._index]._call_back(m_box_data);
		}
		CloseThisUI();
	}

	public override void ResetData(object obj)
	{
		OnRefreshUI(obj as MsgBoxData);
	}

	//关闭弹窗
	void CloseThisUI()
	{
		// _click_close defaults to true; when it is false the box stays open after a click.
		if (m_box_data._click_close)
		{
			GlobalFunction.ClosePanel("ui_common_box");
		}
	}
}

public class MsgBoxData
{
    public string _text;
	public object _obj;
    public bool _show_toggle;
	public bool _toggleState;
    public int _bt_num;
    public int _z_pos;
    public int _sort_order;
	public bool _click_close = true;

    /// <summary>
    /// The constructor creates this list empty, so callers can add entries directly.
    /// </summary>
    public List<MsgBoxItem> _list_call_back;

	public MsgBoxData()
	{
		_list_call_back = new List<MsgBoxItem>();
	}
}
public class MsgBoxItem
{
	public string _name;
	public UnityAction<MsgBoxData> _call_back;
}
