/*
 * Quantity picker panel: a keypad and text field let the user choose an amount up to the request's
 * max, show count times price when selling, and on confirm broadcast the request with the chosen
 * count before going back. Every handler writes b_input.text and then calls SetGoldTxt, which
 * parses that text back into info.count, so the field holds the working amount. OnRefreshPanel
 * must run before any handler, since all of them read info.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

internal class ui_calculator : BaseUIPanel
{
	private InputField b_input;

	private Image b_obtain;

	private TextMeshProUGUI b_goldTxt;

	private Button b_closeBtn;

	private Button b_minBtn;

	private Button b_maxBtn;

	private Button b_numBtn7;

	private Button b_numBtn8;

	private Button b_numBtn9;

	private Button b_numBtnDel;

	private Button b_numBtn4;

	private Button b_numBtn5;

	private Button b_numBtn6;

	private Button b_numBtn0;

	private Button b_numBtn1;

	private Button b_numBtn2;

	private Button b_numBtn3;

	private Button b_numBtnConfirm;

	/// <summary>
	/// Set by OnRefreshPanel and read by every handler, including the input listener.
	/// </summary>
	private CalculatorInfo info;

	public override void AddComponentEvents()
	{
		Utility.SetButtonEvent(b_closeBtn, delegate ()
		{
			OnClickClose();
		});
		Utility.SetButtonEvent(b_minBtn, delegate ()
		{
			OnClickMinBtn();
		});
		Utility.SetButtonEvent(b_maxBtn, delegate ()
		{
			OnClickMaxBtn();
		});
		Utility.SetButtonEvent(b_numBtnDel, delegate ()
		{
			OnClickDelBtn();
		});
		Utility.SetButtonEvent(b_numBtnConfirm, delegate ()
		{
			OnClickConfirmBtn();
		});
		Utility.SetButtonEvent(b_numBtn0, delegate(Button btn)
		{
			OnClickNumBtn(btn);
		});
		Utility.SetButtonEvent(b_numBtn1, delegate(Button btn)
		{
			OnClickNumBtn(btn);
		});
		Utility.SetButtonEvent(b_numBtn2, delegate(Button btn)
		{
			OnClickNumBtn(btn);
		});
		Utility.SetButtonEvent(b_numBtn3, delegate(Button btn)
		{
			OnClickNumBtn(btn);
		});
		Utility.SetButtonEvent(b_numBtn4, delegate(Button btn)
		{
			OnClickNumBtn(btn);
		});
		Utility.SetButtonEvent(b_numBtn5, delegate(Button btn)
		{
			OnClickNumBtn(btn);
		});
		Utility.SetButtonEvent(b_numBtn6, delegate(Button btn)
		{
			OnClickNumBtn(btn);
		});
		Utility.SetButtonEvent(b_numBtn7, delegate(Button btn)
		{
			OnClickNumBtn(btn);
		});
		Utility.SetButtonEvent(b_numBtn8, delegate(Button btn)
		{
			OnClickNumBtn(btn);
		});
		Utility.SetButtonEvent(b_numBtn9, delegate(Button btn)
		{
			OnClickNumBtn(btn);
		});
		b_input.onValueChanged.AddListener(delegate(string v)
		{
			OnInputValueChanged(v);
		});
	}

	public override void SetPanlAttribite()
	{
		PanelName = GetType().ToString();
		IsInStackAndFullScreen = false;
		IsInStack = true;
	}

	public override void OnRefreshPanel(object obj)
	{
		// Expects a CalculatorInfo; the field starts at the full allowed amount.
		info = (obj as CalculatorInfo);
		b_input.text = info.max.ToString();
		SetGoldTxt();
		// The price icon shows only when selling, matching SetGoldTxt, which writes gold text only
		// then.
		b_obtain.gameObject.SetActive(info.operation == CalculatorInfo.Operation.sell);
	}

	private void OnInputValueChanged(string valStr)
	{
		int result;
		// Unparseable text, including an empty field, counts as 0; the value is then clamped, e.g.
		// 250 with max 99 becomes 99.
		if (!int.TryParse(valStr, out result))
		{
			result = 0;
		}
		if (result < 0)
		{
			result = 0;
		}
		if (result > info.max)
		{
			result = info.max;
		}
		b_input.text = result.ToString();
		SetGoldTxt();
	}

	private void OnClickMinBtn()
	{
		b_input.text = "1";
		SetGoldTxt();
	}

	private void OnClickMaxBtn()
	{
		b_input.text = info.max.ToString();
		SetGoldTxt();
	}

	private void OnClickDelBtn()
	{
		// Drops the last character; removing the only digit leaves "0" so SetGoldTxt can still
		// parse it, e.g. "12" gives "1" and "7" gives "0".
		string text = b_input.text.Substring(0, b_input.text.Length - 1);
		if (text == string.Empty)
		{
			text = "0";
		}
		b_input.text = text;
		SetGoldTxt();
	}

	private void OnClickConfirmBtn()
	{
		// Reparsed here so the broadcast count matches the field as shown.
		info.count = Convert.ToInt32(b_input.text);
		GlobalFunction.SendNotification(ENotificationIDs.ui_calculator_confirm, info);
		OnClickClose();
	}

	private void OnClickNumBtn(Button btn)
	{
		// The digit is taken from the last character of the button's name, so each button name
		// must end in its digit.
		string text = btn.name.Substring(btn.name.Length - 1);
		string text2 = b_input.text;
		// A lone 0 is replaced rather than extended, e.g. "0" then 5 gives "5" while "12" then 5
		// gives "125"; anything above max snaps to max.
		text2 = ((text2 == "0") ? text : (text2 + text));
		if (Convert.ToInt32(text2) > info.max)
		{
			text2 = info.max.ToString();
		}
		b_input.text = text2;
		SetGoldTxt();
	}

	private void SetGoldTxt()
	{
		info.count = Convert.ToInt32(b_input.text);
		if (info.operation == CalculatorInfo.Operation.sell)
		{
			// E.g. count 3 at price 40 shows 120.
			b_goldTxt.text = (info.count * info.price).ToString();
		}
	}

	private void OnClickClose()
	{
		// Leaves through ViewControl's back navigation, as the panel is registered in the stack.
		Singleton<ViewControl>.instance.DoBack();
	}
}
