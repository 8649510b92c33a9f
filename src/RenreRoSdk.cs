/*
 * Adapts an Android platform SDK to the game's APIInterface: requests go out through the
 * RenreroAndroid bridge, and the SDK answers as strings to the On* callbacks, which parse them
 * into InitResult and LoginResult and update flags for initialized, initializing, logged in and
 * logging in. A successful login starts the game login through LoginProxy, while a failed login,
 * an error after init, or a logout schedules a quit and re-login on the timer. The sign methods
 * build query strings or parameter lists with an MD5 over the concatenated values and a fixed
 * suffix.
 */
using UnityEngine;
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Platform;
using System.Reflection;
using UnityEngine.EventSystems;
using System.Text;

#region 模型
/// <summary>
/// Filled by RenreRoDeserializeObject, which matches each public field name to a key in the SDK's
/// init string.
/// </summary>
public class InitResult
{
    public string accessAoken;
    public string tokenType;
    public int expires;
    public int expiresIn;
}

/// <summary>
/// Filled the same way from the login string; OnLogin reads status to decide success.
/// </summary>
public class LoginResult
{
    public string status;
    public int code;
    public string message;
    public string userId;
    public string token;
    public string sign;
    public string authCode;
    public string timeStamp;
    public string userName;
    public string loginType;
    public string refreshToken;
}

public class RenreroAPI : APIInterface
{
#region 成员方法

    public InitResult initData;
    public LoginResult loginData;

    /// <summary>
    /// Each operation has a done flag and an in-progress flag; the On* callbacks clear the
    /// in-progress flags.
    /// </summary>
    private bool m_hmInit;
    private bool m_hmInitining;
    private bool m_hmLogin;
    private bool m_hmLogining;
    /// <summary>
    /// Id of the one-second timer started by Login, kept so that the timer callback can remove
    /// itself.
    /// </summary>
    private int m_timerID;

