using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;
using UnityEngine.SceneManagement;
using System.Platform;

class ui_login : BaseUIPanel
{
    public enum eShowType
    {
        eNone = 0,
        eInernalTest = 1,
        eWX = 2,
        eQQ = 3,
    }

    Transform b_test;

    Button b_loginBtn;                           /** <color=#ff0000>登录</color>    */

    Dropdown b_serverDrop;                       /**  <color=#ff0000>选择区服</color>    */

    Dropdown b_accountDrop;                      /**  <color=#ff0000>选择账号</color>    */
    InputField b_accountIpt;                     /**  <color=#ff0000>输入账号</color>    */

    Button b_back;                               /**  <color=#ff0000>返回</color>    */
    Button b_testlogin;                          /**  <color=#ff0000>进入</color>    */
    Button b_wx;
    Button b_qq;
    LoginProxy.ServerListInfo listInfo;
    List<LoginProxy.GameServerInfo> accountList;

    eShowType mShowType = eShowType.eNone;

    public static GameObject mSceneObj;
    private int m_timerID;
    private SceneObjPlayAudio mSceneAudioConfig;

    public ui_login()
    {
    }

    public static void OpenPanel(System.Action<GameObject, object> openedHandle = null, object body = null)
    {
#if !UNITY_EDITOR
        if (!PlatformAPI.Instance.IsLogining && !PlatformAPI.Instance.IsLoginSucess)
        {
            PlatformAPI.Instance.Login();
        }
#endif
    }

    public override void AddComponentEvents()
    {
        Utility.SetButtonEvent(b_loginBtn, this.OnLoginBtnClicked);
        
        b_serverDrop.onValueChanged.AddListener(OnServerDropdown);
        b_accountDrop.onValueChanged.AddListener(OnAccountDropdown);
        Utility.SetButtonEvent(b_testlogin, this.OnBtnTestLogin);
        Utility.SetButtonEvent(b_wx, this.OnBtnWX);
        Utility.SetButtonEvent(b_qq, this.OnBtnQQ);
        Utility.SetButtonEvent(b_back, this.OnBtnBack);
    }

    //设置界面属性
    public override void SetPanlAttribite()
    {
        base.SetPanlAttribite();
    }

    public override void RegNotifacationAndHandler()
    {
        this.RegNotifacationAndHandler(ENotificationIDs.network_receive_serverlist, this.OnReceiveServerList);
    }

    //窗口数据初始化修改 (UI刷新)
    public override void OnRefreshPanel(object obj)
    {
        ShowServerList();
        ShowUI(eShowType.eNone);

        ResourceManager.Instance.LoadPrefabGO("s_first_battle_denglu",
            delegate (string name, GameObject go) {
                mSceneObj = go;

                //音频
                mSceneAudioConfig = mSceneObj.GetComponent<SceneObjPlayAudio>();
                if (mSceneAudioConfig != null)
                {
                    AudioManager.Instance.PlayAudio(AudioManager.AudioType.eBGMusic, mSceneAudioConfig.mAudioName, AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly, true, mSceneAudioConfig.mDelayTime);
                }

                //摄像机跟随煤油摄像机
                Transform transform = go.transform.Find("dummy/Camera");
                var camera = transform.GetComponent<Camera>();
                CameraAdopter.AdoptCamera(camera);
            }
            );

#if !UNITY_EDITOR
        m_timerID = Singleton<TimerManager>.instance.AddTimerAction(5, a =>
        {
            Singleton<TimerManager>.instance.RemoveTimer(m_timerID);

            if(!PlatformAPI.Instance.IsInitSucess)
                GlobalFunction.ShowTipsWords("初始化失败，请检查网络状态或应用权限设置！");
        });
#endif
    }

    private void OnReceiveServerList(INotification notification)
    {
        ShowServerList();
    }

