/*
 * Lets the player enter a new character name and send it for registration. The field is filled
 * with a random name on refresh and again when the random button is pressed. Surrogate characters
 * are stripped as the user types. CheckName tests the name's weighted length locally before it is
 * sent with the saved access token. Errors from the server arrive through the
 * ui_create_role_refresh notification and are shown in b_error_info.
 */
using System.Text.RegularExpressions;
using System.Platform;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

internal class ui_create_role : BaseUIPanel
{
	private Button b_btn_create;
	private Button b_btn_random;
	private TextMeshProUGUI b_error_info;
	private InputField b_InputField;

	private GameObject mSceneObj;

	public override void SetPanlAttribite()
	{
		PanelName = GetType().ToString();
	}

	public override void RegNotifacationAndHandler()
	{
		RegNotifacationAndHandler(ENotificationIDs.ui_create_role_refresh, OnRefresh);
	}
	public override void AddComponentEvents()
	{
		Utility.AddButtonEvent(b_btn_create, OnCreateRole);
		Utility.AddButtonEvent(b_btn_random, OnRandomName);
		b_InputField.onValueChanged.AddListener(delegate (string content){
			// \p{Cs} matches UTF-16 surrogate code units, so any character outside the Basic
			// Multilingual Plane, such as most emoji, is removed.
			content = Regex.Replace(content, @"\p{Cs}", string.Empty);
			//检查emoji表情，再赋值回去
			b_InputField.text = content;
			//删了些字符，服务器返回错误信息也无效了，这里错误信息就要做置空
			b_error_info.text = string.Empty;
		});
	}

	public override void OnRefreshPanel(object obj)
	{
		Proxy<LoginProxy>.Instance.ShowLoginBg();

		b_InputField.text = Proxy<CreateRoleProxy>.Instance.RandomName();
	}

	// 点击创建角色事件
	public void OnCreateRole()
	{
        // Only a name that passes CheckName is sent, together with the contents of the persistent
        // file "accessToken".
        if (CheckName(b_InputField.text))
		    Proxy<CreateRoleProxy>.Instance.c2s_register(PlatformAPI.LoadPersistentFile("accessToken"), b_InputField.text);
	}

	public bool CheckName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(1173));
            return false;
        }

        // ASCII letters and digits count 1 and every other character counts 2, with a limit of 14.
        // For example, "hero12" scores 6 and seven Chinese characters score 14, so both pass,
        // while eight Chinese characters score 16 and fail.
        int num = 0;

        foreach (var c in name.ToCharArray())
        {
            if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
                num++;
            else
                num += 2;
        }

        if (num > 14)
        {
            GlobalFunction.ShowTipsWords(CommonMsgConfig.instance.GetString(1174));
            return false;
        }

        return true;
    }

	public void OnRandomName()
	{
		b_InputField.text = Proxy<CreateRoleProxy>.Instance.RandomName();
	}

	public void OnRefresh(INotification noti)
	{
		// The notification body is expected to be a string.
		b_error_info.text = (string)noti.Body;
	}

	public override void OnDestroy()
	{ 
		base.OnDestroy();
		if (mSceneObj != null)
		{
			Destroy(mSceneObj);
		}
	}
}
