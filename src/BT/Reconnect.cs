/*
 * Holds the login and reconnect state for a behaviac agent, whose methods act as tree actions and
 * conditions and whose private fields are reached through the _set_ and _get_ pairs. AutoConnect
 * counts retries, and IsRetryOutOfTimes and IsTimeout judge them. LoginToServer and OnLoginSuccess
 * each arm a login timer whose expiry runs OnLoginTimeout. Message boxes report the pressed button
 * through clickBtnId, and an action cached through NetworkAction waits for OnLoginSuccess. Reset
 * returns the per-session flags to their starting values.
 */
using System;
using UnityEngine;
using behaviac;
using System.Platform;
using Game.MainMenuScene;

namespace BT
{
    public class Reconnect : Agent
    {
        /// <summary>
        /// Set to 1 by a message box's confirm button and to 2 by its cancel button; Reset puts it
        /// back to 0.
        /// </summary>
        private int clickBtnId;
        private int curRetryTimes;
        /// <summary>
        /// Server time of the last AutoConnect, which IsTimeout measures from.
        /// </summary>
        private int _curConnecttingTime = 0;
        /// <summary>
        /// OnLoginSuccess compares this with 0 to decide whether the cached action runs; Reset sets
        /// it back to -1.
        /// </summary>
        public int gameStartState = -1;
        /// <summary>
        /// The allowed gap, in GetServerTime's units, between an AutoConnect and the point where
        /// IsTimeout turns true.
        /// </summary>
        private int interval = 10;
        public bool hasAccount;
        public bool canTouchEnter;
        public bool isFinished;
        public bool isLoginSuccess;
        private bool isLoginTimeout = false;
        public bool isSocketPackageFinish;
        public bool needNetwork;
        public eNetWorkState netWorkState;
        /// <summary>
        /// Action waiting to run after login; IsOpenNetworkPanel reports true whenever this is
        /// non-null.
        /// </summary>
        private CacheAction _cacheAction;
        /// <summary>
        /// Id of the pending login timer, or 0 when none is held.
        /// </summary>
        private int _loginWaitTimer = 0;
        /// <summary>
        /// Number of attempts allowed before IsRetryOutOfTimes turns true.
        /// </summary>
        private int totalRetryTimes = 3;
        public int needCreateRoleState = -1;

        public void _set_clickBtnId(int value)
        {
            this.clickBtnId = value;
        }

        public System.Int32 _get_clickBtnId()
        {
            return this.clickBtnId;
        }

        public void _set_curRetryTimes(int value)
        {
            this.curRetryTimes = value;
        }

        public System.Int32 _get_curRetryTimes()
        {
            return this.curRetryTimes;
        }

        public void _set_interval(int value)
        {
            this.interval = value;
        }

        public System.Int32 _get_interval()
        {
            return this.interval;
        }

        public void _set_isLoginTimeout(bool value)
        {
            this.isLoginTimeout = value;
        }

        public System.Boolean _get_isLoginTimeout()
        {
            return this.isLoginTimeout;
        }

        public void _set_totalRetryTimes(int value)
        {
            this.totalRetryTimes = value;
        }

        public System.Int32 _get_totalRetryTimes()
        {
            return this.totalRetryTimes;
        }

        /// <summary>
        /// Starts one reconnect attempt and records when it started, so IsTimeout and
        /// IsRetryOutOfTimes can judge it.
        /// </summary>
        public void AutoConnect()
        {
            Proxy<LoginProxy>.Instance.Reconnect();
            this.curRetryTimes++;
            this._curConnecttingTime = Singleton<TimerManager>.instance.GetServerTime();
        }

        public bool CheckNetworkState()
        {
            return Proxy<LoginProxy>.Instance.NetWorkState == eNetWorkState.eOk;
        }

        /// <summary>
        /// Cancels any pending login timer first, then clears the cached game data, deletes the
        /// local tables and shows the login background.
        /// </summary>
        public void ClearLocalAccount()
        {
            if (this._loginWaitTimer > 0)
            {
                Singleton<TimerManager>.instance.RemoveTimer(this._loginWaitTimer);
                this._loginWaitTimer = 0;
            }
            Proxy<GameProxy>.Instance.ClearProxy();
            Proxy<SqliteProxy>.Instance.DeleteAllTable(false, true);
            Proxy<LoginProxy>.Instance.ShowLoginBg();
        }

        public void ClearOpenNetworkPanel()
        {
            this._cacheAction = null;
        }

        /// <summary>
        /// Flags local play when a local account exists but the platform login has not succeeded,
        /// then announces the game start and loads the main menu.
        /// </summary>
        public void GameStart()
        {
            if (Proxy<LoginProxy>.Instance.HasLocalAccount && !PlatformAPI.Instance.IsLoginSucess)
            {
                Proxy<LoginProxy>.Instance.IsLocalGameEntered = true;
            }
            GlobalFunction.SendNotification(ENotificationIDs.GAME_START_INFOMATION, null);
            MainMenuSceneManager.Instance.LoadMainMenuScene();
        }

