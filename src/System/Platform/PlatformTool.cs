/*
 * Wraps an Android native plugin object and Unity APIs behind one MonoBehaviour singleton. It
 * exposes device state (battery, network type, wifi level, brightness, OS version), UI helpers
 * (toasts, dialogs, loading spinner, clipboard), and payment, asset-copy and file-upload
 * operations. Public methods forward a call to the plugin and often store a caller-supplied
 * delegate in a field. A matching string-taking handler, reached from outside this class, parses
 * the text and invokes that delegate. The plugin object is created only in Awake on Android, so
 * elsewhere every plugin-guarded member does nothing or returns a fixed default.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;

namespace System.Platform
{
    public class PlatformTool : MonoBehaviour
    {
        
        /// <summary>
        /// Cached singleton, filled lazily by instance rather than by Awake.
        /// </summary>
        static PlatformTool _instance;
        /// <summary>
        /// Persistent data folder with a trailing slash, assigned in Start; it is null before Start
        /// runs.
        /// </summary>
        string _filePath;

        /// <summary>
        /// Last battery level reported through BatteryChangedCallback; it reads 100 until the first
        /// numeric report arrives.
        /// </summary>
        int _battery = 100;
        /// <summary>
        /// Delegate for the most recent alert dialog; it is not cleared after firing, so a later
        /// result string reuses it.
        /// </summary>
        Action<bool> _alertCallback;

        #region Android
        /// <summary>
        /// Stays null off Android, which makes every plugin-guarded member fall back to its
        /// default.
        /// </summary>
        AndroidJavaObject androidPlugin;
        //android电池是否充电
        bool mIsCharge ;
        #endregion

        /// <summary>
        /// 私用函数
        /// </summary>
        private PlatformTool() { }
        public static PlatformTool instance
        {
            get
            {
                // Looks up an existing ObjManager object before creating one, then reuses any
                // PlatformTool already attached before adding a new one, so repeated calls yield
                // the same component.
                if (_instance == null)
                {
                    GameObject go = GameObject.Find("ObjManager");
                    if (go == null)
                    {
                        go = new GameObject("ObjManager");
                    }

                    _instance = go.GetComponent<PlatformTool>();
                    if (_instance == null)
                    {
                        _instance = go.AddComponent<PlatformTool>();
                    }
                }

                return _instance;
            }
        }


        private void Awake()
        {
            AndroidInit();
        }

        void Start()
        {
            // GetComponents includes this component, so the count is at least 1 and the test
            // reduces to the object's name: any copy placed on an object not named ObjManager
            // removes itself. Awake has already run AndroidInit for that copy by this point.
            if (!gameObject.name.Equals("ObjManager") &&
                gameObject.GetComponents(typeof(PlatformTool)).Length >= 1)
            {
                UnityEngine.Object.Destroy(this);
                return;
            }

            // The trailing slash lets Screenshot and UpLoadFile append a bare file name.
            _filePath = Application.persistentDataPath + "/";
        }



        #region AndroidLogic
        void AndroidInit()
        {
            // On other platforms androidPlugin is left null.
            if (Application.platform != RuntimePlatform.Android)
            {
                return;
            }

            AndroidJavaClass jc = new AndroidJavaClass("cn.welnora.platform.PlatformTool");
            if (jc != null)
            {
                // The Java side is reached through its static getInstance, so the plugin object is
                // obtained rather than constructed here.
                androidPlugin = jc.CallStatic<AndroidJavaObject>("getInstance");
            }

            // Registers with true on the plugin; BatteryChangedCallback parses the strings that
            // report level and charging status.
            androidPlugin.Call("regBatteryReceiver", true);
        }

        public void ShowToast(string content, bool bshort = true)
        {
            if (androidPlugin != null)
            {
                androidPlugin.Call("showToast", content, bshort);
            }
        }

        public void SetVibrator(long ms)
        {
            if (androidPlugin != null)
            {
                androidPlugin.Call("setVibrator", (System.Object)ms);
            }
        }

        public void ShowAlertDialog(string title, string content, string sureStr, string cancelStr, Action<bool> callback)
        {
            if (androidPlugin != null)
            {
                // The callback is stored only when the plugin exists; without the plugin the
                // caller's delegate is never invoked.
                androidPlugin.Call("showAlertDialog", title, content, sureStr, cancelStr);
                _alertCallback = callback;
            }
        }
        private void AlertCallBack(string choose)
        {
            bool res;
            // Boolean.TryParse accepts "true" or "false" in any letter case; any other text is
            // dropped without invoking the callback.
            bool isSucc = Boolean.TryParse(choose, out res);
            if (isSucc)
            {
                if (_alertCallback != null)
                {
                    _alertCallback(res);
                }
            }
        }

        void BatteryChangedCallback(string result)
        {
            int iBattery = 0;
            if (result != null)
            {
                // Numeric text such as "85" replaces the level, and the two status strings set the
                // charging flag. Anything else, or null, changes nothing.
                if (int.TryParse(result, out iBattery))        //等待电池回调返回电池电量，将变量 _battery其记录
                    _battery = iBattery;
                else if (result.Equals("BatteryStatusIsCharge"))       //当前电池是否在充电状态回调   
                    mIsCharge = true;
                else if (result.Equals("BatteryStatusNoCharge"))
                    mIsCharge = false;
            }
        }

        public bool InstallApkAtPath(string strFilePath)
        {
            if (androidPlugin != null)
            {
                return androidPlugin.Call<bool>("installApkAtPath", strFilePath);
            }

            return false;
        }

        public void RegGetDeviceAngle(bool state)
        {
            if (androidPlugin != null)
            {
                // Passes state to the plugin; the returned bool is discarded.
                androidPlugin.Call<bool>("regGetDeviceAngle", state);
            }
        }

        void AngleCallBack(string angelsStr)
        {
            if (string.IsNullOrEmpty(angelsStr))
            {
                return;
            }

            // Expects three '&'-separated values such as "10&20.5&-3"; empty input or any other
            // part count returns early.
            string[] angles = angelsStr.Split('&');
            if (angles == null || angles.Length != 3)
            {
                return;
            }

            // float.Parse throws on a part that is not a number.
            Vector3 vec = new Vector3(float.Parse(angles[0]), float.Parse(angles[1]), float.Parse(angles[2]));
        }

        public Vector3 deviceAngle
        {
            get
            {
                // Scales each acceleration axis by 180/π, so 1 g along an axis reads as about
                // 57.3.
                return Input.acceleration * 57.29578f;
            }
        }
        public int battery
        {
            get
            {
                return _battery;
            }
        }

        public MobileNetState mobileNetState
        {
            get
            {
                MobileNetState state = MobileNetState.UnKnown;
                if (androidPlugin != null)
                {
                    // The plugin's integer is cast straight to the enum, so its numbering must
                    // match MobileNetState. Without the plugin the result is UnKnown.
                    state = (MobileNetState)androidPlugin.Call<int>("getMobileNetType");
                }
                return state;
            }
        }

        public WifiSingleLevel wifiSingleLevel
        {
            get
            {
                WifiSingleLevel single = WifiSingleLevel.NoConnect;
                if (androidPlugin != null)
                {
                    // Follows the same cast rule as mobileNetState and defaults to NoConnect
                    // without the plugin.
                    single = (WifiSingleLevel)androidPlugin.Call<int>("getWifiSingleLevel");
                }
                return single;
            }
        }
        #endregion

        #region 公共方法

        public void Screenshot(string saveName)
        {
            if (string.IsNullOrEmpty(saveName))
            {
                return;
            }

            // Removes any earlier file of the same name under the persistent data folder before
            // capturing. If Start has not run, _filePath is null and the path is just saveName.
            FileInfo file = new FileInfo(_filePath + saveName);
            if (file.Exists)
            {
                file.Delete();
            }

            ScreenCapture.CaptureScreenshot(saveName);
        }

        public void UploadFile(string name, Action<bool, string> uploadCallback)
        {
            // An empty or null name returns without ever invoking uploadCallback.
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            // Runs as a coroutine so the request does not block the frame.
            StartCoroutine(UpLoadFile(name, uploadCallback));
        }

        IEnumerator UpLoadFile(string fileName, Action<bool, string> uploadCallback)
        {
            string path = this._filePath + fileName;
            FileInfo info = new FileInfo(path);
            if (info.Exists)
            {
                // Reads the entire file into one in-memory buffer.
                FileStream fs = new FileStream(path, FileMode.Open);
                fs.Seek(0, SeekOrigin.Begin);
                byte[] buff = new byte[fs.Length];
                fs.Read(buff, 0, (int)fs.Length);

                WWWForm form = new WWWForm();

                // The form field is named after the file and carries its bytes.
                form.AddBinaryData(fileName, buff);

                WWW www = new WWW("http://203.0.113.10:8080/ResourceServer/do_upload.jsp", form);
                // Yielding the WWW suspends the coroutine until the request completes.
                yield return www;

                // Success means only that the request reported no error; the response body is not
                // examined.
                bool success = www.error == null ? true : false;

                if (uploadCallback != null)
                {
                    uploadCallback(success, www.error);
                }
            }
            else if (uploadCallback != null)
            {
                // A missing file is reported as a failure with a message naming the file.
                uploadCallback(false, fileName + " File Not Exits");
            }
        }
        public float screenBrightness
        {
            get
            {
                float realBrightness = 0.5f;
                if (androidPlugin != null)
                {
                    // Without the plugin the getter reports 0.5.
                    realBrightness = androidPlugin.Call<float>("getScreenBrightness");
                }
                return realBrightness;
            }

            set
            {
                // Values above 1 are clamped, so 1.5 becomes 1; values below 0 pass through
                // unchanged.
                float brightness = value > 1 ? 1 : value;
                if (androidPlugin != null)
                {
                    androidPlugin.Call("setScreenBrightness", brightness);
                }
            }
        }

        public void DCIMReset(string file)
        {
            if (androidPlugin != null)
            {
                androidPlugin.Call("DCIMReset", file);
            }
        }

        public float systemVersion
        {
            get
            {
                // Stays 1 when the OS string matches neither prefix.
                float sysVersion = 1f;
                string systemString = SystemInfo.operatingSystem;
                if (systemString != null)
                {
                    if (systemString.StartsWith("iPhone OS ") || systemString.StartsWith("iOS "))
                    {
                        // For "iOS 12.4.1", IndexOf("OS ") is 1, so index is 4 and the rest is
                        // "12.4.1". Splitting gives "12" and "4", and the result is 12 + 0.4 =
                        // 12.4; parts after the second are ignored.
                        int index = systemString.IndexOf("OS ") + "OS ".Length;
                        systemString = systemString.Substring(index);
                        string[] array = systemString.Split('.');
                        if (array.Length > 0)
                        {
                            // A failed parse leaves sysVersion at 0, because TryParse writes 0 to
                            // its out value on failure.
                            Single.TryParse(array[0], out sysVersion);
                            if (array.Length > 1)
                            {
                                Single small = 0f;
                                // The minor part is read as a decimal fraction, so "12.10" gives
                                // 12.1, the same as "12.1".
                                Single.TryParse("0." + array[1], out small);
                                sysVersion += small;
                            }
                        }
                    }
                    else if (systemString.StartsWith("Android OS API-"))
                    {
                        // "Android OS API-28" leaves "28", giving 28; any text after the number
                        // makes the parse fail and the result 0.
                        int index = "Android OS API-".Length;
                        systemString = systemString.Substring(index);
                        Single.TryParse(systemString, out sysVersion);
                    }
                }
                return sysVersion;
            }
        }

        public bool isCharge
        {
            get
            {
                // Returns false in every case; the flag set by BatteryChangedCallback is not read
                // here.
                bool bCharge = false;

                return bCharge;
            }
        }

        public void CopyTextToClipboard(string txt)
        {
            if (txt == null)
            {
                return;
            }

            // Android goes through the plugin; other platforms use Unity's system copy buffer.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (androidPlugin != null)
                {
                    androidPlugin.Call("copyTextToClipboard", txt);
                }
            }
            else
            {
                GUIUtility.systemCopyBuffer = txt;
            }
        }

        #region 文件拷贝至sd卡
        Action<bool> CopyEndResultCallback;
        Action<int> CopyNumChangeCallback;

        public bool CopyAssetFileToDir(string srcDir, string destDir, Action<bool> onResult, Action<int> onNowCopyNumChange)
        {
            bool ret = false;
            // Both delegates are replaced before the platform check, so they are overwritten even
            // when nothing is copied. Progress and the final result come back through
            // AsyncFunctionCallback.
            CopyEndResultCallback = onResult;
            CopyNumChangeCallback = onNowCopyNumChange;

            if (Application.platform == RuntimePlatform.Android)
            {
                if (androidPlugin != null)
                {
                    ret = androidPlugin.Call<bool>("CopyAssetsPath", srcDir, destDir);
                }
            }

            // Returns false off Android or without the plugin.
            return ret;
        }

        public void AsyncFunctionCallback(string result)
        {
            // A progress message carries the count after the prefix, so "CopyAssetFile_NowNum12"
            // reports 12; an unparsable suffix reports 0.
            if (result.StartsWith("CopyAssetFile_NowNum"))
            {
                if (CopyNumChangeCallback != null)
                {
                    int nowCopyFileNum = 0;
                    int.TryParse(result.Substring("CopyAssetFile_NowNum".Length), out nowCopyFileNum);
                    CopyNumChangeCallback(nowCopyFileNum);
                }
            }
            else
            {
                // Only the exact success and failure strings reach the result callback, and other
                // strings are ignored. The callback stays set after firing.
                switch (result)
                {
                    case "CopyAssetFile_Success":
                        if (CopyEndResultCallback != null)
                        {
                            CopyEndResultCallback(true);
                        }
                        break;
                    case "CopyAssetFile_Fail":
                        if (CopyEndResultCallback != null)
                        {
                            CopyEndResultCallback(false);
                        }
                        break;
                }
            }
        }
        #endregion


		#region ali
		Action<LitJson.JsonData>  alipayCallback;
		/// <summary>
		/// 支付宝支付
		/// </summary>
		/// <param name="oderInfo">Oder info.</param>
		/// <param name="callback">Callback.</param>
		public void AlipayPay(string oderInfo, Action<LitJson.JsonData> callback)
		{
			// The callback is stored even when the call is not forwarded, so off Android it is
			// never invoked.
			alipayCallback = callback;

			if (Application.platform == RuntimePlatform.Android)
			{
				if (androidPlugin != null)
				{
					androidPlugin.Call("AlipayPay", oderInfo);
				}
			}
		}
        //支付宝支付后回调
		void AlipayAsyncCallback(string result)
        {
           // The result string is parsed as JSON and handed over whole. Unlike wxPayCallback, this
           // delegate is not cleared after use.
           LitJson.JsonData resultJd= LitJson.JsonMapper.ToObject(result);
              if (alipayCallback != null)
              {
                  alipayCallback(resultJd);
              }
            
        }
        #endregion
        #region WXpay
        Action<WXPayRespData> wxPayCallback;
        /// <summary>
        /// 微信支付
        /// </summary>
        /// <param name="payData"></param>
        /// <param name="callback"></param>
        public void WXPay(WXPayData payData, Action<WXPayRespData> callback)
        {
            // Serialises payData with JsonUtility, so only fields JsonUtility can serialise reach
            // the plugin.
            string json = JsonUtility.ToJson(payData);
            wxPayCallback = callback;

            if (Application.platform == RuntimePlatform.Android)
            {
                if (androidPlugin != null)
                {
                    androidPlugin.Call("WeiXinPay", json);
                }
            }               
        }          

        void WXPayResponse(string payResp)
        {
            WXPayRespData respData = JsonUtility.FromJson<WXPayRespData>(payResp);

            if (wxPayCallback != null)
            {
                wxPayCallback(respData);
                // Cleared after one use, so a second response without a new WXPay call is dropped.
                wxPayCallback = null;
            }
        }
        #endregion

        #region 状态栏通知
        public bool isOpenNotification()
        {
            // Defaults to true off Android or without the plugin.
            bool isOpenNoti = true;
            if (Application.platform == RuntimePlatform.Android)
            {
                if (androidPlugin != null)
                {
                    isOpenNoti = androidPlugin.Call<bool>("isNotiPushOpen");
                }
            }

            return isOpenNoti;
        }
        #endregion
        #endregion

        #region PublicMethod
        private Action onLoadingDialogHide;
        public void ShowLoadingDialog(string msg, bool hideOnTouchOutside = false, Action onHide = null)
        {
            // Firing the pending hide callback first makes a delegate from an earlier dialog run
            // before onHide replaces it.
            OnHideLoadingDialog(null);

            onLoadingDialogHide = onHide;
            if (Application.platform == RuntimePlatform.Android)
            {
                if (androidPlugin != null)
                {
                    androidPlugin.Call("ShowLodingDialog", msg,hideOnTouchOutside);
                }
            }
        }

        public void HideLoadingDialog()
        {
            // Does not invoke onLoadingDialogHide itself; that happens only in
            // OnHideLoadingDialog.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (androidPlugin != null)
                {
                    androidPlugin.Call("HideLodingDialog");
                }
            }
        }

        /// <summary>
        /// 添加OnHideLoadingDialog同意出口,适配HideLoadingDialog无回调接口
        /// </summary>
        void OnHideLoadingDialog(string msg)
        {
            // Runs the stored delegate at most once and then clears it; msg is ignored.
            if (onLoadingDialogHide != null)
            {
                onLoadingDialogHide();
                onLoadingDialogHide = null;
            }

        }
        public void RemoveStartLogo()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (androidPlugin != null)
                {
                    androidPlugin.Call("RemoveLogoView");
                }
            }
        }
        /// <summary>
        /// 获取缩放值
        /// </summary>
        public float GetScreenScale
        {
            get {
                // Always 1; no platform query is made.
                float scale=1;
                return scale;
            }
        }
        #endregion
    }
}
