/*
 * Static bridge to the SDK's Java side through Unity's AndroidJava types. Init fetches the current
 * Unity activity, gets the SDK object from a static instance method and passes it the activity via
 * setContext, and every other method forwards a call by Java method name to that stored object.
 * Until Init has stored the object, those calls do nothing. Each method except doMedia113Action
 * catches exceptions and logs them instead of throwing.
 */
using UnityEngine;

public static class RenreroAndroid
{
    private static AndroidJavaObject renreroObj = null;
    private static AndroidJavaObject playerActivityContext;

    public static void Init() //初始化黑马sdk
    {
        try
        {
            // Once the object is stored, later Init calls do nothing; if the lookup left it null,
            // the next call tries again.
            if (renreroObj == null)
            {
                // The using blocks dispose only the class handles; the activity and the SDK object
                // are kept in static fields for later calls.
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    playerActivityContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
                }
                using (AndroidJavaClass jc = new AndroidJavaClass("com.gameboss.ljsapi.RenreroMainActivity"))
                {
                    // jc cannot be null after new, so the else branch runs when currentActivity
                    // came back null.
                    if (jc != null && playerActivityContext != null)
                    {
                        // setContext is called only when instance returned an object.
                        renreroObj = jc.CallStatic<AndroidJavaObject>("instance");
                        if (renreroObj != null)
                            renreroObj.Call("setContext", playerActivityContext);
                    }
                    else
                    {
                        Debug.LogError("Renrero init faild.");
                    }
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(string.Format("Error in RenreroAndroid Init:{0}", e.Message));
        }


    }
    public static void Login() //登陆
    {
        try
        {
            if (renreroObj != null)
                renreroObj.Call("login");
        }
        catch (System.Exception e)
        {
            Debug.LogError(string.Format("Error in RenreroAndroid Login:{0}", e.Message));
        }
    }
    public static void Logout()//登出
    {
        try
        {
            if (renreroObj != null)
                renreroObj.Call("logout");
        }
        catch (System.Exception e)
        {
            Debug.LogError(string.Format("Error in RenreroAndroid logout:{0}", e.Message));
        }

    }

    /*
角色进入游戏上传角色信息（RoleName， Roleid， ServerId ， RoleLevel）
 */
    public static void EnterGame(string RoleName, string RoleId, string ServerId, string RoleLevel)
    {
        try
        {
            if (renreroObj != null)
                renreroObj.Call("EnterGame", RoleName, RoleId, ServerId, RoleLevel);
        }
        catch (System.Exception e)
        {
            Debug.LogError(string.Format("Error in RenreroAndroid EnterGame:{0}", e.Message));
        }
    }
    /*
    支付接口( Amount, Serverid, Rolename,
                                   Rolelevel, Google_skuiD,
                                    Product_name,Ordernumber,
                                    Pay_extinfo)

   */
    public static void Pay(string Amount, string Serverid, string Rolename,
                                   string Rolelevel, string Google_skuiD,
                                    string Product_name, string Ordernumber,
                                    string Pay_extinfo)
    {
        try
        {
            if (renreroObj != null)
                renreroObj.Call("Pay", Amount, Serverid, Rolename,
                                   Rolelevel, Google_skuiD,
                                    Product_name, Ordernumber,
                                    Pay_extinfo);
        }
        catch (System.Exception e)
        {
            Debug.LogError(string.Format("Error in RenreroAndroid Pay:{0}", e.Message));
        }

    }
    public static void onResume() //下面三个方法都是生命周期，但是在init里面才有，需要调用一下
    {
        try
        {
            if (renreroObj != null)
                renreroObj.Call("onResume");
        }
        catch (System.Exception e)
        {
            Debug.LogError(string.Format("Error in RenreroAndroid onResume:{0}", e.Message));
        }
    }
    public static void onPause()
    {
        try
        {
            if (renreroObj != null)
                renreroObj.Call("onPause");
        }
        catch (System.Exception e)
        {
            Debug.LogError(string.Format("Error in RenreroAndroid onPause:{0}", e.Message));
        }
    }
    public static void onDestroy()
    {
        try
        {
            if (renreroObj != null)
                renreroObj.Call("onDestroy");
        }
        catch (System.Exception e)
        {
            Debug.LogError(string.Format("Error in RenreroAndroid onDestroy:{0}", e.Message));
        }
    }

    /// <summary>
    /// 用于支付回调 除内购支付外，所有其他支付回调
    /// </summary>
    /// <param name="hh"></param>
    public static void OnPay(string hh)
    {
        try
        {
            // Calls the Java OnPay with no arguments.
            if (renreroObj != null)
                renreroObj.Call("OnPay");
        }
        catch (System.Exception e)
        {
            Debug.LogError(string.Format("Error in RenreroAndroid OnPay:{0}", e.Message));
        }
    }
    public static void doMedia113Action(string key)
    {
        // Unlike the other bridge calls, an exception from the Java call is not caught here and
        // reaches the caller.
        if (renreroObj != null)
            renreroObj.Call("doMedia113Action", key);
    }

}