        /// <summary>
        /// Announces the return to the main menu, clears any UI left open, and closes the socket.
        /// </summary>
        public void GoToMainMenu()
        {
            GlobalFunction.SendNotification(ENotificationIDs.GO_TO_MAIN_MENU, null);
            Singleton<ViewControl>.instance.ClearNoCloseUI();
            NSocket.GetInstance().Closed();
        }

        public void HideTips()
        {
            GlobalFunction.ClosePanel("ui_common_box");
            GlobalFunction.ClosePanel("ui_reconnect");
        }

        public bool IsConnected()
        {
            return NSocket.GetInstance().GetStatus() == NSocket.EStatus.e_connected;
        }

        public bool IsOpenNetworkPanel()
        {
            return this._cacheAction != null;
        }

        /// <summary>
        /// The test is strictly greater, so with totalRetryTimes at 3 the fourth AutoConnect is the
        /// first one that makes this true.
        /// </summary>
        public bool IsRetryOutOfTimes()
        {
            return this.curRetryTimes > this.totalRetryTimes;
        }

        /// <summary>
        /// Example: an attempt made at server time 100 with interval 10 is still waiting at 110 and
        /// times out from 111 on.
        /// </summary>
        public bool IsTimeout()
        {
            return (Singleton<TimerManager>.instance.GetServerTime() - this._curConnecttingTime) > this.interval;
        }

        public void LoadFullDB()
        {
            Proxy<SqliteProxy>.Instance.Load();
        }

        /// <summary>
        /// Loads a fixed set of tables one by one, rather than the whole database as LoadFullDB
        /// does.
        /// </summary>
        public void LoadSyncDB()
        {
            SqliteProxy sqliteProxy = Proxy<SqliteProxy>.Instance;
            sqliteProxy.LoadTaskTable();
            sqliteProxy.LoadTriggerTable();
            sqliteProxy.LoadBattleHistoryTable();
            sqliteProxy.LoadBattleFormationTable();
            sqliteProxy.LoadPVEStatement();
            sqliteProxy.LoadBranchData();
            sqliteProxy.LoadLinear();
            sqliteProxy.LoadNonlinear();
            sqliteProxy.LoadSystemActive();
            sqliteProxy.LoadRedPointItem();
            sqliteProxy.LoadGMSystemActive();
        }

        /// <summary>
        /// Starts a background login and replaces any earlier login timer, so only one timer is
        /// held. The 1345 comes back to OnLoginTimeout as the id of the message it shows, and the
        /// timeout flag is cleared.
        /// </summary>
        public void LoginToServer()
        {
            Proxy<LoginProxy>.Instance.BackgroundLogin();
            if (this._loginWaitTimer > 0)
            {
                Singleton<TimerManager>.instance.RemoveTimer(this._loginWaitTimer);
            }
            this._loginWaitTimer = Singleton<TimerManager>.instance.AddTimerAction(10f, this.OnLoginTimeout, 1345, false);
            this.isLoginTimeout = false;
        }

        public void OnConnectSuccess()
        {
        }

        /// <summary>
        /// After login, requests the player's data from the server, tells the server whether a
        /// trial is in progress, runs any cached action, and re-arms the login timer with message
        /// id 1029.
        /// </summary>
        public void OnLoginSuccess()
        {
            BagProxy bagProxy = Proxy<BagProxy>.Instance;
            bagProxy.c2s_goods_list();
            PlayerProxy playerProxy = Proxy<PlayerProxy>.Instance;
            playerProxy.c2s_get_partner_list();
            playerProxy.c2s_get_pet_list();
            playerProxy.c2s_get_major_list();
            playerProxy.c2s_get_player_info();
            playerProxy.c2s_get_wonderland_list();
            Proxy<TaskProxy>.Instance.c2s_load_pve_task();
            Proxy<Game.PVE.PVEProxy>.Instance.c2s_download_pve();
            Proxy<BranchTaskProxy>.Instance.c2s_get_story_branch();
            Proxy<GuideProxy>.Instance.c2s_download_guide_info();
            Proxy<RedPointProxy>.Instance.c2s_red_tip();
            Proxy<TaskNewsProxy>.Instance.c2s_get_task_secret_reward();
            Proxy<EnergyProxy>.Instance.c2s_get_buy_energy_count();
            Proxy<MailProxy>.Instance.Clear();
            Proxy<FriendProxy>.Instance.mIsRequestFriendData = true;
            NetProtocal.c2s_check_in_trial checkInTrial = new NetProtocal.c2s_check_in_trial();
            // Set to 1 only when a trial scene exists and the trial id is not -1; otherwise it is
            // 0.
            checkInTrial.in_trial = Singleton<CTrialManager>.instance.CurrentScene == null || Singleton<CTrialManager>.instance.CurrentTrialID == -1? 0: 1;
            NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_check_in_trial, checkInTrial, true);

