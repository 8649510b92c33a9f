// Stand-in for the sign-in and billing SDK: the Java class com.gameboss.ljsapi.RenreroMainActivity and its callbacks.
using System;
using UnityEngine;
using UnityEngine.StandIn;

namespace RenreroSdk
{
    // Answers through UnitySendMessage to _RenreroAPI, as the SDK does: init succeeds, login succeeds for the
    // user named by RENRERO_USER (default player1), logout is reported, and a payment is never made.
    public sealed class RenreroMainActivity
    {
        private const string JavaClass = "com.gameboss.ljsapi.RenreroMainActivity";
        private const string Receiver = "_RenreroAPI";
        private static readonly RenreroMainActivity s_Instance = new RenreroMainActivity();

        public static void Register()
        {
            AndroidJavaObject.Register(JavaClass, new Statics());
        }

        public sealed class Statics
        {
            public RenreroMainActivity instance()
            {
                return s_Instance;
            }
        }

        // The SDK initialises once it has the activity.
        public void setContext(object context)
        {
            Send("OnInit", "InitResult{accessAoken='" + Guid.NewGuid().ToString("N") + "', tokenType='bearer', expires=0, expiresIn=7200}");
        }

        public void login()
        {
            string user = Environment.GetEnvironmentVariable("RENRERO_USER");
            if (string.IsNullOrEmpty(user))
            {
                user = "player1";
            }
            string stamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            Send("OnLogin", "LoginResult{status='success', code=0, message='ok', userId='" + user + "', token='" + Guid.NewGuid().ToString("N")
                + "', sign='', authCode='', timeStamp='" + stamp + "', userName='" + user + "', loginType='account', refreshToken=''}");
        }

        public void logout()
        {
            Send("OnLogout", "LogoutResult{status='success'}");
        }

        public void EnterGame(string roleName, string roleId, string serverId, string roleLevel)
        {
            Debug.Log("[sdk] EnterGame " + roleName + " " + roleId + " " + serverId + " " + roleLevel);
        }

        public void Pay(string amount, string serverId, string roleName, string roleLevel, string skuId, string productName, string orderNumber, string extInfo)
        {
            Debug.Log("[sdk] Pay " + skuId + " " + amount + " unpaid");
            Send("OnPay", "PayResult{status='fail', code=-1, message='unpaid', orderNumber='" + orderNumber + "'}");
        }

        public void OnPay()
        {
        }

        public void onResume()
        {
        }

        public void onPause()
        {
        }

        public void onDestroy()
        {
        }

        public void doMedia113Action(string key)
        {
            Debug.Log("[sdk] doMedia113Action " + key);
        }

        private static void Send(string method, string message)
        {
            UnityPlayer.UnitySendMessage(Receiver, method, message);
        }
    }
}
