/*
 * String constants used as a GameObject name and as callback keys, plus plain data classes for a
 * payment request and its response. The XLua Hotfix attribute with the Stateless flag is applied
 * to each class. None of the classes has behaviour of its own.
 */
namespace System.Platform
{
    [XLua.Hotfix(XLua.HotfixFlag.Stateless)]
    public class PlatformStr
    {
        /// <summary>
        /// Name of the GameObject that PlatformWeb.Instance finds or creates and then attaches its
        /// component to.
        /// </summary>
        public const string ObjName = "ObjManager";
        /// <summary>
        /// The three battery keys name callbacks for the charge level, for charging and for not
        /// charging.
        /// </summary>
        public const string BatteryChangedCallback = "BatteryChangedCallback";//手机电池电量获取电量回调
        public const string BatteryStatusIsCharge = "BatteryStatusIsCharge";//手机电池电量是否正在充电回调
        public const string BatteryStatusNoCharge = "BatteryStatusNoCharge";//手机电池电量是否正在充电回调

        //云服务器上传地址
        public const string ResourceURl = "http://192.168.10.112:8080/ResourceServer/do_upload.jsp";
        //Alert回调字段
        public const string AlertCallBack = "AlertCallBack";
        //拿陀螺仪的角度回调字段
        public const string AngleCallBack = "AngleCallBack";
        //异步操作类函数回调字段
        public const string AsyncFunctionCallback = "AsyncFunctionCallback";
        /// <summary>
        /// These three keys name the callbacks for an asset-file copy: success, the running count,
        /// and failure.
        /// </summary>
        public const string CopyAssetFile_Success = "CopyAssetFile_Success";
        public const string CopyAssetFile_NowNum = "CopyAssetFile_NowNum";
        public const string CopyAssetFile_Fail = "CopyAssetFile_Fail";
		//支付回调
		public const string AlipayAsyncCallback = "AlipayAsyncCallback";
    }

	/// <summary>
	/// 微信支付的数据
	/// </summary>
	[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
	public class WXPayData
	{
		/// <summary>
		/// Every field, timeStamp included, is held as a string.
		/// </summary>
		public string appId;
		public string partnerId;
		public string prepayId;
		public string nonceStr;
		public string timeStamp;
		public string packageValue;
		public string sign;
		/// <summary>
		/// 扩展数据,记录购买的物品什么的
		/// </summary>
		public string extData;
	}

	/// <summary>
	/// 微信支付的返回数据
	/// </summary>
	[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
	public class WXPayRespData
	{
		/**
         * 错误码
         */
		public WXPayErrorCode errCode;

		/**
         * 错误提示字符串
         */
		public string errStr;
	}
}