            // Only a player still in a trial gets the trial reconnect request, which carries the
            // trial id.
            if(checkInTrial.in_trial == 1)
            {
                NetProtocal.c2s_trial_reconnect reconnect = new NetProtocal.c2s_trial_reconnect();
                reconnect.trial_id = Singleton<CTrialManager>.instance.CurrentTrialID;
                NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_trial_reconnect, reconnect, true);
            }

            NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_game_loaded, null, true);

            // The cached action runs only when gameStartState is 0, but it is dropped in every
            // case, so each cached action runs at most once.
            if (this._cacheAction != null)
            {
                if (this.gameStartState == 0)
                {
                    this._cacheAction.action(this._cacheAction.param);
                    this.needNetwork = true;
                }
                this._cacheAction = null;
            }
            // The old timer is replaced by a new one that carries 1029, and the timeout flag is
            // cleared.
            Singleton<TimerManager>.instance.RemoveTimer(this._loginWaitTimer);
            this._loginWaitTimer = Singleton<TimerManager>.instance.AddTimerAction(10f, this.OnLoginTimeout, 1029, false);
            this.isLoginTimeout = false;
        }

        /// <summary>
        /// Disables the Main component on the UI root, then quits the application.
        /// </summary>
        public void ShowAccountNeedNetWork()
        {
            Component uiRoot = Main.GetUIRoot();
            uiRoot.GetComponent<Main>().enabled = false;
            Application.Quit();
        }

        public void ShowLoginPanel()
        {
            ui_login.OpenPanel(null, null);
        }

        /// <summary>
        /// Opens ui_reconnect with 1, while ShowReconnectTips opens the same panel with 0.
        /// </summary>
        public void ShowLoginTips()
        {
            ui_reconnect.OpenPanel(null, 1);
        }

        public void ShowLoseConnectTip()
        {
        }

        /// <summary>
        /// Shows the reconnect box with message 1032. Its buttons only record the choice in
        /// clickBtnId (1 for confirm, 2 for cancel) for the tree to read later. Main.ClearZhengDang
        /// is then called right away, without waiting for a click.
        /// </summary>
        public void ShowMessageBox()
        {
            GlobalFunction.ShowReconnectMsgBox(Singleton<CommonMsgConfig>.instance.GetString(1032), 2, false, delegate (MsgBoxData confirm)
            {
                this.clickBtnId = 1;
            }, delegate (MsgBoxData cancel)
            {
                this.clickBtnId = 2;
            }, "确认", "取消", null, false, -1000);

            Main.ClearZhengDang();
        }

        /// <summary>
        /// The same box as ShowMessageBox, but with message 1033 and without the ClearZhengDang
        /// call.
        /// </summary>
        public void ShowNeedLogin()
        {
            GlobalFunction.ShowReconnectMsgBox(Singleton<CommonMsgConfig>.instance.GetString(1033), 2, false, delegate (MsgBoxData confirm)
            {
                this.clickBtnId = 1;
            }, delegate (MsgBoxData cancel)
            {
                this.clickBtnId = 2;
            }, "确认", "取消", null, false, -1000);
        }

        public void ShowPanelNeedNetwork()
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1034));
        }

        public void ShowReconnectTips()
        {
            ui_reconnect.OpenPanel(null, 0);
        }

        public void Update()
        {
        }

        public int LoginWaitTimer
        {
            get
            {
                return this._loginWaitTimer;
            }
        }

        /// <summary>
        /// Write-only; OnLoginSuccess runs a non-null value when gameStartState is 0.
        /// </summary>
        public CacheAction NetworkAction
        {
            set
            {
                this._cacheAction = value;
            }
        }

        /// <summary>
        /// Returns the session flags to their starting values; interval, totalRetryTimes,
        /// isLoginTimeout and the login timer are left as they are.
        /// </summary>
        public void Reset()
        {
            this.clickBtnId = 0;
            this.curRetryTimes = 0;
            this.gameStartState = -1;
            this.hasAccount = false;
            this.isFinished = false;
            this.isLoginSuccess = false;
            this.isSocketPackageFinish = false;
            this.needNetwork = false;
            this.netWorkState = eNetWorkState.eNone;
            this._cacheAction = null;
            this._curConnecttingTime = 0;
            this.needCreateRoleState = -1;
        }

        /// <summary>
        /// Timer callback. obj must be a boxed int message id, as passed by LoginToServer and
        /// OnLoginSuccess. It marks the login as timed out and failed, then shows that message.
        /// </summary>
        private void OnLoginTimeout(object obj)
        {
            int id = (int)obj;
            this.isLoginTimeout = true;
            this.isSocketPackageFinish = false;
            this.isLoginSuccess = false;
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(id));
        }
    }
}