    void ShowServerList()
    {
        listInfo = Proxy<LoginProxy>.Instance.serverlist;
        if (listInfo == null)
        {
            return;
        }

        var serverList = new List<string>(listInfo.list.Length);
        for (int i = 0; i < listInfo.list.Length; i++)
        {
            serverList.Add(listInfo.list[i].name);
        }
        b_serverDrop.ClearOptions();

        var recentAccount = Proxy<LoginProxy>.Instance.recentAccount;
        if (recentAccount == null)
        {
            b_serverDrop.AddOptions(serverList);
            OnServerDropdown(0);
        }
        else
        {
            b_serverDrop.AddOptions(serverList);
            int index = serverList.IndexOf(recentAccount.gate);
            if (index == -1)
            {
                index = 0;
            }
            b_serverDrop.value = index;
            OnServerDropdown(index, recentAccount.account);
        }
    }

    void OnServerDropdown(int serverIndex)
    {
        OnServerDropdown(serverIndex, string.Empty);
    }

    void OnServerDropdown(int serverIndex, string account)
    {
        b_accountDrop.ClearOptions();
        b_accountIpt.text = string.Empty;
        string servername = listInfo.list[serverIndex].name;
        Proxy<LoginProxy>.Instance.gateDic.TryGetValue(servername, out accountList);
        if (null != accountList && accountList.Count > 0)
        {
            var accountNameList = new List<string>(accountList.Count);
            for (int i = 0; i < accountList.Count; i++)
            {
                accountNameList.Add(accountList[i].account);
            }
            b_accountDrop.AddOptions(accountNameList);
            if (string.IsNullOrEmpty(account))
            {
                b_accountDrop.value = 0;
                OnAccountDropdown(0);
            }
            else
            {
                b_accountDrop.value = accountNameList.IndexOf(account);
                OnAccountDropdown(b_accountDrop.value);
            }
        }
    }

    void OnAccountDropdown(int accountIndex)
    {
        b_accountIpt.text = accountList[accountIndex].account;
    }

    void OnLoginBtnClicked()
    {
        if(string.IsNullOrEmpty(b_accountIpt.text))
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1229));///<color=#FFFF00>请输入账号</color>
            return;
        }
        Proxy<LoginProxy>.Instance.StartLogin(b_serverDrop.value, b_accountIpt.text);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        AudioManager.Instance.StopAndDisposeAudio(AudioManager.AudioType.eBGMusic);
    }

    public void OnBtnTestLogin()
    {
        ShowUI(eShowType.eInernalTest);
    }

    public void OnBtnWX()
    {
        ResourceManager.Instance.LoadPrefabGO("buttonaudio",
        delegate(string name, GameObject obj) {
            AudioSource audioSource = obj.GetComponent<AudioSource>();
            if (audioSource != null)
            {
                audioSource.Play();

            }
        }
        );
        GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1230));///<color=#FFFF00>微信登录尚未开发</color>
    }

    public void OnBtnQQ()
    {
        GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1231));///<color=#FFFF00>QQ登录尚未开发</color>
    }

    public void OnBtnBack()
    {
        ShowUI(eShowType.eNone);
    }

    public void ShowUI(eShowType type)
    {
        this.mShowType = type;
        switch (this.mShowType)
        {
            case eShowType.eNone:
                {
                    b_test.gameObject.SetActive(false);

                    b_testlogin.gameObject.SetActive(true);
                    b_wx.gameObject.SetActive(true);
                    b_qq.gameObject.SetActive(true);
                }
                break;
            case eShowType.eInernalTest:
                {
                    b_test.gameObject.SetActive(true);

                    b_testlogin.gameObject.SetActive(false);
                    b_wx.gameObject.SetActive(false);
                    b_qq.gameObject.SetActive(false);
                }
                break;
            default:
                {
                    b_testlogin.gameObject.SetActive(false);

                    b_wx.gameObject.SetActive(false);
                    b_qq.gameObject.SetActive(false);
                }
                break;
        }
    }

    public static void OnDestroyScene()
    {
        if(mSceneObj != null)
        {
            GameObject.Destroy(mSceneObj);
            mSceneObj = null;
        }
    }
}
