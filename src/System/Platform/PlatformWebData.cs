/*
 * Plain data classes for pay configuration, login, session, notice and server-list payloads. They
 * hold only public fields, and all but s1001 are marked Serializable. Most response classes pair a
 * content object with a success flag.
 */
using System.Security.Cryptography;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace System.Platform
{
//proto 1_0_0
[Serializable]
public class PayInfoConfig
{
    public PayGradeInfo[] PayGradeInfoArray;
    public FirstItem[] Pay128AwardArray;
    public FirstItem[] Pay328AwardArray;
    public FirstItem[] Pay648AwardArray;
    public FirstItem[] Pay1200AwardArray;
}
[Serializable]
public class FirstItem
{
    public int id;
    public int type;
    public int num;
}
[Serializable]
public class PayGradeInfo
{
    public int grade;
    public int getYuanbao;
    public int costMoney;
    public int giveYuanbao1;
    public int giveYuanbao2;
    public string iconBg;
    public string getBg;
    public bool isFirst;
	public string skuiD;
	public string productName;
}


//localConfig
[Serializable]
public class EnterInfo
{
    public string server;
    public string notice;
}
[Serializable]
public class ConfigLocal
{
    public EnterInfo[] infoArray;
}

//token
[Serializable]
public class userReturn
{
    public loginContent content;
    public bool success;
}
[Serializable]
public class loginContent
{
    public int userUid;
    public string accessToken;
    public string sessionId;
    public int time;
    public int reUserUid;
    public int channelType;
    public int first;
    public int vipShow;
}

//error
[Serializable]
public class wrong
{
    public string errCode;
    public string errMsg;
    public bool success;
}

//userMessage
[Serializable]
public class userNews
{
    public string userName;
    public string userPass;
    /// <summary>
    /// DateTime is a struct, so an unset lastEnterTime holds DateTime.MinValue.
    /// </summary>
    public DateTime lastEnterTime;
}

//lastSession
[Serializable]
public class ClastTime
{
    public lastContent content;
}
[Serializable]
public class lastContent
{
    public string lastSessionId;
    public int thisTime;
}

//serverList
[Serializable]
public class serverLists
{
    public severContent content;
    public bool success;
}
[Serializable]
public class severContent
{
    /// <summary>
    /// historyServer is a single entry, while the other fields are arrays of the same p_serverList
    /// shape.
    /// </summary>
    public p_serverList historyServer;
    public p_serverList[] createdServerList;
    public p_serverList[] s1ServerList;
    public p_serverList[] s2ServerList;
    public p_serverList[] s3ServerList;
    public p_serverList[] s4ServerList;
}
[Serializable]
public class p_serverList
{
    /// <summary>
    /// Both flags start false on each new instance; they are the only fields here with
    /// initializers.
    /// </summary>
    public bool HadPlayer = false;
    public bool BeChoesd = false;
    public string gmServerId;
    public string showName;
    public string serverIp;
    public int serverPort;
    public int serverStatus;
    public int openDay;
    public int recommend;
    public int identifier;
    public string describe;
    public string nextStartTime;
    public bool newServer;
    public string groupKey;//合服显示
    public int serverNum;//合服显示
    public string gameName;

}
[Serializable]
public class DefaultContent
{
    public p_serverList content;
    public bool success;
}

[Serializable]
public class ServerNoticeSuccess
{
    public ServerNoticeContent content;
    public bool success;
}
[Serializable]
public class SeasonServers
{
    public ContentData content;
    public bool success;
}
[Serializable]
public class ContentData
{
    public Servers[] mergeServerList;
}
[Serializable]
public class Servers
{
    public string showName;
    public string gmServerId;
    /// <summary>
    /// serverNum is a string here but an int in p_serverList, so the two shapes cannot share one
    /// class.
    /// </summary>
    public string serverNum;
}
[Serializable]
public class ServerNoticeContent
{
    public string noticeContent;
    public int popup;
}
//setSeverOk
[Serializable]
public class setSeverOk
{
    public bool success;
}

//setSeverGG
//{"errCode":1001,"errMsg":"用户Token不正确！","content":[],"success":false}
[Serializable]
public class setSeverGG
{
    /// <summary>
    /// errCode is an int here but a string in wrong, so each class must match the payload it reads.
    /// </summary>
    public int errCode;
    public string errMsg;
    public bool success;
}
[Serializable]
public class userMessage
{
    public string userName;
    public string passWord;

}
/// <summary>
/// Unlike every other class in this file, this one lacks [Serializable].
/// </summary>
public class s1001 {
	public int result;
}
}
