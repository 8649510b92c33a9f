/*
 * A MonoBehaviour singleton that survives scene loads and holds the client's web-platform session:
 * device and client identity, the login credentials, the parsed login reply, the selected server
 * and the server list. Login runs as a coroutine that posts a signed form and parses the JSON
 * reply. Success schedules a token check that persists the session; failure schedules
 * ChangeLoginID after one second. Registration chains into login, and role creation retries on a
 * timer. HadAccount and LoginProxy.m_CanTouchEnter are set here and read by the click handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace System.Platform
{
    /***************************************************************/
    /// <summary>
    /// 和WEB通讯的 - 公共数据
    /// </summary>
    public class PlatformWeb : MonoBehaviour
    {
        #region static private
        /// <summary>
        /// Cached instance. It is filled lazily by Instance and is never cleared in this class.
        /// </summary>
        static private PlatformWeb _instance;
        #endregion

        #region pirvate params
        private Action m_actions_sucess;

        #endregion

        /// <summary>
        /// 平台地址
        /// </summary>
        public const string PLATFORM_URL = "http://203.0.113.10:8080";
        /// <summary>
        /// 客户端密钥
        /// </summary>
        public const string CLIENT_SECRET_KEY = "YOUR_CLIENT_SECRET_KEY";

        /// <summary>
        /// 获取web实例
        /// </summary>
        static public PlatformWeb Instance
        {
            get
            {
                // The first access finds the GameObject named PlatformStr.ObjName or creates it.
                // It then reuses the component or adds one, keeps the object across scene loads,
                // and runs Init once. Later calls return the cached field.
                if (_instance == null)
                {
                    // 从 manager 中获取自己创建的 APIWeb
                    GameObject manager = GameObject.Find(PlatformStr.ObjName);
                    if (manager == null)
                    {
                        manager = new GameObject(PlatformStr.ObjName);
                    }
                    _instance = manager.GetComponent<PlatformWeb>();
                    if (_instance == null)
                    {
                        _instance = manager.AddComponent<PlatformWeb>();
                    }
                    DontDestroyOnLoad(manager);
                    _instance.Init();
                }
                return _instance;
            }
        }

        //版本号 
        public string apiVersion = "1";
        //渠道号 
        public string channel = "TWGG";
        /// <summary>
        /// Init overwrites platformID and client from the runtime platform, so these initial values
        /// only hold before Instance is first read.
        /// </summary>
        public string platformID = "0";
        public string client = "PC";        //客户默认端类:pc/ios/android    
        public string gmServerId = "0";         //游戏服务器ID         
        public string unitUid = "0";           //角色唯一标识Uid      
        public string unitName = "NA";       //角色名称其中包含特殊字符

        public string cpu = "NA";  //CPU
        public string gpu = "NA";  //GPU
        public string node = "level:1";  //节点
        public string nodeName = "match level";  //节点
        public string os = "NA";  //操作系统

        /// <summary>
        /// 设备信息
        /// </summary>
        private string m_ClientUUID;
        
        /// <summary>
        /// 设备信息
        /// </summary>
        public string ClientUUID
        {
            get
            {
                // Built once: the device identifier, graphics device id and graphics vendor id are
                // concatenated as strings, hashed with PlatformAPI.Md5 and lower-cased. Setting it
                // to null or empty makes the next read rebuild it.
                if (string.IsNullOrEmpty(m_ClientUUID))
                {
                    string deviceIdentifier = SystemInfo.deviceUniqueIdentifier + SystemInfo.graphicsDeviceID + SystemInfo.graphicsDeviceVendorID;
                    m_ClientUUID = PlatformAPI.Md5(deviceIdentifier).ToLower();
                }
                return m_ClientUUID;
            }
            set
            {
                m_ClientUUID = value;
            }
        }

        /// <summary>
        /// 用户ID
        /// </summary>
        public string m_PlatformUserIDForPC;
        /// <summary>
        /// 用户密码
        /// </summary>
        public string m_PlatformUserNameForPC;
        /// <summary>
        /// 用户登陆返回信息
        /// </summary>
        userReturn m_UserResponse;
        /// <summary>
        /// Last error reply parsed by login or registration. It stays until the next failed reply
        /// overwrites it, and HttpCheckLoginToken reads it on its failure branch.
        /// </summary>
        wrong m_ErrorResponse;

        /// <summary>
        /// 获取角色ID
        /// </summary>
        /// <returns></returns>
        public long getUserID()
        {
            // Returns 0 before any login reply is parsed, and also when the reply has no content,
            // so 0 means no known user.
            if (m_UserResponse == null)
            {
                return 0;
            }
            if (m_UserResponse.content == null)
            {
                return 0;
            }
            return m_UserResponse.content.userUid;
        }

        /// <summary>
        /// 只保存用户名和密码 ，用于显示
        /// </summary>
        public userNews m_LastUserInfo;

        /// <summary>
        /// 默认的登陆服务器数据
        /// </summary>
        public DefaultContent m_DefaultLoginServer;

        /// <summary>
        /// 最后登陆时间信息
        /// </summary>
        public ClastTime m_LastLoginTime;
        /// <summary>
        /// 登陆成功
        /// </summary>
        public bool m_LoginSucceed = false;
        /// <summary>
        /// 当前选中的服务器
        /// </summary>
        public p_serverList m_CurrentSelectServerDetail;
        /// <summary>
        /// 是否有账户的情况
        /// </summary>
        public bool m_HaveOldAccount = false;
        /// <summary>
        /// 可以创建角色的服务
        /// </summary>
        public serverLists m_ServerList;

        /// <summary>
        /// 可以创建角色的服务的ID
        /// </summary>
        private string m_OldSeverID;
        /// <summary>
        /// 角色信息
        /// </summary>
        public List<userMessage> m_OldRoles;

        /// <summary>
        /// 创建角色次数
        /// </summary>
        public int m_CreateRolesNum = 0;

        /// <summary>
        /// Backing field for HadAccount. Login success sets it true; login failure and an SDK
        /// logout in ChangeLoginID set it false.
        /// </summary>
        private bool m_hasAccount=false;
        /// <summary>
        /// 判断是否有账户信息
        /// </summary>
        public bool HadAccount
        {
            get
            {
                return m_hasAccount;
            }

            set
            {
                m_hasAccount = value;
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // platformID is 1 on Android, 2 on iOS and 0 everywhere else, the editor included.
            // Each value is paired with the matching client string.
            if (Application.platform == RuntimePlatform.Android)
            {
                this.client = "ANDROID";
                this.platformID = "1";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                this.client = "IOS";
                this.platformID = "2";
            }
            else
            {
                this.client = "PC";
                this.platformID = "0";
            }
        }
        /// <summary>
        /// 发送登陆请求
        /// </summary>
        /// <returns></returns>
        public IEnumerator PostLoginToWeb()
        {
            // An empty address takes the normal failure path, which also schedules ChangeLoginID.
            if (string.IsNullOrEmpty(PLATFORM_URL))
            {
                this.OnPostLoginFailed("配置信息出错");
                yield break;
            }

            WWWForm form = new WWWForm();
            string head = PLATFORM_URL + "/user/hmLogin";
            // signReg fills the form passed by ref and returns the query part appended to the
            // endpoint. The two literal arguments and the current tick count are passed exactly as
            // written.
            string url = head +
                PlatformAPI.Instance.signReg(ref form, channel, client, ClientUUID, m_PlatformUserIDForPC, m_PlatformUserNameForPC, "333", "444", DateTime.Now.Ticks.ToString());
            // Encoded separators are turned back into literal ones, so "a%3D1%26b%3D2" becomes
            // "a=1&b=2" in the final query.
            url = url.Replace("%3D", "=");
            url = url.Replace("%26", "&");
            // Passing a form makes WWW send a POST; the role-creation request below passes only a
            // URL.
            WWW www = new WWW(url, form);
            // Suspends the coroutine until the request completes; error and text are read only
            // after this point.
            yield return www;

            string www_error = www.error;
            string logins_info = www.text;
            // This loop runs at most once. It exists so that each failure can break out, and every
            // path ends in a break.
            while (true)
            {
                if (www_error != null)
                {
                    this.OnPostLoginFailed("登陆失败，" + www_error);
                    break;
                }

                string headInfo = logins_info;
                if (string.IsNullOrEmpty(headInfo))
                {
                    this.OnPostLoginFailed("登陆失败，服务器响应为空!");
                    break;
                }

                try
                {
                    // JsonUtility throws on malformed JSON. Catching the exception turns it into a
                    // reported login failure instead of ending the coroutine silently.
                    m_UserResponse = JsonUtility.FromJson<userReturn>(headInfo);
                }catch(Exception e)
                {
                    this.OnPostLoginFailed("登陆失败, 登陆响应格式错误!");
                    break;
                }  

                // A reply that parses but has success false is parsed again as wrong to recover
                // the server's errMsg.
                if(m_UserResponse != null && m_UserResponse.success)
                {
                    // Success is judged here only by the success flag; content is read later, in
                    // HttpCheckLoginToken.
                    this.OnPostLoginSuccessed();
                }
                else
                {
                    try
                    {
                        m_ErrorResponse = JsonUtility.FromJson<wrong>(headInfo);
                    }
                    catch (Exception e)
                    {
                        this.OnPostLoginFailed("登陆失败, 登陆响应格式错误!");
                        break;
                    }
                    this.OnPostLoginFailed ("登陆失败, " + m_ErrorResponse.errMsg);
                }
                break;
            }
        }
        /// <summary>
        /// 请求登陆
        /// </summary>
        public void HttpStartLogin()
        {
            // The coroutine runs on this component, which is kept across scene loads by the
            // DontDestroyOnLoad call in Instance.
            this.StartCoroutine(this.PostLoginToWeb());
        }
        
        /// <summary>
        /// 登陆成功
        /// </summary>
        void OnPostLoginSuccessed()
        {
            // The flags are set before the token check. Enabling m_CanTouchEnter lets
            // HandlerEnterGameAfterUpdated pass its first gate.
            PlatformAPI.Instance.IsLogining = true;
            this.HadAccount = true;
            global::Proxy<LoginProxy>.Instance.m_CanTouchEnter = true;

            // A zero-delay timer runs HttpCheckLoginToken through TimerManager instead of inline.
            global::Singleton<TimerManager>.instance.AddTimerAction(0f, (a) =>
            {
                this.HttpCheckLoginToken();
            }, null);
        }
        /// <summary>
        /// 登陆失败
        /// </summary>
        void OnPostLoginFailed(string errorOutPut = "")
        {
            Debug.LogError("[Unity] PlatformWeb.instance.OnPostLoginFailed()");
            Debug.LogError(errorOutPut);

            // Failure blocks the enter button and clears the account flag.
            global::Proxy<LoginProxy>.Instance.m_CanTouchEnter = false;

            PlatformAPI.Instance.IsLogining = false;
            this.HadAccount = false;

            // After one second ChangeLoginID runs. When PlatformAPI.HasSDK is false, that restarts
            // this same login coroutine, so a login that keeps failing is retried about once per
            // second plus the request time.
            global::Singleton<TimerManager>.instance.AddTimerAction(1f, (a) =>
             {
                 this.ChangeLoginID();
             }, null);
        }

        /// <summary>
        /// 校验登陆结果
        /// </summary>
        public void HttpCheckLoginToken()
        {
            // Re-checks the stored reply because this method runs from a timer and is also public.
            // On success it persists the session fields and the credentials.
            if (m_UserResponse!=null && m_UserResponse.success )
            {
                if (m_LastUserInfo == null)
                {
                    // m_LastUserInfo takes the two credential fields; m_PlatformUserIDForPC is
                    // stored as userName and m_PlatformUserNameForPC as userPass.
                    m_LastUserInfo = new userNews();
                }
                m_LastUserInfo.userName = m_PlatformUserIDForPC;
                m_LastUserInfo.userPass = m_PlatformUserNameForPC; 

                // Each value goes under its own fixed key with true as the third argument.
                // DelPlayerPrefs and RestorePlayerPrefs use the same ten keys, so a key renamed
                // here must be renamed there as well.
                PlatformAPI.SaveFiles(m_UserResponse.content.userUid.ToString(), "userUid", true);
                PlatformAPI.SaveFiles(m_UserResponse.content.accessToken, "accessToken", true);
                PlatformAPI.SaveFiles(m_UserResponse.content.sessionId, "sessionId", true);
                PlatformAPI.SaveFiles(m_UserResponse.content.time.ToString(), "time", true);
                PlatformAPI.SaveFiles(m_UserResponse.content.reUserUid.ToString(), "reUserUid", true);
                PlatformAPI.SaveFiles(channel, "channelID", true);
                PlatformAPI.SaveFiles(m_LastUserInfo.userName, "userNames", true);
                PlatformAPI.SaveFiles(m_LastUserInfo.userPass, "userPasss", true);
                PlatformAPI.SaveFiles(this.ClientUUID, "deviceIMEI", true);
               
                PlatformAPI.SaveFiles(client, "clientType", true);

                // The network_web_logined notification is sent only when the game server is
                // connected and its list has been received. Otherwise the result is recorded only
                // in m_LoginSucceed.
                m_LoginSucceed = true;
                if (global::Proxy<LoginProxy>.Instance.m_GameServerConnected && global::Proxy<LoginProxy>.Instance.m_GameServerListReceived)
                {
                    GlobalFunction.SendNotification(ENotificationIDs.network_web_logined, null);
                }
                

            }
            else
            {
                // Shows the errCode and errMsg of the last parsed error reply, then re-enables the
                // enter button.
                GlobalFunction.ShowTipsWords(m_ErrorResponse.errCode+":"+m_ErrorResponse.errMsg );

                //登陆失败让注册界面可以触摸进行注册。
                global::Proxy<LoginProxy>.Instance.m_CanTouchEnter = true;
            }
        }

        /// <summary>
        /// 删除本次登陆信息
        /// </summary>
        public void DelPlayerPrefs()
        {
            
            // Only the persisted values are blanked. The in-memory reply and m_LastUserInfo are
            // kept, so RestorePlayerPrefs can write them back later.
            if (m_LastUserInfo == null)
            {
                m_LastUserInfo = new userNews();
            }
            // m_LastUserInfo is still refreshed from the current credential fields, even though
            // the persisted copies are cleared below.
            m_LastUserInfo.userName = m_PlatformUserIDForPC;
            m_LastUserInfo.userPass = m_PlatformUserNameForPC;

            PlatformAPI.SaveFiles (string.Empty, "userUid", true);
            PlatformAPI.SaveFiles (string.Empty, "accessToken", true);
            PlatformAPI.SaveFiles (string.Empty, "sessionId", true);
            PlatformAPI.SaveFiles (string.Empty, "time", true);
            PlatformAPI.SaveFiles (string.Empty, "reUserUid", true);
            PlatformAPI.SaveFiles (string.Empty, "channelID", true);
            PlatformAPI.SaveFiles (string.Empty, "userNames", true);
            PlatformAPI.SaveFiles (string.Empty, "userPasss", true);
            PlatformAPI.SaveFiles (string.Empty, "deviceIMEI", true);
            PlatformAPI.SaveFiles (string.Empty, "clientType", true);
        }
        /// <summary>
        /// 恢复本次登录信息
        /// </summary>
        public void RestorePlayerPrefs()
        {
            if (m_LastUserInfo == null)
            {
                m_LastUserInfo = new userNews();
            }
            m_LastUserInfo.userName = m_PlatformUserIDForPC;
            m_LastUserInfo.userPass = m_PlatformUserNameForPC;

            // Requires a parsed login reply with content. It writes the same keys and values as
            // the success branch of HttpCheckLoginToken.
            PlatformAPI.SaveFiles(m_UserResponse.content.userUid.ToString(), "userUid", true);
            PlatformAPI.SaveFiles(m_UserResponse.content.accessToken, "accessToken", true);
            PlatformAPI.SaveFiles(m_UserResponse.content.sessionId, "sessionId", true);
            PlatformAPI.SaveFiles(m_UserResponse.content.time.ToString(), "time", true);
            PlatformAPI.SaveFiles(m_UserResponse.content.reUserUid.ToString(), "reUserUid", true);
            PlatformAPI.SaveFiles(channel, "channelID", true);
            PlatformAPI.SaveFiles(m_LastUserInfo.userName, "userNames", true);
            PlatformAPI.SaveFiles(m_LastUserInfo.userPass, "userPasss", true);
            PlatformAPI.SaveFiles(this.ClientUUID, "deviceIMEI", true);
            PlatformAPI.SaveFiles(client, "clientType", true);
        }
        /// <summary>
        /// 更换账号
        /// </summary>
        public void ChangeLoginID()
        {
            // With an SDK, a user who is logged in is logged out and HadAccount is cleared;
            // otherwise a login event is posted. Without an SDK, the web login coroutine starts
            // directly.
            if(PlatformAPI.HasSDK == true)
            {
                //如果已经登陆，那么进行登出
                if(PlatformAPI.Instance.IsLoginSucess == true)
                {
                    //清空之前的登陆
                    this.HadAccount = false;

                    PlatformAPI.Instance.PostEvent(APIEvent.Logout,null );
                }else{
                    //进行登陆
                    PlatformAPI.Instance.PostEvent(APIEvent.Login,null );
                }
            }else{			
                this.HttpStartLogin();
            }
        }
        
        
        /// <summary>
        /// 请求注册
        /// </summary>
        public void HttpRegist()
        {
            // Registration runs as a coroutine on this component, like login.
            this.StartCoroutine(this.PostRegistToWeb());
        }

        /// <summary>
        /// 发送注册请求
        /// </summary>
        /// <returns></returns>
        public IEnumerator PostRegistToWeb()
        {
            if (string.IsNullOrEmpty(PLATFORM_URL))
            {
                GlobalFunction.ShowTipsWords("配置信息出错.");
                yield break;
            }
            // Registration signs and decodes the URL the same way as login but uses a different
            // endpoint.
            string head = PLATFORM_URL + "/user/apiRegister?";
            string token = PlatformAPI.LoadPersistentFile("accessToken");

            WWWForm form = new WWWForm();
            string url = head +
                PlatformAPI.Instance.signReg(ref form, channel, client, ClientUUID, m_PlatformUserIDForPC, m_PlatformUserNameForPC, "333", "444", DateTime.Now.Ticks.ToString());
            url = url.Replace("%3D", "=");
            url = url.Replace("%26", "&");
            // Also a POST, because the signed form is passed along with the URL.
            WWW www = new WWW(url, form);
            yield return www;

            if (www.error != null)
            {
                Debug.LogWarning("请求的URL:" + head);
                //设置服务器发生 没有成功 返回错误的原因3
                Debug.LogWarning("注册出错:" + www.error);
                GlobalFunction.ShowTipsWords("注册出错.");
                yield break;
            }

            //返回 数据
            string logins_info = www.text;
            // Only null text stops here; an empty string goes on to the JSON parse.
            if (logins_info == null)
            {
                Debug.LogWarning("请求的URL:" + head);
                Debug.LogWarning("注册返回为空:" + www.error);
                GlobalFunction.ShowTipsWords("注册返回为空.");
                yield break;
            }

            setSeverOk serverResponse = null;
            try
            {
                // Registration parses with JsonUtility, like login.
                serverResponse = JsonUtility.FromJson<setSeverOk>(logins_info);
            }
            catch
            {
                Debug.LogWarning("请求的URL:" + head);
                Debug.LogWarning("数据格式转换出错:" + logins_info);
                GlobalFunction.ShowTipsWords("数据格式转换出错.");
                yield break;
            }

            if (serverResponse != null && serverResponse.success == true)
            {
                // A successful registration immediately starts a login with the same credential
                // fields.
                this.HttpStartLogin();
                if (m_ServerList != null && m_ServerList.content != null && m_ServerList.content.s1ServerList != null &&
                    m_ServerList.content.s1ServerList.Length >= 1)
                {
                    // When the server list has at least one entry, the first entry becomes the
                    // selected server, and its id is kept in m_OldSeverID.
                    m_CurrentSelectServerDetail = m_ServerList.content.s1ServerList[0];
                    m_OldSeverID = m_ServerList.content.s1ServerList[0].gmServerId;
                   

                    // The created-server list is cleared after a successful registration.
                    m_ServerList.content.createdServerList = null;
                }
            }
            else
            {
                try
                {
                    m_ErrorResponse = JsonUtility.FromJson<wrong>(logins_info);
                }
                catch
                {
                    Debug.LogWarning("请求的URL:" + head);
                    Debug.LogWarning("错误码转换出错:" + logins_info);
                    GlobalFunction.ShowTipsWords("错误码转换出错.");
                    yield break;
                }
                // Error code 1001 shows its own tip and stops before the mapping below.
                if (m_ErrorResponse.errCode == "1001")
                {
                    GlobalFunction.ShowTipsWords("错误码转换出错." + m_ErrorResponse.errCode);
                    yield break;
                }

                // Codes 41 and 40 replace errMsg with local text. Every code then reaches the log
                // and the tip below, both of which show errCode.
                switch (m_ErrorResponse.errCode)
                {
                    //40: 非法字符   
                    //41: 账号格式错误   
                    case "41":
                        {
                            m_ErrorResponse.errMsg = "账号只能使用3-15位字母或数字";
                            break;
                        }
                    case "40":
                        {
                            m_ErrorResponse.errMsg = "非法字符";
                            break;
                        }
                }
                //设置服务器发生 没有成功 返回错误的原因3
                Debug.LogWarning("请求的URL:" + head);
                Debug.LogWarning("未处理的错误码:" + m_ErrorResponse.errCode);
                GlobalFunction.ShowTipsWords("未处理的错误码:" + m_ErrorResponse.errCode);
            }
        }

        /// <summary>
        /// 检查用户名-规则
        /// </summary>
        /// <param name="checkName"></param>
        /// <returns></returns>
        public bool IsUserNameLegal(string checkName)
        {
            if (string.IsNullOrEmpty(checkName))
            {
                GlobalFunction.ShowTipsWords("账号为空！");
                return false;
            }
            // The length check gives its own tip first, although the pattern also enforces 3 to 15
            // characters.
            if (checkName.Length < 3 || checkName.Length > 15)
            {
                GlobalFunction.ShowTipsWords("账号长度限制3-15字符！");
                return false;
            }
            // With the ECMAScript option, \w matches only ASCII letters, digits and underscore. So
            // "abc_1" passes, while a name containing Chinese characters fails here after passing
            // the length check.
            if (!System.Text.RegularExpressions.Regex.IsMatch(checkName, "^[\\w]{3,15}$", System.Text.RegularExpressions.RegexOptions.ECMAScript))
            {
                GlobalFunction.ShowTipsWords("账号不合法，请重新输入！");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 是否为合法密码
        /// </summary>
        /// <param name="checkPassword"></param>
        /// <returns></returns>
        public bool IsPasswordLegal(string checkPassword)
        {
            if (string.IsNullOrEmpty(checkPassword))
            {
                GlobalFunction.ShowTipsWords("密码为空！");
                return false;
            }
            // Same scheme as the user name, with 6 to 20 characters.
            if (checkPassword.Length < 6 || checkPassword.Length > 20)
            {
                GlobalFunction.ShowTipsWords("密码长度限制6-20字符！");
                return false;
            }
            // Allows word characters plus the listed punctuation. A space or any unlisted
            // character fails, so "pass word1" is rejected.
            if (!System.Text.RegularExpressions.Regex.IsMatch(checkPassword, "^[\\w!@#\\$%\\^&\\*\\(\\)=_\\-\\+\\[\\]\\{\\};'\":\\?,\\.]{6,20}$", System.Text.RegularExpressions.RegexOptions.ECMAScript))
            {
                GlobalFunction.ShowTipsWords("26196");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 创建角色返回
        /// </summary>
        /// <returns></returns>
        public IEnumerator PostCreateRoleToWeb()
        {
            // Unlike login and registration, this request is built by signSetServer from the
            // chosen server id and the access token, both read from persistent files.
            string head = PLATFORM_URL + "/server/upCreateRole?";
            string token = PlatformAPI.LoadPersistentFile("accessToken");
            string enterInfos = channel;
            string m_chooseSever = PlatformAPI.LoadPersistentFile("chooseSever");
            string url = head + PlatformAPI.Instance.signSetServer(channel, client, m_chooseSever, token);
            url = url.Replace("%3D", "=");
            url = url.Replace("%26", "&");
            // Sent as a GET, because no form is passed.
            WWW www = new WWW(url);
            yield return www;

            if (www.error != null)
            {
                Debug.LogError("创建角色错误:" + www.error);
                // Each failure path schedules another attempt after two seconds while
                // m_CreateRolesNum is not 4. The counter increments when the retry fires, so
                // starting from 0 there are four retries (counts 1 to 4), and the fifth failure
                // schedules nothing.
                if (m_CreateRolesNum != 4)
                {
                    global::Singleton<TimerManager>.instance.AddTimerAction(2f, (a) =>
                    {
                        this.StartCoroutine(this.PostCreateRoleToWeb());
                        m_CreateRolesNum++;
                        if (m_CreateRolesNum == 4)
                        {
                            Debug.LogError("角色数量已满");
                        }
                    }, null);
                }

                yield break;
            }

            //返回 数据
            string info = www.text;
            // Only null text is retried here; an empty string goes on to the parse.
            if (info == null)
            {
                if (m_CreateRolesNum != 4)
                {
                    global::Singleton<TimerManager>.instance.AddTimerAction(2f, (a) =>
                      {
                          this.StartCoroutine(this.PostCreateRoleToWeb());
                          m_CreateRolesNum++;
                          if (m_CreateRolesNum == 4)
                          {
                              Debug.LogError("角色数量已满");
                          }
                      }, null);
                }
                yield break;
            }

            setSeverOk serverList = null;
            try
            {
                // This method parses with Newtonsoft.Json, while login and registration use
                // JsonUtility.
                serverList = Newtonsoft.Json.JsonConvert.DeserializeObject<setSeverOk>(info);
            }
            catch
            {
                Debug.LogError("创建角色失败");
                if (m_CreateRolesNum != 4)
                {
                    global::Singleton<TimerManager>.instance.AddTimerAction(2f, (a) =>
                    {
                        this.StartCoroutine(this.PostCreateRoleToWeb());
                        m_CreateRolesNum++;
                        if (m_CreateRolesNum == 4)
                        {
                            Debug.LogError("角色数量已满");
                        }
                    }, null);
                }
                yield break;
            }

            if (serverList.success)
            {
                Debug.LogWarning("创建角色成功");
                // Success resets the counter, so a later call gets the full four retries again.
                m_CreateRolesNum = 0;
            }
            else
            {
                // On an unsuccessful reply, the error is parsed and logged after the retry is
                // scheduled.
                wrong error = Newtonsoft.Json.JsonConvert.DeserializeObject<wrong>(info);
                if (m_CreateRolesNum != 4)
                {
                    global::Singleton<TimerManager>.instance.AddTimerAction(2f, (a) =>
                    {
                        this.StartCoroutine(this.PostCreateRoleToWeb());
                        m_CreateRolesNum++;
                        if (m_CreateRolesNum == 4)
                        {
                            Debug.LogError("角色数量已满");
                        }
                    }, null);
                }
                Debug.LogError("创建角色失败:" + error.errCode + error.errMsg);
            }
        }

        /// <summary>
        /// 服务器公告
        /// </summary>
        public static string m_ServerNotice = string.Empty;
    }
    /***************************************************************/
}
