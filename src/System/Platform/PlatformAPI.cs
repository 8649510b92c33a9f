/*
 * Bridges game code to a platform SDK wrapper held in a static field, and to local storage.
 * Callers send APIEvent values through PostEvent. Depending on the current APIState, it calls a
 * wrapper method, holds the event in a one-slot queue, or ignores it. The On* callbacks move the
 * state forward and replay the queued event. Sign helpers and status properties forward to the SDK
 * and fall back to empty strings or false without it. The storage helpers keep text in PlayerPrefs
 * under keys built from file-like paths, and touch real files only for fight records and deletion.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System;
using System.Text;
using System.IO;

namespace System.Platform
{
/// <summary>
/// Key/value pair for form fields; signReg sorts lists of these by key before building the string
/// it hashes.
/// </summary>
public class PostParam
{
	public string key;
	public string value;
	public PostParam(string key, string value)
	{
		this.key = key;
		this.value = value;
	}
}

/// <summary>
/// Argument bundle for APIEvent.EnterGame; in the Login state PostEvent unpacks its four strings
/// into EnterGame.
/// </summary>
public class APIEnterGame
{
	public string RoleName;
	public string RoleId;
	public string ServerId;
	public string RoleLevel;
	public APIEnterGame(string strRoleName, string strRoleId, string strServerId, string strRoleLevel)
	{
		RoleName = strRoleName;
		RoleId = strRoleId;
		ServerId = strServerId;
		RoleLevel = strRoleLevel;
	}
}

public class PlatformAPI : MonoBehaviour 
{
	static private PlatformAPI _instance;
	/// <summary>
	/// Lazily builds the singleton: reuses or creates the named GameObject, keeps it across scene
	/// loads, and attaches the component if missing. The same first access creates the SDK wrapper,
	/// so HasSDK reads true from then on.
	/// </summary>
	static public PlatformAPI Instance {
		get 
		{
			if (_instance == null) 
			{
				string objectName = "_PlatformAPI";
				objectName = "_RenreroAPI";
				_api = new RenreroAPI ();
				GameObject go = GameObject.Find (objectName);
				if (go == null)
					go = new GameObject (objectName);
				DontDestroyOnLoad (go);
				_instance = go.GetComponent<PlatformAPI> ();
				if (_instance == null) {
					_instance = go.AddComponent<PlatformAPI> ();
				}
			}
			return _instance;
		}
	}

	public void ChangeState(APIState apiState){
		m_state = apiState;
	}

	/// <summary>
	/// Handshake phase that decides which events PostEvent acts on; it changes only through
	/// ChangeState, called by the On* callbacks and onDestroy.
	/// </summary>
	private APIState m_state = APIState.None;
	
	/// <summary>
	/// One-slot queue for an event that arrived too early. A later early event overwrites it.
	/// OnInit and OnLogin replay it; pause, resume, pay and logout callbacks discard it.
	/// </summary>
	private APIEvent m_msgLast = APIEvent.None;
	private object m_msgBodyLast = null;
	/// <summary>
	/// Returns true when the event was acted on or stored for later, and false when ignored.
	/// Example: a Login sent in None is stored but returns false; OnInit later sets Init and
	/// replays it, reaching Login().
	/// </summary>
	public bool PostEvent(APIEvent msg, object msgBody = null)
	{
		switch (m_state) {
		case APIState.None:
			{
				switch (msg) {
				case APIEvent.Init:
				{
					// Reports success even without an SDK, because Init() does nothing when _api
					// is null.
					Init();
					if(PlatformWeb.Instance.ClientUUID ==null)
					{
					}
					return true;
				}
				case APIEvent.Login:
				{
					m_msgLast = msg;
					m_msgBodyLast = msgBody;
					break;
				}
				default:
					break;
				}
				break;
			}
		case APIState.Init:
			{
				switch (msg) {
				case APIEvent.Login:
				{
					Login();
					return true;
				}
				case APIEvent.EnterGame:
				{
					// EnterGame before login waits here until OnLogin sets the Login state and
					// replays it into the EnterGame case below.
					m_msgLast = msg;
					m_msgBodyLast = msgBody;
					return true;
				}
				case APIEvent.Pause:
				{
					onPause();
					return true;
				}
				case APIEvent.Resume:
				{
					onResume();
					return true;
				}
				default:
					break;
				}
				break;
			}
		case APIState.Login:
			{
				switch (msg) {
				case APIEvent.Logout:
				{
					Logout();
					return true;
				}
				case APIEvent.EnterGame:
				{
						// msgBody must be an APIEnterGame; the as-cast gives null for any other
						// type.
						APIEnterGame content = msgBody as APIEnterGame;
						EnterGame(content.RoleName,content.RoleId,content.ServerId,content.RoleLevel);
						return true;
				}
				case APIEvent.Pay:
				{
						// The as-cast gives null for a non-Shop body, and Pay answers null by
						// showing a tip and returning.
						TDStruct.Shop ShopInfo = msgBody as TDStruct.Shop;
						Pay(ShopInfo);
						return true;
				}
				// Accepted in this state but does nothing beyond reporting success.
				case APIEvent.ShareFB:
				{
					return true;
				}
				case APIEvent.Pause:
				{
					onPause();
					return true;
				}
				case APIEvent.Resume:
				{
					onResume();
					return true;
				}
				default:
					break;
				}
				break;
			}
		case APIState.Logout:
			{
				switch (msg) {
				case APIEvent.Login:
				{
					Login();
					return true;
				}
				case APIEvent.Logout:
				{	
					// A repeated logout while already logged out runs the local logout callback
					// with an empty message instead of calling the SDK.
					OnLogout("");
					return true;
				}
				case APIEvent.Pause:
				{
					onPause();
					return true;
				}
				case APIEvent.Resume:
				{
					onResume();
					return true;
				}
				default:
					break;
				}
				break;
			}
		default:
			Debug.LogError("[Unity] API error state.");
			break;
		}
		return false;
	}

    
	/// <summary>
	/// Null makes every forwarding method a no-op and every sign helper return an empty string.
	/// </summary>
	static private global::APIInterface _api = null;
	static public bool HasSDK
	{
		get {
			return _api != null;
		}
	}
		
	#region Platform API

    const string apiVersion = "1";
	#region Native Mothed

    /// <summary>
    /// Hashes the UTF-8 bytes and writes each of the 16 digest bytes as two hex digits, giving 32
    /// characters. "X2" produces uppercase, hence the final ToLower.
    /// </summary>
    static public string Md5(string input)
    {
        MD5 md5 = MD5.Create();
        byte[] srcbytes = System.Text.Encoding.UTF8.GetBytes(input);
        byte[] hashbytes = md5.ComputeHash(srcbytes);
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < hashbytes.Length; i++)
        {
            stringBuilder.Append(hashbytes[i].ToString("X2"));
        }
        string strMd5 = stringBuilder.ToString();
        return strMd5.ToLower();
    }
    #endregion

    /// <summary>
    /// 存储接口
    /// </summary>
    /// <param name="infos"></param>
    /// <param name="name"></param>
    ///
    public static void SaveFilesOnThread(string infos, string name)
    {
        // Queues a timer action with delay 0 that forces the immediate path, so the write happens
        // once, when TimerManager runs the action.
        Singleton<TimerManager>.instance.AddTimerAction(0, (object a) =>
            {
                SaveFiles(infos, name, true);
            }, null);
    }
    public static void SaveFiles(string infos, string name, bool saveRightNow = false)
    {
        // The default folder "/LocalFiles" yields the same key that the one-argument
        // LoadPersistentFile reads.
        SaveFiles(infos, name, "/LocalFiles", saveRightNow);
    }
    public static void SaveFiles(string infos, string name, string folder, bool saveRightNow = false)
    {
        if (!saveRightNow)
        {
            // Without saveRightNow the write is deferred to a TimerManager action; the lambda
            // captures infos, name and folder.
            Singleton<TimerManager>.instance.AddTimerAction(0, (object a) =>
            {
                string fpath1 = CreatePersistentFolder(UnityEngine.Application.persistentDataPath, folder);
                CreatePersistentFile(fpath1, name, infos);
            }, null);
        }
        else
        {
            string fpath = CreatePersistentFolder(UnityEngine.Application.persistentDataPath, folder);
            CreatePersistentFile(fpath, name, infos);
        }
    }

    /// <summary>
    /// Empties the directory depth-first, then removes it: files first, then each subfolder by
    /// recursion, and finally the emptied folder itself.
    /// </summary>
    public static void DeleteDirectory(string DirectoryPath)
    {
        System.IO.DirectoryInfo Dir = new System.IO.DirectoryInfo(DirectoryPath);//目录
        if (Dir != null)
        {
            //删除目录下文件
            System.IO.FileInfo[] FilDir = Dir.GetFiles("*");  //定义文件名类型
            if (FilDir != null)
            {
                foreach (System.IO.FileInfo file in FilDir)
                {
                    // Read-only and other attributes are reset to Normal first so File.Delete is
                    // not refused.
                    if (file.Attributes != System.IO.FileAttributes.Normal)
                    {
                        file.Attributes = System.IO.FileAttributes.Normal;//设置文件属性
                    }
                    System.IO.File.Delete(file.FullName);//删除文件
                }
            }
            //删除目录下文件夹
            System.IO.DirectoryInfo[] DirSub = Dir.GetDirectories("*"); //定义文件名类型
            if (DirSub != null)
            {
                foreach (System.IO.DirectoryInfo dirSub in DirSub)
                {
                    if (dirSub.Attributes != System.IO.FileAttributes.Normal)//判断该文件夹属性是正常
                    {
                        dirSub.Attributes = System.IO.FileAttributes.Normal;//如果不是正常属性则改为正常属性
                    }
                    DeleteDirectory(dirSub.FullName);//调用删除目录方法
                }
            }
            // A non-recursive Delete can succeed here only because the loops above removed every
            // entry.
            Dir.Delete();//删除目录
        }
    }

    public static string CreatePersistentFolder(string path, string FolderName)
    {
        // Plain concatenation, so FolderName must begin with a separator, as "/LocalFiles" does.
        string tmpDirectory = path + FolderName;
        if (!System.IO.Directory.Exists(tmpDirectory))
        {
            System.IO.Directory.CreateDirectory(tmpDirectory);
        }
        return tmpDirectory;
    }

    /// <summary>
    /// Stores the text in PlayerPrefs, not on disk, keyed by the full path with each '/' turned
    /// into '1'. Example: "/data/LocalFiles" and "a.txt" give "/data/LocalFiles/a.txt", stored
    /// under "1data1LocalFiles1a.txt".
    /// </summary>
    public static void CreatePersistentFile(string path, string name, string info)
    {
        string tmpString = path + "/" + name;
        tmpString = tmpString.Replace('/', '1');
        PlayerPrefs.SetString(tmpString, info);
        // Writes PlayerPrefs out immediately instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Unlike CreatePersistentFile, writes a real text file in LocalFiles, deleting any existing
    /// file of that name first so the content is replaced.
    /// </summary>
    public static void CreateFightRecordFile(string name, string info)
    {
        string tmpDirectory = CreatePersistentFolder(UnityEngine.Application.persistentDataPath, "/LocalFiles");
        System.IO.StreamWriter sw;
        FileInfo t = new FileInfo(tmpDirectory + "/" + name);
        if (!t.Exists)
        {
            sw = t.CreateText();
        }
        else
        {
            File.Delete(t.FullName);
            sw = t.CreateText();
        }
        sw.Write(info);
        sw.Close();
        sw.Dispose();
    }


	public static string LoadPersistentFile(string name)
    {
        // The trailing slash makes the key match the one SaveFiles builds from "/LocalFiles" + "/"
        // + name.
        return LoadPersistentFile(name, UnityEngine.Application.persistentDataPath + "/LocalFiles/");
    }

    public static string LoadPersistentFile(string name, string path)
    {
        string tmpString = path + name;
        // Same '/'-to-'1' mapping as CreatePersistentFile; a missing key yields an empty string.
        tmpString = tmpString.Replace('/', '1');
        string result = PlayerPrefs.GetString(tmpString);
        return result;
    }

    public static List<string> LoadPersistentFileForList(string name)
    {
        string tPath = LoadPersistentFile(name);
        if (string.IsNullOrEmpty(tPath))
        {
            return new List<string>();
        }
        // Splits on CRLF only, and List.Remove drops only the first empty entry. Example:
        // "a\r\n\r\nb\r\n" splits into a, "", b, "" and becomes a, b, "".
        string[] lines = tPath.Split(new string[] { "\r\n" }, StringSplitOptions.None);
        List<string> tmp = new List<string>(lines);
        tmp.Remove(string.Empty);
        return tmp;
    }

    public static void DelPersistentFile(string name)
    {
        // Clears both storage forms of the name: the real file from CreateFightRecordFile and the
        // PlayerPrefs key from CreatePersistentFile.
        FileInfo t = new FileInfo(UnityEngine.Application.persistentDataPath + "/LocalFiles/" + name);
        if (t.Exists)
        {
            File.Delete(t.FullName);
        }
        PlayerPrefs.DeleteKey((UnityEngine.Application.persistentDataPath + "/LocalFiles/" + name).Replace('/', '1'));
        PlayerPrefs.Save();
    }
	public void Init(){//接入SDK并初始化，整个游戏只调用一次  
		if(_api != null)
			_api.Init ();
	}

	public void Login(){
		if(_api != null)
			_api.Login();
	}
	
	public void Logout(){
		if(_api != null)
			_api.Logout ();
	}

	public void EnterGame(string RoleName,string RoleId, string ServerId, string RoleLevel)
    {
        if (_api != null)
            _api.EnterGame(RoleName, RoleId, ServerId, RoleLevel);
    }

    public void Pay(TDStruct.Shop gradeInfo)
    {
        if (gradeInfo == null)
        {
            GlobalFunction.ShowTipsWords("充值配置信息为null payproxy");
            return;
        }
        // If the SDK initialized but the player is neither logged in nor logging in, payment is
        // abandoned and a quit-and-relogin is queued on TimerManager with delay 1.
        if (IsInitSucess && !IsLogining && !IsLoginSucess)
        {
            Singleton<TimerManager>.instance.AddTimerAction(1, (object a) =>
            {
                Proxy<LoginProxy>.Instance.QuitGameAndRelogin();
            }, null);
            return;
        }

		string product_id="1000";
		string username="test1";
		string goop_coin="1";
		string sku_id="tap_30diamondproduct";
		string desc="商品名称";
		string amount="1";
		string pay_point="600";//渠道
		  
		// On iOS, Android and Windows, pay_point becomes "TWGG|<platform>|<ClientUUID>"; any other
		// platform keeps the default set above.
		if(Application.platform==RuntimePlatform.IPhonePlayer)
		{
			pay_point="TWGG|IOS|"+PlatformWeb.Instance.ClientUUID;
		}
		else if(Application.platform==RuntimePlatform.Android)
		{
			pay_point="TWGG|ANDROID|"+PlatformWeb.Instance.ClientUUID;
		}
		else if(Application.platform==RuntimePlatform.WindowsEditor||Application.platform==RuntimePlatform.WindowsPlayer)
		{
			pay_point="TWGG|PC|"+PlatformWeb.Instance.ClientUUID;
		}
		// The other SDK arguments come from the player and the shop entry. goop_coin carries the
		// player level as text, amount stays "1", and Cost_money is passed first as a string.
		product_id="0";
		username=Proxy<PlayerProxy>.Instance.PlayerInfo.name;
		goop_coin=Proxy<PlayerProxy>.Instance.PlayerInfo.Level.ToString();
		sku_id=gradeInfo.Skuid;
		desc=gradeInfo.Product_name;
		if(_api != null)
			_api.Pay(gradeInfo.Cost_money.ToString(), product_id, username, goop_coin, sku_id, desc, amount, pay_point);
    }
    //获取登入加密后的sign数据
	public string signLogin(string channel,string clientType,string clientUUID){
		if(_api != null)
		 return _api.signLogin(channel ,clientType,clientUUID);
		return string.Empty;
	}
    /// <summary>
    /// Like signLogin, this and the helpers below return the SDK result, or an empty string when no
    /// SDK exists.
    /// </summary>
    public string signLastLogin(string channel, string clientType, string userUid)
    {
        if (_api != null)
            return _api.signLastLogin(channel, clientType,userUid);
        return string.Empty;
    }
    public string signWeb(string channel)
    {
        if (_api != null)
            return _api.signWeb(channel);
        return string.Empty;
    }
	public string signLoginWeb(string channel, string clientType, string token){
		if(_api != null)
			return _api.signLoginWeb (channel ,clientType, token);
		return string.Empty;
	}
	public string signSetServer(string channel, string clientType,string serverID, string token){
		if(_api != null)
			return _api.signSetServer(channel, clientType, serverID, token);
		return string.Empty;
	}
    public string signGetServer(string channel, string clientType, string serverID)
    {
        if (_api != null)
            return _api.signGetServer(channel, clientType, serverID);
        return string.Empty;
    }
	/// <summary>
	/// Always returns an empty string. The real output is the parameters, signType and sign, added
	/// to the form passed by ref.
	/// </summary>
	public string signReg(ref WWWForm form, string channel,string clientType,
		string deviceId,string reUserId,string reUserName,string reToken,string reAuthCode,string reTimestamp){
		if (_api != null) {
			List<PostParam> paramList;
			// With an SDK, the SDK supplies both the parameter list and the string to sign; only
			// hashing and form filling happen here.
			StringBuilder sb = _api.signReg (out paramList, channel, clientType, deviceId, reUserId, reUserName, reToken, reAuthCode, reTimestamp);
			string sign = PlatformAPI.Md5 (sb.ToString()).ToLower();
			foreach(var param in paramList){
				form.AddField (param.key, param.value);
			}
			form.AddField ("signType", "MD5");
			form.AddField ("sign", sign);
			return string.Empty;
		}
		// Without an SDK, the same form is built locally from nine fixed parameters, with version
		// taken from apiVersion.
		List<PostParam> paramList2 = new List<PostParam> ();
		paramList2.Add (new PostParam ("version", apiVersion));
		paramList2.Add (new PostParam ("channel", channel));
		paramList2.Add (new PostParam ("client", clientType));
		paramList2.Add (new PostParam ("deviceId", deviceId));
		paramList2.Add (new PostParam ("reUserId", reUserId));
		paramList2.Add (new PostParam ("reUserName", reUserName));
		paramList2.Add (new PostParam ("reToken", reToken));
		paramList2.Add (new PostParam ("reAuthCode", reAuthCode));
		paramList2.Add (new PostParam ("reTimestamp", reTimestamp));
		// Sorting by key makes the signed string independent of insertion order; for example,
		// channel=… comes before version=1.
		paramList2.Sort (delegate(PostParam a, PostParam b) { return a.key.CompareTo (b.key); });
		StringBuilder sb2 = new StringBuilder ();
		// Pairs are joined with no separator, as key=valuekey=value…, and a constant is appended
		// before hashing.
		foreach (var param in paramList2) 
			sb2.AppendFormat ("{0}={1}", param.key,param.value);
		
		sb2.Append ("YOUR_SIGN_SECRET");
		string sign2 = PlatformAPI.Md5 (sb2.ToString ()).ToLower ();
		foreach (var param in paramList2) {
			form.AddField (param.key, param.value);
		}
		form.AddField ("signType", "MD5");
		form.AddField ("sign", sign2);
		return string.Empty;
	}



    #endregion

    /// <summary>
    /// These flags mirror the SDK and read false without one; the IsInitining and IsLogining
    /// setters are ignored when no SDK exists.
    /// </summary>
    public bool IsInitSucess
    {
        get
        {
            if (_api != null)
                return _api.IsInitSucess;
            return false;
        }
    }
    public bool IsInitining
    {
        get
        {
            if (_api != null)
                return _api.IsInitining;
            return false;
        }
        set
        {
            if (_api != null)
                _api.IsInitining = value;
        }
    }
    public bool IsLoginSucess
    {
        get
        {
            if (_api != null)
                return _api.IsLoginSucess;
            return false;
        }
    }
    public bool IsLogining
    {
        get
        {
            if (_api != null)
                return _api.IsLogining;
            return false;
        }
        set
        {
            if (_api != null)
                _api.IsLogining = value;
        }
    }

	//平台API移交的事件
	public void onResume()
	{
		if(_api != null)
			_api.onResume ();
		// Discarding the queue means a Login or EnterGame posted before a pause or resume is never
		// replayed.
		m_msgLast = APIEvent.None;
		m_msgBodyLast = null;
	}
	public void onPause()
	{
		if(_api != null)
			_api.onPause ();
		m_msgLast = APIEvent.None;
		m_msgBodyLast = null;
	}
	public void onDestroy()
	{
		// Resets to None first so PostEvent treats the object as uninitialized afterwards.
		ChangeState(APIState.None);
		if(_api != null)
			_api.onDestroy ();
		m_msgLast = APIEvent.None;
		m_msgBodyLast = null;
	}
	
	public void OnInit(string hh)
	{
		// The state changes before the replay so the queued event is judged against Init, not
		// None; the slot is cleared afterwards.
		ChangeState(APIState.Init);
		if(_api != null)
			_api.OnInit (hh);
		if (m_msgLast != APIEvent.None) 
		{
			PostEvent(m_msgLast, m_msgBodyLast);
			m_msgLast = APIEvent.None;
			m_msgBodyLast = null;
		}
	}
	public void OnLogin(string hh)
	{
		// Setting Login before the replay lets a queued EnterGame run now instead of being stored
		// again.
		ChangeState(APIState.Login);
		if(_api != null)
			_api.OnLogin (hh);

		GlobalFunction.ClosePanel("ui_black_bg");

		if (m_msgLast != APIEvent.None) 
		{
			PostEvent(m_msgLast, m_msgBodyLast);
			m_msgLast = APIEvent.None;
			m_msgBodyLast = null;
		}
	}
	public void OnPay(string hh)
	{
		if(_api != null)
			_api.OnPay (hh);

		m_msgLast = APIEvent.None;
		m_msgBodyLast = null;
	}
	public void OnLogout(string hh)
	{
		// In the Logout state a later Login calls the SDK again, and a repeated Logout is answered
		// locally.
		ChangeState(APIState.Logout);
		if(_api != null)
			_api.OnLogout (hh);
		m_msgLast = APIEvent.None;
		m_msgBodyLast = null;
	}
	public void OnError(string hh)
	{
		// Returns to None without clearing the queue, so an earlier stored Login can still replay
		// after a later OnInit.
		ChangeState(APIState.None);
		if(_api != null)
			_api.OnError (hh);
	}

}
}
