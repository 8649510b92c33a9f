/*
 * Static click handlers for the server-entry screen. Each one reads the selected server and the
 * login flags from the PlatformWeb singleton and the PlatformAPI instance, then does one of three
 * things: posts an APIEvent.Login event, shows a tip, or returns without acting. None of them uses
 * its GameObject argument. Both connect-result callbacks return true without doing anything else,
 * and the change-server and notice handlers have empty bodies.
 */
using UnityEngine;

namespace System.Platform
{
	/// <summary>
	/// 平台相关的消息处理
	/// </summary>
	public class PlatformProxy 
    {
		/// <summary>
		/// 处理Enter点击
		/// </summary>
		/// <param name="obj"></param>
		public static void HandlerEnterGameClick(GameObject obj){
            // A selected server with a null or empty gmServerId is treated the same as no
            // selection, so the click is ignored.
            if (PlatformWeb.Instance.m_CurrentSelectServerDetail == null ||string.IsNullOrEmpty(PlatformWeb.Instance.m_CurrentSelectServerDetail.gmServerId))
            {
                return;
            }
			// Login is posted only when neither PlatformAPI nor PlatformWeb reports a login or an
			// account. When an account exists, a tip is shown instead. When the SDK login
			// succeeded but no account is recorded, nothing happens.
			if (PlatformAPI.Instance.IsLoginSucess == false && PlatformWeb.Instance.HadAccount == false)
			{
				PlatformAPI.Instance.PostEvent(APIEvent.Login, null);

			}else if(PlatformWeb.Instance.HadAccount)
            {
                GlobalFunction.ShowTipsWords("暂时不能登陆平台服.");
                if (PlatformWeb.Instance.m_CurrentSelectServerDetail == null)
                    return;
            }
		}

		/// <summary>
		/// 更新后，进入游戏的点击回调
		/// </summary>
		public static void HandlerEnterGameAfterUpdated(GameObject obj){
            if(PlatformWeb.Instance.m_CurrentSelectServerDetail == null)
            {
              return;
            }

            // While LoginProxy blocks the enter button, the only possible action is re-posting
            // login if it has not yet succeeded; the checks below are skipped.
            if (global::Proxy<global::LoginProxy>.Instance.m_CanTouchEnter == false)
            {
               if(PlatformAPI.Instance.IsLoginSucess == false)
               {
					PlatformAPI.Instance.PostEvent(APIEvent.Login, null);
               }
               return;
            }

			// The checks run in a fixed order: button gate, network reachability, account,
			// maintenance status, then login state. The first check that fails decides the outcome
			// and returns.
			if (Application.internetReachability == NetworkReachability.NotReachable) 
			{
				GlobalFunction.ShowTipsWords("服务器不可连接.");
				return;
			}

			if (PlatformWeb.Instance.HadAccount == false) 
			{
				if(PlatformAPI.Instance.IsLoginSucess == false)
				{
					PlatformAPI.Instance.PostEvent(APIEvent.Login, null);
				}
				return;
			}

			// A serverStatus of 1 marks the selected server as under maintenance.
			if(PlatformWeb.Instance.m_CurrentSelectServerDetail.serverStatus == 1) //维护
			{
                GlobalFunction.ShowTipsWords("服务器停机维护中");
                return;
            }

            //登录处于未完全成功状态，但图层图标已显示
			if (PlatformWeb.Instance.m_LoginSucceed == false && PlatformAPI.Instance.IsLoginSucess == false)
            {
				// Login is re-posted only when both the web flag and the SDK flag are false.
				PlatformAPI.Instance.PostEvent(APIEvent.Login, null);
                return;
            }
		}

		/// <summary>
		/// 处理更换账号
		/// </summary>
		/// <param name="obj"></param>
		public static void HandlerChangeID(GameObject obj){
			// Delegates to PlatformWeb.ChangeLoginID. With an SDK it posts a logout or a login
			// event; without one it restarts the web login coroutine.
			PlatformWeb.Instance.ChangeLoginID();
		}

		/// <summary>
		/// 处理更换服务器
		/// </summary>
		/// <param name="obj"></param>
		public static void HandlerChangeServer(GameObject obj){
		}

		/// <summary>
		/// 连接到游戏服 成功
		/// </summary>
		/// <returns></returns>
		public static bool OnConnectGameSuccess(){
			return true;
		}

		/// <summary>
		/// 连接到游戏服  失败
		/// </summary>
		/// <returns></returns>
		public static bool OnConnectGameFail(){
            return true;
		}

        
        private static void HandlerNotice(GameObject obj)
        {
        }
	}
}