    /// <summary>
    /// Parses key=value text rather than JSON: it finds the type's name in str, takes the text
    /// between the first '{' and the first '}' after it, strips spaces and single quotes, then
    /// splits on commas. Example: "LoginResult{status='success', code=0}" yields status=success and
    /// code=0. If the type name is absent, obj stays a fresh default instance.
    /// </summary>
    public static void RenreRoDeserializeObject<T>(out T obj, string str) where T : new()
    {
        obj = new T();
        Type type = obj.GetType();
        string tName = type.Name;
        int index = str.IndexOf(tName);
        if (index >= 0)
        {
            str = str.Substring(index);
            int index1 = str.IndexOf("{");
            int index2 = str.IndexOf("}");

            // If the '}' comes before the '{', the length is negative and Substring throws; OnInit
            // and OnLogin catch this.
            str = str.Substring(index1 + 1, index2 - index1 - 1);
            str = str.Replace(" ", string.Empty);
            str = str.Replace("'", string.Empty);
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string[] strArr = str.Split(',');
            for (int i = 0; i < strArr.Length; i++)
            {
                // Splits only at the first '=', so a value may itself contain '='. Pieces without
                // '=' are skipped, and a repeated key keeps its last value.
                string[] temp = strArr[i].Split(new char[] { '=' }, 2);
                if (temp.Length > 1)
                    dic[temp[0]] = temp[1];
            }

            FieldInfo[] fields = type.GetFields();
            for (int i = 0; i < fields.Length; i++)
            {
                string value;
                // Missing keys leave value null, and those fields, like fields with empty values,
                // keep their defaults.
                dic.TryGetValue(fields[i].Name, out value);

                if (string.IsNullOrEmpty(value)) continue;

                switch (Type.GetTypeCode(fields[i].FieldType))
                {
                    // An int field that fails to parse gets 0; fields of any type other than int
                    // and string are left untouched.
                    case TypeCode.Int32:
                        int valueInt; int.TryParse(value, out valueInt);
                        fields[i].SetValue(obj, valueInt);
                        break;
                    case TypeCode.String:
                        fields[i].SetValue(obj, value);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Only marks init as in progress; m_hmInit becomes true when OnInit arrives.
    /// </summary>
    public void Init()
    {
        m_hmInitining = true;
        RenreroAndroid.Init();
    }
    public void Login()
    {
        m_hmLogining = true;
        RenreroAndroid.Login();
        // After one second the timer removes itself and clears the platform-level IsLogining flag,
        // whether or not OnLogin has come; m_hmLogining is left to the callbacks.
        m_timerID = Singleton<TimerManager>.instance.AddTimerAction(1f, delegate (object a)
        {
            Singleton<TimerManager>.instance.RemoveTimer(m_timerID); PlatformAPI.Instance.IsLogining = false;
        });
    }
    /// <summary>
    /// The login flag is cleared at once, before the SDK answers.
    /// </summary>
    public void Logout()
    {
        m_hmLogin = false;
        RenreroAndroid.Logout();
    }

    /*
角色进入游戏上传角色信息（RoleName， Roleid， ServerId ， RoleLevel）
 */
    public void EnterGame(string RoleName, string RoleId, string ServerId, string RoleLevel)
    {
        RenreroAndroid.EnterGame(RoleName, RoleId, ServerId, RoleLevel);
    }
    /*
   支付接口( Amount, Serverid, Rolename,
                                  Rolelevel, Google_skuiD,
                                   Product_name,Ordernumber,
                                   Pay_extinfo)

  */
    public void Pay(string Amount, string Serverid, string Rolename,
                                   string Rolelevel, string Google_skuiD,
                                    string Product_name, string Ordernumber,
                                    string Pay_extinfo)
    {
        RenreroAndroid.Pay(Amount, Serverid, Rolename,
                                    Rolelevel, Google_skuiD,
                                    Product_name, Ordernumber,
                                    Pay_extinfo);
    }

    public bool IsInitSucess
    {
        get
        {
            return m_hmInit;
        }
    }
    public bool IsInitining
    {
        get
        {
            return m_hmInitining;
        }
        set
        {
            m_hmInitining = value;
        }
    }
    public bool IsLoginSucess
    {
        get
        {
            return m_hmLogin;
        }
    }
    public bool IsLogining
    {
        get
        {
            return m_hmLogining;
        }
        set
        {
            m_hmLogining = value;
        }
    }

    #endregion


    private string apiVersion = "1";
    public string signLogin(string channel, string clientType, string clientUUID)
    {
        // Unix-epoch seconds: the 1970-01-01 epoch is converted to local time so that it can be
        // subtracted from the local DateTime.Now, and the cast drops the fraction.
        long timestamp = (long)(DateTime.Now - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1))).TotalSeconds;
        // Requires loginData from an earlier OnLogin. The MD5 input is the values in query order
        // with no separators, followed by the fixed suffix, and the hex digest is lowercased;
        // clientUUID is sent as validCode.
        string md5 = PlatformAPI.Md5(apiVersion + loginData.userId + loginData.userName + loginData.token + loginData.authCode + timestamp + channel + clientType + clientUUID + "SIGN_SECRET_PLACEHOLDER").ToLower();
        string p = "apiVersion=" + apiVersion + "&userId=" + loginData.userId + "&userName=" + loginData.userName + "&token=" + loginData.token + "&authCode=" + loginData.authCode + "&timestamp=" + timestamp + "&channel=" + channel + "&client=" + clientType + "&sign=" + md5 + "&validCode=" + clientUUID;
        return p;
    }
    public string signLastLogin(string channel, string clientType, string userUid)
    {
        // The hash order is apiVersion, userUid, channel, clientType, while the query lists client
        // before channel.
        string md5 = PlatformAPI.Md5(apiVersion + userUid + channel + clientType + "SIGN_SECRET_PLACEHOLDER").ToLower();
        string p = "apiVersion=" + apiVersion + "&userUid=" + userUid + "&client=" + clientType + "&channel=" + channel + "&sign=" + md5;
        return p;
    }
    public string signWeb(string channel)
    {
        // Uses a literal 1 instead of the apiVersion field; both put "1" at the start of the
        // digest input.
        int api = 1;
        string md5 = PlatformAPI.Md5(api + channel + "SIGN_SECRET_PLACEHOLDER").ToLower();
        string p = "apiVersion=" + api + "&channel=" + channel + "&sign=" + md5;
        return p;
    }
    public string signLoginWeb(string channel, string clientType, string token)
    {
        string md5 = PlatformAPI.Md5(apiVersion + token + channel + clientType + "SIGN_SECRET_PLACEHOLDER").ToLower();
        string p = "apiVersion=" + apiVersion + "&accessToken=" + token + "&channel=" + channel + "&client=" + clientType + "&sign=" + md5;
        return p;
    }
    public string signSetServer(string channel, string clientType, string serverID, string token)
    {
        // The hash order is version, token, channel, client type, server id.
        string md5 = PlatformAPI.Md5(apiVersion + token + channel + clientType + serverID + "SIGN_SECRET_PLACEHOLDER").ToLower();
        string p = "apiVersion=" + apiVersion + "&accessToken=" + token + "&client=" + clientType + "&gmServerId=" + serverID + "&channel=" + channel + "&sign=" + md5;
        return p;
    }
    public string signGetServer(string channel, string clientType, string serverID)
    {
        string md5 = PlatformAPI.Md5(apiVersion + channel + clientType + serverID + "SIGN_SECRET_PLACEHOLDER").ToLower();
        string p = "apiVersion=" + apiVersion + "&gmServerId=" + serverID + "&client=" + clientType + "&channel=" + channel + "&sign=" + md5;
        return p;
    }
    /// <summary>
    /// Returns the text to be signed without hashing it: entries are sorted by key, joined as
    /// key=value with no separators, and the fixed suffix is appended. The re* entries other than
    /// reTimestamp come from loginData.
    /// </summary>
    public StringBuilder signReg(out List<PostParam> lstPost, string channel, string clientType, string deviceId, string reUserId, string reUserName, string reToken, string reAuthCode, string reTimestamp)
    {
        lstPost = new List<PostParam>();
        lstPost.Add(new PostParam("version", apiVersion));
        lstPost.Add(new PostParam("channel", channel));
        lstPost.Add(new PostParam("client", clientType));
        lstPost.Add(new PostParam("deviceId", deviceId));
        lstPost.Add(new PostParam("reUserId", loginData.userId));
        lstPost.Add(new PostParam("reUserName", loginData.userName));
        lstPost.Add(new PostParam("reToken", loginData.token));
        lstPost.Add(new PostParam("reAuthCode", loginData.authCode));
        lstPost.Add(new PostParam("reTimestamp", reTimestamp));
        // Sorts with string.CompareTo, which is culture-sensitive, giving channel, client,
        // deviceId, reAuthCode, reTimestamp, reToken, reUserId, reUserName, version.
        lstPost.Sort((PostParam a, PostParam b) =>
        {
            return a.key.CompareTo(b.key);
        });
        StringBuilder sb0 = new StringBuilder();
        foreach (var item in lstPost)
        {
            sb0.AppendFormat("{0}={1}", item.key, item.value);
        }
        sb0.Append("SIGN_SECRET_PLACEHOLDER");
        return sb0;
    }

    #region 界面生命周期
    public InitResult InitData
    {
        get
        {
            return initData;
        }
    }
    public LoginResult LoginData
    {
        get
        {
            return loginData;
        }
    }
    #endregion
    /// <summary>
    /// The lifecycle calls pass straight through to the bridge.
    /// </summary>
    public void onResume()
    {
        RenreroAndroid.onResume();
    }
    public void onPause()
    {
        RenreroAndroid.onPause();
    }
    public void onDestroy()
    {
        RenreroAndroid.onDestroy();
    }



    #region 方法回调
    //处理回调函数
    public void OnInit(string hh)
    {
        // Init is marked successful before parsing, so a parse failure still leaves m_hmInit true,
        // with initData holding a default or partly filled instance.
        m_hmInit = true;
        m_hmInitining = false;
        try
        {
            RenreRoDeserializeObject<InitResult>(out initData, hh);
        }
        catch (Exception e)
        {
            Debug.LogError("RenreRo Sdk init info JsonConvert fail!");
        }

    }
    public void OnLogin(string hh)
    {
        m_hmLogining = false;
        try
        {
            PlatformAPI.Instance.IsLogining = false;
            RenreRoDeserializeObject<LoginResult>(out loginData, hh);
            // status must be exactly "success"; a missing status is null and throws here, which
            // takes the catch path and also schedules a re-login.
            if (loginData != null && loginData.status.Equals("success"))
            {
                m_hmLogin = true;
                // Starts the game login with LoginProxy's current server index and the SDK user
                // name.
                Proxy<LoginProxy>.Instance.StartLogin(Proxy<LoginProxy>.Instance.serverIndex, loginData.userName);
            }
            else
            {
                m_hmLogin = false;
                m_hmLogining = false;
                // The quit and re-login runs half a second later on the timer.
                Singleton<TimerManager>.instance.AddTimerAction(0.5f, delegate (object a)
                {
                    Proxy<LoginProxy>.Instance.QuitGameAndRelogin();
                });
            }
        }
        catch (Exception e)
        {
            m_hmLogin = false;
            m_hmLogining = false;
            Debug.LogError("RenreRo Sdk login info JsonConvert fail!");
            Singleton<TimerManager>.instance.AddTimerAction(0.5f, delegate (object a)
            {
                Proxy<LoginProxy>.Instance.QuitGameAndRelogin();
            });
        }
    }
    /// <summary>
    /// 用于支付回调 除内购支付外，所有其他支付回调
    /// </summary>
    /// <param name="hh"></param>
    public void OnPay(string hh)
    {
        RenreroAndroid.OnPay(hh);
    }
    public void OnLogout(string hh)
    {
        // When LoginProxy refuses, the flags are still cleared and a tip is shown, but no re-login
        // is scheduled.
        if (!Proxy<LoginProxy>.Instance.CanQuitGame())
        {
            m_hmLogin = false;
            m_hmLogining = false;
            GlobalFunction.ShowTipsWords("当前不能退出游戏.");
            return;
        }
        // Both branches clear the flags and schedule a quit and re-login after 0.5 s.
        if (Singleton<ViewControl>.instance.IsOpenedUI("ui_login"))
        {
            m_hmLogin = false;
            m_hmLogining = false;
            Singleton<TimerManager>.instance.AddTimerAction(0.5f, delegate (object a)
            {
                Proxy<LoginProxy>.Instance.QuitGameAndRelogin();
            });
        }
        else
        {
            m_hmLogin = false;
            m_hmLogining = false;
            Singleton<TimerManager>.instance.AddTimerAction(0.5f, delegate (object a)
            {
                Proxy<LoginProxy>.Instance.QuitGameAndRelogin();
            });
        }

    }
    //{"type":"OnError","code": -404,"message":"Not Found"}
    public void OnError(string hh)
    {
        // Whichever operation was in progress is marked as failed.
        if (m_hmInitining)
        {
            m_hmInit = false;
            m_hmInitining = false;
        }
        if (m_hmLogining)
        {
            m_hmLogin = false;
            m_hmLogining = false;

        }
        // 切换账号会 出现OnLogin 和 OnError，而且onLogin在onError之前
        if (m_hmInit && !m_hmLogin)
        {
            // Also runs right after a failed login, since the block above has just cleared
            // m_hmLogin; the re-login waits one second.
            Singleton<TimerManager>.instance.AddTimerAction(1f, delegate (object a)
            {
                Proxy<LoginProxy>.Instance.QuitGameAndRelogin();
            });
        }
    }

    #endregion
}

#endregion
