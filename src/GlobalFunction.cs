/*
 * Static helpers shared across the game's UI and scene code. Opening and closing panels and
 * message boxes all go through notifications: each helper builds an OpenPanelMsg or a panel name
 * and posts it to NotificationCenter. Image and texture swaps load through ResourceManager
 * asynchronously; their callbacks first check the target still exists, then apply the grey or
 * normal material. The remaining helpers stand alone: time and number formatting, TypeCode-driven
 * string parsing, transform and renderer tweaks, animation timing, and a reflection-based
 * multi-field list sort that flips its first field's direction after each call.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Assets.Game.Proxy.Player;
using DG.Tweening;
using AssetBundles;
using UnityEngine.UI;


public static class GlobalFunction {

	private static System.Action<string> m_stringAction;
	/// <summary>
	/// 根据通知Id 发送一个通知 , 通知的内容可以为空 .
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="obj">Object.</param>
	public static void SendNotification( ENotificationIDs id , object obj = null ){
		// The Notification is released as soon as PostNotification returns, so a handler that
		// needs id or body later must copy them rather than keep the Notification itself.
		Notification pTimerNotify = Notification.Get();
		pTimerNotify.Init( id , obj , null );
		Singleton<NotificationCenter>.instance.PostNotification(id, pTimerNotify);
		Notification.Release(pTimerNotify);
	}

	public static void OpenPanel( string panelname ){
		// This overload opens the panel with the full-screen flag set to true and no callback or
		// body, unlike the (panelname, body) overload below, which passes false.
		SendNotification( ENotificationIDs.OPEN_PANEL , new OpenPanelMsg(panelname , true , null , null ));
	}
	public static void OpenPanel( object msg ){
		SendNotification( ENotificationIDs.OPEN_PANEL , msg );
	}
	/// <summary>
	/// panelname is ignored here; the panel that opens is whichever one msg names.
	/// </summary>
	public static void OpenPanel( string panelname , OpenPanelMsg msg ){
		SendNotification( ENotificationIDs.OPEN_PANEL , msg );
	}
	public static void OpenPanel( string panelname , object body = null ){		
		SendNotification( ENotificationIDs.OPEN_PANEL , new OpenPanelMsg(panelname , false , null , body ));
	}
	/// <summary>
	/// A non-null OpenedHandle is passed through in the message; the panel's GameObject and body
	/// are its two parameters.
	/// </summary>
	public static void OpenPanel( string panelname , System.Action<GameObject , object> OpenedHandle = null , bool isfullscreen = false , object body = null ){		
		SendNotification (ENotificationIDs.OPEN_PANEL, new OpenPanelMsg (panelname, isfullscreen, OpenedHandle, body));
	}

	public static void ClosePanel(string panelname ){
		SendNotification( ENotificationIDs.CLOSE_PANEL , panelname);
	}

	/// <summary>
	/// Resets local position, rotation and scale, and zeroes both offsets so the RectTransform
	/// fills exactly the area its anchors define. A GameObject with no RectTransform only gets the
	/// transform reset.
	/// </summary>
	public static void setVector(GameObject m_Panel) {
		RectTransform r;
		m_Panel.transform.localPosition = Vector3.zero;
		m_Panel.transform.localScale = Vector3.one;
		m_Panel.transform.localEulerAngles = Vector3.zero;
		r = m_Panel.GetComponent<RectTransform>();
		if(r != null){
			r.offsetMin = Vector2.zero;
			r.offsetMax = Vector2.zero;
		}
	}
	public static void setParent(MonoBehaviour target, MonoBehaviour parent , bool setShow = false)
	{
		setParent(target.gameObject, parent.gameObject , setShow);
	}
	/// <summary>
	/// Does nothing if either side is null. SetParent is called without a worldPositionStays
	/// argument, so the world pose is kept; local scale is then forced to one, and local position
	/// to zero unless postionzero is false.
	/// </summary>
	public static void setParent(GameObject target, GameObject parent , bool setShow = false, bool postionzero = true)
	{
		if (target == null || parent == null) {
			return;
		}
		if( setShow )
			target.SetActive (true);
		target.transform.SetParent(parent.transform);
		target.transform.localScale = UnityEngine.Vector3.one;
		if( postionzero )
			target.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// GetComponentsInChildren also returns components on parent itself, so if parent carries a T,
	/// parent is destroyed too. Only active objects are found by this call. Destroy takes effect at
	/// the end of the frame, so the children still exist until then.
	/// </summary>
	public static void removeChildrenComponent<T>(GameObject parent) where T : MonoBehaviour{
		T[] objs = parent.GetComponentsInChildren<T>();
		for(int i = 0 ; i < objs.Length ; i++){
			try{
				UnityEngine.Object.Destroy(objs[i].gameObject);
			}
			catch(Exception ){
				Debug.LogError( "error removeChildrenComponent:" + objs[i].gameObject );
			}
		}
	}
	public static void ClearGrid(UnityEngine.UI.GridLayoutGroup go)
	{
		if (null == go)
			return;
		int num = go.transform.childCount;
		// Children are walked from last to first. Because Destroy is deferred, childCount does not
		// drop during the loop, and every index stays valid.
		for(int i=num-1;i>=0;i--)
		{
			UnityEngine.Object.Destroy(go.transform.GetChild(i).gameObject);
		}
	}
	public static void ClearChildren(GameObject go)
	{
		if (go == null) {
			return;
		}
		ClearChildren( go.transform );
	}

	public static void ClearChildren(Transform go)
	{
		if (go == null) {
			return;
		}
		int num = go.childCount;
		for(int i = num-1 ; i >= 0 ; i--)
		{
			if( go.GetChild(i) != null )
				UnityEngine.Object.Destroy(go.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Converts the current server time from TimerManager, in seconds, into a local DateTime.
	/// </summary>
	public static DateTime GetDateTime(){
		return GetDateTime ((double)Singleton<TimerManager>.instance.GetServerTime ());
	}

	public static DateTime GetDateTime(double seconds){
		DateTime time = DateTime.MinValue;
		// The Unix epoch is shifted to the local time zone first and the seconds are added
		// afterwards. For example, seconds = 0 gives midnight 1970-01-01 expressed in local time.
		time = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime (1970, 1, 1, 0, 0, 0)).AddSeconds(seconds);

		return time;
	}

	/// <summary>
	/// Milliseconds since the Unix epoch in UTC when is13 is true (a 13-digit number for current
	/// dates); whole seconds when it is false. Convert.ToInt64 rounds the fraction rather than
	/// truncating it.
	/// </summary>
	public static long getTimeStamp(bool is13 = true) {
		TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);   
		return Convert.ToInt64(is13 ?ts.TotalMilliseconds : ts.TotalSeconds);
	}

	/// <summary>
	/// Formats as hours:minutes:seconds with two-digit padding. Negative input is clamped to zero,
	/// and hours are not wrapped at 24. Examples: 3725 gives "01:02:05", 90000 gives "25:00:00".
	/// </summary>
	public static string GetSecondString(int second){
		if (second < 0) {
			second = 0;
		}
		return string.Format ("{0:D2}:{1:D2}:{2:D2}" , second / 3600 , second % 3600 / 60 , second % 60);
	}

	public static string GetSecondString2(int second){
		// Same split as GetSecondString but with unit characters in place of colons. Negative
		// input is not clamped here.
		return string.Format ("{0:D2}时{1:D2}分{2:D2}秒" , second / 3600 , second % 3600 / 60 , second % 60);
	}
	public static string GetSecondString7(int second){
		// Hours and minutes only; the remaining seconds are dropped, so 3659 shows zero hours and
		// 60 minutes' worth minus the seconds, that is 00 and 60 is never reached: 3659 gives
		// hours 1? no, hours 01 and minutes 00.
		return string.Format ("{0:D2}时{1:D2}分" , second / 3600 , second % 3600 / 60);
	}
	/// <summary>
	/// Zero parts are left out and no padding is used. For example, 3605 gives h = 1, m = 0, s = 5,
	/// so only the hour and second pieces are joined. An input of 0 falls to the explicit
	/// zero-seconds text.
	/// </summary>
	public static string GetSecondString3(int second){
		int h = second / 3600;
		int m = second % 3600 / 60;
		second %= 60;
		string hstr = string.Empty;
		string mstr = string.Empty;
		string sstr = string.Empty;
		if (h > 0) {
			hstr = string.Format("{0}时", h);
		}
		if (m > 0) {
			mstr = string.Format("{0}分", m);
		}
		if (second > 0) {
			sstr = string.Format("{0}秒", second);
		}
		if (h == 0 && m == 0 && second == 0) {
			sstr = "0秒";
		}
		return hstr + mstr + sstr;
	}

	/// <summary>
	/// Returns only one unit, checked from largest down: days (with a suffix), else whole hours,
	/// else minutes. Anything under 60 seconds, including 0 and negative values, returns the fixed
	/// one-minute text. Example: 7200 gives "2" followed by the hour unit.
	/// </summary>
	public static string GetSecondString4(int second){
		int d = second / 86400 ;
		if (d > 0) {
			return string.Format ("{0}天前" , d );
		}
		// Reached only when the value is under one day, so this whole-hour count stays below 24
		// without a modulo.
		int h = second / 3600 ;
		if (h > 0) {
			return string.Format ("{0}小时" , h );
		}
		int m = second % 3600 / 60;
		if (m > 0) {
			return string.Format ("{0}分钟" , m );
		}
		return "1分钟";
	}

	/// <summary>
	/// When both hours and minutes are zero, only seconds are shown. Otherwise seconds are dropped
	/// entirely. Example: 3661 shows one hour and one minute, and 45 shows 45 seconds.
	/// </summary>
	public static string GetSecondString6(int second){
		int h = second / 3600 ;
		int m = second % 3600 / 60;
		second %= 60;
		string hstr = string.Empty;
		string mstr = string.Empty;
		string sstr = string.Empty;
		if (h > 0) {
			hstr = string.Format("{0}小时", h);
		}
		if (m > 0) {
			mstr = string.Format("{0}分钟", m);
		}
		if (h == 0 && m == 0) {
			sstr = string.Format("{0}秒", second);
			return sstr;
		}
		return hstr + mstr;
	}

	/// <summary>
	/// The leading unit is the largest nonzero one, and every shown part is zero-padded to two
	/// digits. Example: 65 gives minutes 01 and seconds 05, with no hour part.
	/// </summary>
	public static string GetSecondString5(int second){
		int h = second / 3600 ;
		int m = second % 3600 / 60;
		int s = second % 60;
		if (h > 0) {
			return string.Format ("{0:D2}时{1:D2}分{2:D2}秒" , h , m , s);
		} else if(m > 0) {
			return string.Format ("{0:D2}分{1:D2}秒" , m , s);
		}
		return string.Format ("{0:D2}秒" , s);
	}

	/// <summary>
	/// Like GetSecondString5 but with a day part; here hours are taken modulo a day. Example: 90061
	/// gives d = 1, h = 1, m = 1, s = 1, so all four parts are shown.
	/// </summary>
	public static string GetSecondString8(int second){
		int d = second / 86400 ;
		int h = second % 86400 / 3600 ;
		int m = second % 3600 / 60;
		int s = second % 60;
		if (d > 0) {
			return string.Format ("{0:D2}天{1:D2}时{2:D2}分{3:D2}秒" ,d , h , m , s);
		} else if(h > 0) {
			return string.Format ("{0:D2}时{1:D2}分{2:D2}秒" , h , m , s);
		} else if (m > 0) {
			return string.Format ("{0:D2}分{1:D2}秒" , m , s);
		}
		return string.Format ("{0:D2}秒" , s);
	}

	/// <summary>
	/// Like GetSecondString8, except that seconds are shown only when every larger unit is zero.
	/// The extra arguments passed to string.Format beyond the placeholders are ignored.
	/// </summary>
	public static string GetSecondString9(int second){
		int d = second / 86400 ;
		int h = second % 86400 / 3600 ;
		int m = second % 3600 / 60;
		int s = second % 60;
		if (d > 0) {
			return string.Format ("{0:D2}天{1:D2}时{2:D2}分" ,d , h , m , s);
		} else if(h > 0) {
			return string.Format ("{0:D2}时{1:D2}分" , h , m , s);
		} else if (m > 0) {
			return string.Format ("{0:D2}分" , m , s);
		}
		return string.Format ("{0:D2}秒" , s);
	}

	/// <summary>
	/// Only the single largest nonzero unit is returned, without padding. Example: 90000 gives d =
	/// 1, so only the day count is returned; 59 returns 59 with the seconds unit.
	/// </summary>
	public static string GetSecondString10(int second){
		int d = second / 86400 ;
		int h = second % 86400 / 3600;
		if (d > 0) {
			return string.Format ("{0}天", d);
		}
		if(h > 0) {
			return string.Format ("{0}时", h);
		}
		int m = second % 3600 / 60;
		if (m > 0) {
			return string.Format ("{0}分", m);
		}
		int s = second % 60;
		return string.Format("{0}秒", s);
	}

	// Shorthand for string.Format, written "fmt".F(args).
	public static string F(this string format , params object[] args){
		return string.Format (format, args);
	}

	/// <summary>
	/// If the Image already shows a sprite named newspritename, nothing is loaded; only size, grey
	/// state and visibility are reapplied. Otherwise the sprite loads asynchronously and the Image
	/// keeps its old look until the callback runs.
	/// </summary>
	public static void ChangeSprite( this Image sprite , string newspritename , string abname = null , bool isgray = false , bool neednativesize = true, Action<Image> changeCallback = null){
		if (null != sprite.sprite && sprite.sprite.name == newspritename) {
			if (neednativesize) {
				sprite.SetNativeSize ();
			}
			if (isgray)
				SetImgToGray (sprite);
			else
				SetImgGrayToNormal (sprite);
			sprite.gameObject.SetActive(true);
			return;
		}

		// With no abname, the bundle is taken from the current main texture's name, so the new
		// sprite must live in the same atlas the Image already uses.
		string assetbundle = abname != null ? abname : sprite.mainTexture.name;
		ResourceManager.Instance.LoadCommonRes<Sprite> (assetbundle, newspritename, delegate(string name, Sprite res) {
			if (null == sprite || sprite.IsDestroyed()) {
				return;
			}
			sprite.overrideSprite = res;
			sprite.sprite = res;
			// The loaded sprite is renamed to the requested name so the shortcut check at the top
			// matches on the next call with the same name.
			sprite.sprite.name = newspritename;
			if (neednativesize) {
				sprite.SetNativeSize ();
			}
			if (isgray)
				SetImgToGray (sprite);
			else
				SetImgGrayToNormal (sprite);
			sprite.gameObject.SetActive(true);
			if(changeCallback != null){
				changeCallback(sprite);
			}
		}, delegate(string name) {
			if (sprite != null && !sprite.IsDestroyed ()) {
				// On a failed load, overrideSprite is set to a shared default, and it takes
				// precedence over sprite when drawn. The callback passed by the caller is not
				// invoked on failure.
				sprite.overrideSprite = Main.m_defaultsprite;
			}
			Debug.LogError ("没有加载到图集 load sprite:" + newspritename + " fail from " + assetbundle);
		});

	}

	/// <summary>
	/// Builds a new Sprite from a region of the Image's current main texture; that texture must be
	/// a Texture2D for the cast to yield one.
	/// </summary>
	public static void ChangeSprite( Image sprite , Rect rect , Vector2 pivot) {
		Sprite newSprite = Sprite.Create (sprite.mainTexture as Texture2D, rect, pivot);
		sprite.overrideSprite = newSprite;
	}


	/// <summary>
	/// Returns false only for a YYRawImage whose recorded Textname already equals texturename. In
	/// every other case it returns true, and for a YYRawImage it records the new name before any
	/// loading starts, so a repeated call made while a load is still running also returns false.
	/// </summary>
	static bool RealNeedChange(RawImage rawimage , string texturename){
		if (null == rawimage) {
			Debug.LogError ("rawing is null");
			return false;
		}
		YYRawImage yyraw = rawimage as YYRawImage;
		if (null != yyraw) {
			if (yyraw.Textname == texturename) {
				return false;
			}
			yyraw.Textname = texturename;
		}
		return true;
	}

	public static void ChangeRawImage(this RawImage rawimage , string texturename , bool isgray = false , bool neednativesize = false ){
		if (null == rawimage) {
			Debug.LogError ("rawing is null");
			return ;
		}
		if (!RealNeedChange (rawimage, texturename)) {
			if (isgray)
				SetImgToGray (rawimage);
			else
				SetImgGrayToNormal (rawimage);
			rawimage.gameObject.SetActive(true);
			return;
		}
		// While the real texture loads, a placeholder is picked by the path prefix; any path
		// without one of the three known prefixes gets the generic default.
		if (texturename.StartsWith ("lihui/")) {
			rawimage.texture = Main.m_defaultCard;
		} else if (texturename.StartsWith ("headicon/")) {
			rawimage.texture = Main.m_defaultHead;
		} else if (texturename.StartsWith ("item/")) {
			rawimage.texture = Main.m_defaultItem;
		} else {
			rawimage.texture = Main.m_defaultTexture;
		}

		ResourceManager.Instance.LoadTexture (texturename, res => {
			if (null == rawimage || rawimage.IsDestroyed ()) {
				// If the target was destroyed before the load finished, the loaded resource is
				// unloaded by name so it is not left referenced.
				AssetManager.UnloadNormalRes(res.m_name);
				return;
			}
			TextureRes tres = res.m_normalres as TextureRes;
			rawimage.texture = tres.m_texture;

			if (neednativesize) {
				rawimage.SetNativeSize ();
			}
			if (isgray)
				SetImgToGray (rawimage);
			else
				SetImgGrayToNormal (rawimage);
			rawimage.gameObject.SetActive(true);
			YYRawImage com = rawimage as YYRawImage;
			if (null != com) {
				// ChangeTextureFinish receives the loaded resource on success and null on failure.
				// A plain RawImage only gets an error log at this point.
				com.ChangeTextureFinish (res);
			}else{
				Debug.LogError (rawimage.name +" Rawimage 换成组件 YYRawImage");
			}
		}, name=> {
			if (null == rawimage || rawimage.IsDestroyed()) {
				return;
			}
			rawimage.texture = Main.m_defaultTexture;
			YYRawImage com = rawimage as YYRawImage;
			if (null != com) {
				com.ChangeTextureFinish (null);
			}else{
				Debug.LogError ("Rawimage 换成组件 YYRawImage");
			}
		});
	}

	/// <summary>
	/// Unlike the extension overload, this one sets no placeholder texture while loading. It
	/// invokes changeCallback after both a successful and a failed load, but not when the name is
	/// unchanged or the target has been destroyed.
	/// </summary>
	public static void ChangeRawImage(RawImage rawimage , string texturename , System.Action<RawImage> changeCallback , bool isgray = false , bool neednativesize = false) {
		if (!RealNeedChange (rawimage, texturename)) {
			if (isgray)
				SetImgToGray (rawimage);
			else
				SetImgGrayToNormal (rawimage);
			if(rawimage != null)
			{
				rawimage.gameObject.SetActive(true);
			}
			return;
		}
		ResourceManager.Instance.LoadTexture (texturename, res => {
			if (null == rawimage || rawimage.IsDestroyed()) {
				AssetManager.UnloadNormalRes(res.m_name);
				return;
			}
			TextureRes tres = res.m_normalres as TextureRes;
			rawimage.texture = tres.m_texture;

			if (neednativesize) {
				rawimage.SetNativeSize ();
			}
			if (isgray)
				SetImgToGray (rawimage);
			else
				SetImgGrayToNormal (rawimage);
			rawimage.gameObject.SetActive(true);
			YYRawImage com = rawimage as YYRawImage;
			if (null != com) {
				com.ChangeTextureFinish (res);
			}else{
				Debug.LogError ("Rawimage 换成组件 YYRawImage");
			}
			if(changeCallback != null){
				changeCallback(rawimage);
			}
		}, name=> {
			if (null == rawimage || rawimage.IsDestroyed()) {
				return;
			}
			rawimage.texture = Main.m_defaultTexture;
			YYRawImage com = rawimage as YYRawImage;
			if (null != com) {
				com.ChangeTextureFinish (null);
			}else{
				Debug.LogError ("Rawimage 换成组件 YYRawImage");
			}
			if(changeCallback != null){
				changeCallback(rawimage);
			}
		});
	}

	/// <summary>
	/// Loads a Material whose bundle name and asset name are both mName. The Unity object check in
	/// the callback skips the assignment if the image was destroyed during the load.
	/// </summary>
	public static void SetImgMeterial(RawImage textrue , string mName)
	{
		if (!textrue) {
			DebugLog.LogError ("SetImgToGray textrue is null");
			return;
		}
		ResourceManager.Instance.LoadCommonRes<Material> (mName, mName, delegate(string name, Material material) {
			if (textrue)
				textrue.material = material;
		}, delegate(string name) {
			Debug.LogError (string.Format("The Material Name {0} not Found" , name));
		});
	}

	/// <summary>
	/// Assigning null makes the Graphic fall back to its default UI material; this is how every
	/// grey state in this class is undone.
	/// </summary>
	public static void SetImgGrayToNormal(RawImage texture) {
		if(null!=texture && null!=texture.material){
			texture.material = null;
		}
	}

	public static void SetImgGrayToNormal(this Image sprite) {
		if(null!=sprite && null!=sprite.material){
			sprite.material = null;
		}
	}

	public static void SetImgToGray(RawImage textrue)
	{
		if (!textrue) {
			DebugLog.LogError ("SetImgToGray textrue is null");
			return;
		}
		// The grey look comes entirely from this shared material, so any other custom material on
		// the image is replaced.
		textrue.material = ResourceManager.Instance.GetMaterial ("UI/Default Grey");
	}

	public static void SetImgToGray(this Image sprite)
	{
		if (!sprite) {
			DebugLog.LogError ("SetImgToGray sprite is null");
			return;
		}
		sprite.material = ResourceManager.Instance.GetMaterial ("UI/Default Grey");
	}

	/// <summary>
	/// Unpacks three 5-bit channels at bit offsets 10, 5 and 0. Each channel is masked to its own
	/// 5 bits and divided by 31, so a full 5-bit value of 31 gives full brightness.
	/// </summary>
	public static Color GetColorByInt( int color ){
		// Example: 0x7C00 sets only bits 10 to 14, so r = 31 and g = b = 0, which gives pure red.
		// Bits above 14 are ignored.
		byte r = (byte)((color >> 10) & 31);
		byte g = (byte)((color >> 5 ) & 31);
		byte b = (byte)(color & 31);
		float f = 31;
		Color color1 = new Color(r / f,g / f , b / f);
		return color1;
	}

	/// <summary>
	/// Draws a 20 by 40 grid of 5-unit squares at height 5 starting at the origin. It uses Gizmos,
	/// so it only draws when called from a gizmo drawing callback.
	/// </summary>
	public static void ShowAreaBlock(){
		for (int i = 0; i < 20; i++) {
			for (int j = 0; j < 40; j++) {
				Vector3 pos = BlockPostIWorldPos(new Vector2(i,j),new Vector2(0,0),5f,5f);
				DrawCubeLine (pos ,5f);
			}
		}
	}

	/// <summary>
	/// Returns the centre of grid cell pos on the XZ plane at the given height; grid y maps to
	/// world z. Example: pos (2,3), origin (0,0), size 5 gives x = 12.5 and z = 17.5.
	/// </summary>
	public static Vector3 BlockPostIWorldPos(Vector2 pos , Vector2 initPos ,float unitBaseSize , float worldHeight){
		Vector3 worldPos = Vector3.zero;
		worldPos.x = initPos.x + pos.x * unitBaseSize + unitBaseSize / 2f ;
		worldPos.y = worldHeight;
		worldPos.z = initPos.y + pos.y * unitBaseSize + unitBaseSize / 2f;
		return worldPos;
	}

	public static void DrawCubeLine(Vector3 pos  , float size){
		// The four corners of a square of side size around pos, on the XZ plane, listed in order
		// so that consecutive lines trace the outline.
		Vector3 p1 = pos - Vector3.right * size/2 + Vector3.forward * size /2 ;
		Vector3 p2 = pos + Vector3.right * size/2 + Vector3.forward * size /2 ;
		Vector3 p3 = pos + Vector3.right * size/2 - Vector3.forward * size /2 ;
		Vector3 p4 = pos - Vector3.right * size/2 - Vector3.forward * size /2 ;

		Gizmos.DrawLine (p1,p2);
		Gizmos.DrawLine (p2,p3);
		Gizmos.DrawLine (p3,p4);
		Gizmos.DrawLine (p4,p1);
	}



	/// <summary>
	/// Weighted pick: the weights are summed in order, and the first index whose running sum
	/// reaches randnum wins. Example: [10,20,30] with randnum 25 gives sums 10 and then 30, so
	/// index 1. Falls back to 0 for a null list or when randnum exceeds the total.
	/// </summary>
	public static int GetRandIndex(List<int> arr , int randnum ){

		int sum = 0 ;
		if( arr != null ){
			for (int i = 0; i < arr.Count; i++) {
				sum += arr[i];
				if( randnum <= sum ){
					return i;
				}
			}
		}

		return 0;
	}

	public static float GetXYSquDis(Vector3 a , Vector3 b){
		float dis = 0;
		// The squared distance uses only the x and z components (y is ignored) and takes no square
		// root, so compare the result against a squared radius.
		dis = (a.x - b.x)*(a.x - b.x) + (a.z - b.z) * (a.z - b.z);
		return dis;
	}

	/// <summary>
	/// Returns true when the named clip is not currently playing. It returns false, and logs the
	/// same message, both when go is null and when go has no Animation component.
	/// </summary>
	public static bool IsFinishAni( GameObject go , string aniname ){
		if ( null != go ) {
			Animation ani = go.GetComponent<Animation>();
			if( null != ani ){
				return !ani.IsPlaying (aniname);
			}
		}
		Debug.LogError ("go is null");
		return false;
	}

	/// <summary>
	/// Plaies the ani fun.
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="aniname">Ani 动画名字 , 找不到该动画时会尝试加上前缀"qc_"播放 .</param>
	/// <param name="m">动画播放的模式.</param>
	/// <param name="finishcallback">Finishcallback.</param>
	public static void PlayAni(GameObject go , string aniname , WrapMode m , Action<object> finishcallback = null , object o = null ){
		if ( null != go ) {
			Animation ani = go.GetComponent<Animation>();
			if( null != ani ){
				AnimationClip clip ;
				float time = 0;
				// The clip is tried under its own name first and then with the "qc_" prefix. The
				// duration is clip length divided by that state's speed; for example, a 2-second
				// clip at speed 2 schedules the callback after 1 second.
				if( null != (clip = ani.GetClip(aniname))){
					ani.Stop();
					time = clip.length;
					time /= ani[aniname].speed;
					ani.Play (aniname);
					// wrapMode is set on the Animation component itself, after Play, rather than
					// on the clip state.
					ani.wrapMode = m;
				}else{
					string qcaniname = "qc_" + aniname;
					if( null != (clip = ani.GetClip(qcaniname))){
						ani.Stop();
						time = clip.length;
						time /= ani[qcaniname].speed;
						ani.Play (qcaniname);
						ani.wrapMode = m;
					}else{
						Debug.LogError (go.name + " no ani " + aniname);
					}
				}
				// time stays 0 when neither clip exists, so the callback is scheduled only for a
				// clip that was actually started.
				if( time > 0 && finishcallback != null){
					Singleton<TimerManager>.instance.AddTimerAction (time, finishcallback, o, false);
				}
			}
		}
	}
		
	//获得动画时长
	public static float GetAniTime(GameObject go , string aniname ){
		// Uses the same name and "qc_" fallback as PlayAni, but returns the raw clip length with
		// no speed adjustment. It returns 0 when neither clip is found and -1 when go or its
		// Animation is missing.
		if ( null != go ) {
			Animation ani = go.GetComponent<Animation>();
			if( null != ani ){
				AnimationClip clip ;
				float time = 0;
				if( null != (clip = ani.GetClip(aniname))){
					
						time = clip.length;
				}else{
					string qcaniname = "qc_" + aniname;
					if( null != (clip = ani.GetClip(qcaniname))){
						time = clip.length;
					}else{
						Debug.LogError (go.name + " no ani " + aniname);
					}
				}
				return time;

			}
		}
		return -1;
	}



	/// <summary>
	/// Writes into obj the value of the given TypeCode parsed from value. An unparseable value
	/// becomes that type's default (0, false or '\0'), because TryParse sets its output to the
	/// default on failure. A TypeCode not listed here leaves obj untouched.
	/// </summary>
	public static void ConvertValue( TypeCode code , string value , ref object obj ){
		switch (code) {
		case TypeCode.Boolean:
			int num = 0;
			// For Boolean, a numeric string is accepted first (any non-zero number is true);
			// otherwise bool.TryParse is used, which accepts "true" or "false" in any letter case.
			if( int.TryParse(value , out num) ){
				obj = (num==0 ? false : true);
			}else{
				bool b = false;
				bool.TryParse(value , out b);
				obj = b;
			}
			break;
		case TypeCode.Char:
			char c = '\0';
			char.TryParse(value , out c);
			obj = c;
			break;
		case TypeCode.Byte:
			byte bytenum = 0;
			byte.TryParse(value , out bytenum);
			obj = bytenum;
			break;
		case TypeCode.Int16:
			short shortnum = 0;
			short.TryParse(value , out shortnum);
			obj = shortnum;
			break;
		case TypeCode.UInt16:
			ushort ushortnum = 0;
			ushort.TryParse(value , out ushortnum);
			obj = ushortnum;
			break;
		case TypeCode.Int32:
			int intnum = 0;
			int.TryParse(value , out intnum);
			obj = intnum;
			break;
		case TypeCode.UInt32:
			uint uintnum = 0;
			uint.TryParse(value , out uintnum);
			obj = uintnum;
			break;
		case TypeCode.Int64:
			long longnum = 0;
			long.TryParse(value , out longnum);
			obj = longnum;
			break;
		case TypeCode.UInt64:
			ulong ulnum = 0;
			ulong.TryParse(value , out ulnum);
			obj = ulnum;
			break;
		case TypeCode.Single:
			float floatnum = 0;
			float.TryParse(value , out floatnum);
			obj = floatnum;
			break;
		case TypeCode.String:
			obj = value;
			break;
		case TypeCode.Double:
			double doublenum = 0;
			double.TryParse(value , out doublenum);
			obj = doublenum;
			break;
		}
	}

	/// <summary>
	/// Dispatches on the runtime TypeCode of t to the generic converter below. Returns null for any
	/// type not listed, such as decimal, DateTime or enums whose underlying type is not listed.
	/// </summary>
	public static object arrayToParse<T>(T[] array, Type t)
	{
		TypeCode type = Type.GetTypeCode(t);

		switch (type) { 
		case TypeCode.Boolean:
			return arrayToParse<T , Boolean>(array);
		case TypeCode.Char:
			return arrayToParse<T , Char>(array);
		case TypeCode.Byte:
			return arrayToParse<T , Byte>(array);
		case TypeCode.Int16:
			return arrayToParse<T , Int16>(array);
		case TypeCode.Int32:
			return arrayToParse<T , Int32>(array);
		case TypeCode.Int64:
			return arrayToParse<T , Int64>(array);
		case TypeCode.UInt16:
			return arrayToParse<T , UInt16>(array);
		case TypeCode.UInt32:
			return arrayToParse<T , UInt32>(array);
		case TypeCode.UInt64:
			return arrayToParse<T , UInt64>(array);
		case TypeCode.Single:
			return arrayToParse<T , Single>(array);
		case TypeCode.String:
			return arrayToParse<T , String>(array);
		case TypeCode.Double:
			return arrayToParse<T , Double>(array);
		}
		return null;
	}
	/// <summary>
	/// Converts each element by round-tripping it through ToString and ConvertValue. Example:
	/// string[] {"1","x"} converted to int gives {1, 0}. A null element throws on ToString, and T0
	/// must be one of the types ConvertValue handles, or the cast of the plain object fails.
	/// </summary>
	public static T0[] arrayToParse<T,T0>(T[] array){
		T0[] totype = new T0[array.Length];
		TypeCode t = Type.GetTypeCode(typeof(T0));
		for (int i = 0; i < array.Length; i++) {
			object o = new object();
			ConvertValue( t , array[i].ToString() , ref o );
			totype[i] = (T0)o ;
		}
		return totype;
	}
	/// <summary>
	/// Like arrayToParse, but the target type is T itself, so this re-parses each element into its
	/// own type. The same rules on nulls and supported types apply.
	/// </summary>
	public static List<T> arrayToList<T>(T[] array){
		List<T> totype = new List<T>();
		TypeCode t = Type.GetTypeCode(typeof(T));
		for (int i = 0; i < array.Length; i++) {
			object o = new object();
			ConvertValue( t , array[i].ToString() , ref o );
			totype.Add( (T)o );
		}
		return totype;
	}

	/// Calculate the horizontal distance of two positions
	public static float HorDistance(Vector3 a, Vector3 b)
	{
		// Horizontal distance: b is moved to a's height before measuring, so only the x and z
		// difference counts.
		return Vector3.Distance(a , new Vector3(b.x , a.y , b.z ));
	}
	//根据字符串转换为vector3的点
	public static Vector3 String2Vector3(string data)
	{
		Vector3 vec3;
		vec3 = new Vector3();
		// Expects at least three comma-separated parts, as in "1,2,3"; extra parts are ignored.
		// float.Parse throws on missing or non-numeric parts.
		string[] splitData = data.Split(',');
		vec3.x = float.Parse(splitData[0]);
		vec3.y = float.Parse(splitData[1]);
		vec3.z = float.Parse(splitData[2]);
		return vec3;
	}

	/// <summary>
	/// Returns null for a null or empty string. int.Parse throws on any empty or non-numeric piece,
	/// so a string with a trailing separator fails.
	/// </summary>
	public static List< int > StrConvertIntArr( string str , char sp ){
		if (!string.IsNullOrEmpty (str)) {
			List< int > intList = new List<int>();
			string[] strArr = str.Split (sp);
			for (int i = 0; i < strArr.Length; i++) {
				intList.Add( int.Parse( strArr[i] ) );
			}
			return intList;
		}
		return null;
	}

	/// <summary>
	/// Clamps val into [min, max]. max is checked first, so if min is greater than max, a value
	/// above max returns max.
	/// </summary>
	public static float FixValInGiveVal(float min , float max , float val ){
		
		if( val > max ){
			val = max;
			return val;
		}
		if( val < min ){
			val = min;
			return val;
		}

		return val;
	}

	public static void SetRendererAlpha(GameObject go , float alpha )
	{
		Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
		if (renderers == null || renderers.Length == 0) {
			return;
		}
		for (int i = 0; i < renderers.Length; i++) {
			// Reading Renderer.material creates a per-renderer copy of the material, so the alpha
			// change does not reach the shared asset or other objects.
			Color color = renderers[i].material.color;
			color.a = alpha;
			renderers[i].material.color = color;
		}
	}

	public static void SetRendererColor(GameObject go , Color color )
	{
		Renderer[] renderers = go.GetComponentsInChildren<Renderer>();
		if (renderers == null || renderers.Length == 0) {
			return;
		}
		for (int i = 0; i < renderers.Length; i++) {
			// Every material slot of each renderer gets the same colour; the materials property
			// likewise works on per-renderer copies.
			for (int j = 0; j < renderers [i].materials.Length; j++) {
				renderers [i].materials [j].color = color;
			}
		}
	}

	/// <summary>
	/// At or above one hundred million, the value is shown with two decimals in that unit:
	/// 123456789 gives 1.23456789, formatted "1.235", and then the last digit is cut to give
	/// "1.23". Between one million and that, integer division by ten thousand is used, so 1500000
	/// gives 150. Smaller values are printed as they are.
	/// </summary>
	public static string toShortNum(long num){
		if (num>=100000000) {
			double d = (double)num / 100000000;
			if (d==1) {
				return "1.00亿";
			}
			string s = string.Format( "{0:f3}" , d );
			s = s.Remove( s.Length - 1 , 1 );
			return string.Format("{0}亿" , s );
		}else if( num >= 1000000 ){
			return string.Format( "{0}万" , num/10000 );
		}
		return string.Format("{0}" , num);
	}
	static Camera m_mainCamera = null;

	public static bool IsPointerOverUIObject(int fingerID)
	{
		return UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject (fingerID);
	}

	public static bool IsPointerOverUIObject(Vector2 screenPosition)
	{
		// Raycasts through every registered raycaster at the given screen position; any hit at all
		// counts as over UI.
		UnityEngine.EventSystems.PointerEventData eventDataCurrentPosition = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
		eventDataCurrentPosition.position = new Vector2(screenPosition.x, screenPosition.y);
		List<UnityEngine.EventSystems.RaycastResult> results = new List<UnityEngine.EventSystems.RaycastResult>();
		UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
		return results.Count > 0;
	}
	public static bool CanTouch3D(){
		// Returns false when the mouse pointer is over UI, when there are no touches at all, or
		// when the first touch is over UI. It therefore returns true only while at least one touch
		// is active and is not on UI.
		if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject() || UnityEngine.Input.touchCount == 0 || ( UnityEngine.Input.touchCount > 0 && IsPointerOverUIObject(UnityEngine.Input.GetTouch(0).fingerId ) ) ) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Camera.main is re-queried on each call; when it returns null, the last camera found is
	/// returned instead, so the result can be null before any main camera has existed.
	/// </summary>
	public static Camera GetMainCamera(){
		Camera c = Camera.main;
		if (null != c) {
			m_mainCamera = c;
		}
		return m_mainCamera;
	}

	public static void ShowErrorMessage(NetProtocal.e_code e)
	{
	}

	//求角
	public static float getAngle(float x,float y){
		// Angle of the vector (x, y) in degrees, in the range -180 to 180; (0,1) gives 90.
		return Mathf.Atan2 (y, x) * Mathf.Rad2Deg;
	}

	public static void SetUGUIAlpha(GameObject go , float alpha) {
		CanvasRenderer tempCanvasRenderer = go.GetComponent<CanvasRenderer>();
		if (tempCanvasRenderer) {
			tempCanvasRenderer.SetAlpha(alpha);
		}

		// GetComponentsInChildren includes go itself, so the root renderer is set again here;
		// together this covers go and all its active descendants.
		CanvasRenderer[] canvasRenderers = go.GetComponentsInChildren<CanvasRenderer>();
		for (int index = 0; index < canvasRenderers.Length; ++index)
		{
			canvasRenderers[index].SetAlpha(alpha);
		}
	}
	/// <summary>
	/// Cross the fade UGUI alpha.
	/// </summary>
	/// <param name="go">Go.</param>
	/// <param name="alpha">Alpha.</param>
	/// <param name="duration">如果为0就会立即执行。</param>
	public static void CrossFadeUGUIAlpha(GameObject go , float alpha ,float duration , bool igonreTimeScale)
	{
		Graphic tempCanvasRenderer = go.GetComponent<Graphic>();
		if (tempCanvasRenderer) {
			tempCanvasRenderer.CrossFadeAlpha(alpha , duration , igonreTimeScale);
		}

		// CrossFadeAlpha starts a tween on each Graphic; with duration 0 the alpha is applied at
		// once.
		Graphic[] canvasRenderers = go.GetComponentsInChildren<Graphic>();
		for (int index = 0; index < canvasRenderers.Length; ++index)
		{
			canvasRenderers[index].CrossFadeAlpha(alpha , duration , igonreTimeScale);
		}
	}

	/// <summary>
	/// 按pivot调整RectTransform的尺寸.
	/// </summary>
	/// <param name="trans"></param>
	/// <param name="newSize"></param>
	public static void SetGameObjectSize(RectTransform trans, Vector2 newSize)
	{
		// The size change is split by the pivot. Example: pivot x 0.5 and width from 100 to 120
		// gives delta 20, so offsetMin.x moves left by 10 and offsetMax.x moves right by 10. With
		// pivot x 0, all 20 go to the right edge.
		Vector2 size = trans.rect.size;
		Vector2 deltaSize = newSize - size;
		trans.offsetMin = trans.offsetMin - new Vector2(deltaSize.x * trans.pivot.x, deltaSize.y * trans.pivot.y);
		trans.offsetMax = trans.offsetMax + new Vector2(deltaSize.x * (1f - trans.pivot.x), deltaSize.y * (1f - trans.pivot.y));
	}

	public static Vector3 WorldPostionToUIRootPostion(Vector3 v , bool needpostionz = false , Camera worldcamera = null) {
		if (null == worldcamera) {
			// Projects through the main camera unless another is passed, then unprojects through
			// the UI root camera.
			v = GetMainCamera().WorldToScreenPoint (v);
		} else {
			v = worldcamera.WorldToScreenPoint (v);
		}
		if (!needpostionz) {
			// Unless needpostionz is set, the screen depth is replaced with 100, so the result
			// lies 100 units in front of the UI root camera.
			v.z = 100;
		}
		v = Main.UIRootCamera().ScreenToWorldPoint (v);
		return v;
	}

	public static float Angle_360(Vector3 from_, Vector3 to_)
	{
		// The sign of the cross product's z picks the side in the XY plane. Example: from (1,0,0)
		// to (0,1,0) gives z = 1, so 90; to (0,-1,0) gives z = -1, so 360 - 90 = 270. Parallel
		// vectors have z = 0 and take the second branch.
		Vector3 v3 = Vector3.Cross(from_, to_);
		if (v3.z > 0)
			return Vector3.Angle(from_, to_);
		else
			return 360 - Vector3.Angle(from_, to_);
	}
	//获得类似2.3,4.5,6.7的数据串
	public static List< float > StrConvertFloatArr( string str , char sp ){
		// Only a null string returns null; an empty or malformed piece makes float.Parse throw.
		if (str != null) {
			List< float > floatList = new List<float>();
			string[] strArr = str.Split (sp);
			for (int i = 0; i < strArr.Length; i++) {
				floatList.Add( float.Parse( strArr[i] ) );
			}
			return floatList;
		}
		return null;
	}

	public static int StringToInt(string p_int_str){
		int _ret = int.MaxValue;
		int.TryParse (p_int_str, out _ret);
		return _ret;
	}

	public static float StringToFloat(string p_float_str){
		float _ret = float.MaxValue;
		float.TryParse (p_float_str, out _ret);
		return _ret;
	}

	/// <summary>
	/// Returns 0 when p_int_str cannot be parsed.
	/// </summary>
	public static int StringToInt2(string p_int_str){
		int _ret = 0;
		int.TryParse (p_int_str, out _ret);
		return _ret;
	}

	public static float StringToFloat2(string p_float_str){
		float _ret = 0.0f;
		float.TryParse (p_float_str, out _ret);
		return _ret;
	}

	public static void ShowUnOpen(){
		OpenPanel("ui_messagebox");
	}

	public static void ShowTipsWords(string p_str){
		// Opens the word-tip panel with the text itself as the message body.
		SendNotification (ENotificationIDs.OPEN_PANEL, new OpenPanelMsg ("ui_show_words", false, null, p_str));
	}

	/// <summary>
	/// Two button entries are always added, confirm then cancel; _bt_num tells the panel how many
	/// of them to show.
	/// </summary>
	public static void ShowBox1(string p_text,int p_bt_num=2,bool p_show_toggle = true, UnityEngine.Events.UnityAction<MsgBoxData> _sure = null, UnityEngine.Events.UnityAction<MsgBoxData> _cancel = null,
	                            string p_name_1 = "确认", string p_name_2 = "取消", object param = null,bool p_clik_close = true,int p_z_pos = 0){
		MsgBoxData _mbd = new MsgBoxData ();
		_mbd._text = p_text;
		_mbd._obj = param;
		_mbd._show_toggle = p_show_toggle;
		_mbd._bt_num = p_bt_num;
		MsgBoxItem _item_1 = new MsgBoxItem ();
		_item_1._name = p_name_1;
		_item_1._call_back = _sure;
		_mbd._list_call_back.Add (_item_1);
		MsgBoxItem _item_2 = new MsgBoxItem ();
		_item_2._name = p_name_2;
		_item_2._call_back = _cancel;
		_mbd._list_call_back.Add (_item_2);
		_mbd._click_close = p_clik_close;
		_mbd._z_pos = p_z_pos;
		
		SendNotification (ENotificationIDs.OPEN_PANEL, new OpenPanelMsg ("ui_common_box",false,null, _mbd));
	}

	public static void ShowBox2(string p_text, List<MsgBoxItem> p_button_list, object param = null,bool p_clik_close = true,int p_z_pos = 0){
		MsgBoxData _mbd = new MsgBoxData ();
		_mbd._text = p_text;
		_mbd._obj = param;
		_mbd._show_toggle = false;
		_mbd._bt_num = p_button_list.Count;
		// The caller's list is stored by reference, so its count sets _bt_num and later changes to
		// it are seen by the box data.
		_mbd._list_call_back = p_button_list;
		_mbd._click_close = p_clik_close;
		_mbd._z_pos = p_z_pos;
		OpenPanel ("ui_common_box", _mbd);
	}

	public static void ShowReconnectMsgBox(string p_text,int p_bt_num=2,bool p_show_toggle = false, UnityEngine.Events.UnityAction<MsgBoxData> _sure = null, UnityEngine.Events.UnityAction<MsgBoxData> _cancel = null,
		string p_name_1 = "确认", string p_name_2 = "取消", object param = null,bool p_clik_close = false,int p_z_pos = -1000){

		// Any open common box is closed first, because the reconnect box reuses the same panel
		// name.
		CloseShowBox1 ();

		MsgBoxData _mbd = new MsgBoxData ();
		_mbd._text = p_text;
		_mbd._obj = param;
		_mbd._show_toggle = p_show_toggle;
		_mbd._bt_num = p_bt_num;
		MsgBoxItem _item_1 = new MsgBoxItem ();
		_item_1._name = p_name_1;
		_item_1._call_back = _sure;
		_mbd._list_call_back.Add (_item_1);
		MsgBoxItem _item_2 = new MsgBoxItem ();
		_item_2._name = p_name_2;
		_item_2._call_back = _cancel;
		_mbd._list_call_back.Add (_item_2);
		_mbd._z_pos = p_z_pos;
		// A high sort order, together with disabled background-click closing, keeps this box on
		// top and dismissible only through its buttons.
		_mbd._sort_order = 10001;

		OpenPanelMsg temp = new OpenPanelMsg ("ui_common_box", false, null, _mbd);
		temp.IsBgClickClose = false;
		SendNotification (ENotificationIDs.OPEN_PANEL, temp);
	}
		
	public static void CloseShowBox1(){
		ClosePanel ("ui_common_box");
	}

	/// <summary>
	/// Maps a quality level to a background sprite name; any level outside 1 to 6 uses the level 1
	/// name.
	/// </summary>
	public static string GetQualityBg(int Quality) {
		switch (Quality) {
		case 1:
			return "ui_hb_di_bai";
		case 2:
			return "ui_hb_di_lv";
		case 3:
			return "ui_hb_di_lan";
		case 4:
			return "ui_hb_di_zi";
		case 5:
			return "ui_hb_di_jin";
		case 6:
			return "ui_hb_di_hong";
		default:
			return "ui_hb_di_bai";
		}
	}

	/// <summary>
	/// Maps quality 1 to 5 to a frame sprite name; any other value, including 6, uses the level 1
	/// name.
	/// </summary>
	public static string GetQualityBianKuang(int Quality) {
		switch(Quality)
		{
		case 1:
			return "ui_hb_di_kuang_bai";
		case 2:
			return "ui_hb_di_kuang_lv";
		case 3:
			return "ui_hb_di_kuang_lan";
		case 4:
			return "ui_hb_di_kuang_zi";
		case 5:
			return "ui_hb_di_kuang_jin";
		default:
			return "ui_hb_di_kuang_bai";
		}
	}

	public static string GetHeadQualityBg(int Quality) {
		switch (Quality) {
		case 1:
			return "ui_head_kuang_1";
		case 2:
			return "ui_head_kuang_2";
		case 3:
			return "ui_head_kuang_3";
		case 4:
			return "ui_head_kuang_4";
		case 5:
			return "ui_head_kuang_5";
		default:
			return "ui_head_kuang_1";
		}
	}



	/// <summary>
	/// Returns a rich-text colour format string with a {0} slot, meant for F or string.Format, as
	/// in GetQualityColor(2).F(name). Values outside 1 to 5 get a separate default colour.
	/// </summary>
	public static string GetQualityColor(int Quality)
	{
		switch (Quality) {
		case 1:
			return "<color=#48d648>{0}</color>";
		case 2:
			return "<color=#55b5ff>{0}</color>";
		case 3:
			return "<color=#ad62de>{0}</color>";
		case 4:
			return "<color=#ff7200>{0}</color>";
		case 5:
			return "<color=#ff2424>{0}</color>";
		default:
			return "<color=#ffa053>{0}</color>";
		}
	}
	/// <summary>
	/// Expects at least six children, each with at least two children of its own. Child 0 of each
	/// is hidden, and child 1 of the first p_star slots is shown; for example, p_star 3 lights the
	/// first three.
	/// </summary>
	public static void SetCardStar(Transform p_trans,int p_star){
		p_trans.GetChild(0).GetChild(0).gameObject.SetActive(false);
		p_trans.GetChild(1).GetChild(0).gameObject.SetActive(false);
		p_trans.GetChild(2).GetChild(0).gameObject.SetActive(false);
		p_trans.GetChild(3).GetChild(0).gameObject.SetActive(false);
		p_trans.GetChild(4).GetChild(0).gameObject.SetActive(false);
		p_trans.GetChild(5).GetChild(0).gameObject.SetActive(false);
		p_trans.GetChild(0).GetChild(1).gameObject.SetActive(p_star >= 1);
		p_trans.GetChild(1).GetChild(1).gameObject.SetActive(p_star >= 2);
		p_trans.GetChild(2).GetChild(1).gameObject.SetActive(p_star >= 3);
		p_trans.GetChild(3).GetChild(1).gameObject.SetActive(p_star >= 4);
		p_trans.GetChild(4).GetChild(1).gameObject.SetActive(p_star >= 5);
		p_trans.GetChild(5).GetChild(1).gameObject.SetActive(p_star >= 6);
	}

	public static void SetPartnerStar(Transform p_trans,PartnerInfo p_partner){
		SetPartnerStar (p_trans, p_partner.star, p_partner.isAwake);
	}

	/// <summary>
	/// Child 0 holds the normal star row and child 1 the awakened row; only the matching row is
	/// shown. Stars beyond p_star are greyed rather than hidden.
	/// </summary>
	public static void SetPartnerStar(Transform p_trans,int p_star, bool p_wake){
		p_trans.GetChild(0).gameObject.SetActive(!p_wake);
		p_trans.GetChild(1).gameObject.SetActive(p_wake);
		int _num = 0;
		if (p_wake) {
			_num = 1;
		}
		SetStarImageState (p_trans.GetChild(_num).GetChild(0).GetComponent<Image> (),p_star >= 1);
		SetStarImageState (p_trans.GetChild(_num).GetChild(1).GetComponent<Image> (),p_star >= 2);
		SetStarImageState (p_trans.GetChild(_num).GetChild(2).GetComponent<Image> (),p_star >= 3);
		SetStarImageState (p_trans.GetChild(_num).GetChild(3).GetComponent<Image> (),p_star >= 4);
		SetStarImageState (p_trans.GetChild(_num).GetChild(4).GetComponent<Image> (),p_star >= 5);
		SetStarImageState (p_trans.GetChild(_num).GetChild(5).GetComponent<Image> (),p_star >= 6);
	}

	public static void SetStarImageState(Image p_image,bool is_normal){
		if (is_normal) {
			GlobalFunction.SetImgGrayToNormal (p_image);
		} else {
			GlobalFunction.SetImgToGray (p_image);
		}
	}

	public static void AddLongPress(GameObject obj, UnityEngine.Events.UnityAction<GameObject, bool> action)
	{
		// An existing listener component is reused, so repeated calls add handlers to one
		// component instead of stacking components.
		DownUpEventLister downup = obj.GetComponent<DownUpEventLister>();
		if (downup == null)
			downup = obj.AddComponent<DownUpEventLister>();
		downup.AddDownUpEventLister(action);
	}

	public static void ChangeLayer(GameObject obj, int layer, bool includeInActive = false)
	{
		// Includes obj itself. Inactive descendants are changed only when includeInActive is true.
		Transform[] ts = obj.GetComponentsInChildren<Transform>(includeInActive);
		foreach(var tran in ts)
		{
			tran.gameObject.layer = layer;
		}
	}


	/// <summary>
	/// Compares x and y on field index and, on a tie, recurses to the next field. Returns 0 when
	/// the fields run out, an entry is null, or either object lacks the field. long and bool fields
	/// are read as such; every other field is unboxed as int, so it must be an int. Example:
	/// Descend on a field with values 3 and 5 returns 5.CompareTo(3), which is 1, so the 5 comes
	/// first.
	/// </summary>
	private static int CompareValue<T>(T x , T y,List<SortFieldData> sortFieldList , int index ){
		if( index >= sortFieldList.Count ){
			return 0;
		}
		if( sortFieldList[index] == null ){
			return 0;
		}
		Type type1 = x.GetType();
		Type type2 = y.GetType();
		System.Reflection.FieldInfo field1 = type1.GetField(sortFieldList[index].name, System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.FlattenHierarchy);
		System.Reflection.FieldInfo field2 = type2.GetField(sortFieldList[index].name, System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.FlattenHierarchy);

		if( field1 == null || field2 == null ){
			return 0;
		}
		long num1 = 0;
		long num2 = 0;
		if (field1.FieldType == typeof(long))
		{
			long val1 =  (long)field1.GetValue(x);
			long val2 = (long)field2.GetValue(y);
			num1 = val1;
			num2 = val2; 
		}
		else if(field1.FieldType == typeof(bool) )
		{
			bool val1 = (bool)field1.GetValue(x);
			bool val2 = (bool)field2.GetValue(y);
			num1 = val1 == true ? 1 : 0;
			num2 = val2 == true ? 1 : 0;
		}else{
			int val1 =  (int)field1.GetValue(x);
			int val2 = (int)field2.GetValue(y);
			num1 = val1;
			num2 = val2; 
		}


		if( num1 == num2 ){
			return CompareValue (x,y ,sortFieldList , index + 1);
		}

		switch (sortFieldList [index].sortType) {
		case SortType.Ascend:
			{
				return num1.CompareTo(num2);
			}
		case SortType.Descend:
			{
				return   num2.CompareTo(num1);
			}
		}
		return 0;
	}

	private static void InternalSort<T>(List<T> list, List<SortFieldData> sortFieldList )
	{
		if (list == null)
		{
			return;
		}

		// List.Sort is unstable, so elements that tie on every listed field may come out in any
		// order.
		list.Sort((x, y) =>
			{
			return CompareValue<T>(x , y , sortFieldList , 0);
			});
	}

	/// <summary>
	/// Sorts only when IsSort reports some field with differing adjacent values. After each sort,
	/// the first field's direction is flipped, so calling twice with the same list of fields
	/// alternates between ascending and descending on that field.
	/// </summary>
	public static void CustomSort<T>(List<T> list, List<SortFieldData> sortFieldList)
	{
		if (list == null)
		{
			return;
		}
		if (sortFieldList == null || sortFieldList.Count <= 0)
		{
			return;
		}
		if( sortFieldList[0] == null ){
			return;
		}
		if (!IsSort(list, sortFieldList)) {
			return;
		}
		switch (sortFieldList[0].sortType)
		{
		case SortType.Ascend:
			InternalSort(list, sortFieldList);
			sortFieldList[0].sortType = SortType.Descend;
			break;
		case SortType.Descend:
			InternalSort(list, sortFieldList);
			sortFieldList[0].sortType = SortType.Ascend;
			break;
		}
	}

	private static bool IsSort<T>(List<T> list, List<SortFieldData> sortFieldList) {
		if (list == null || sortFieldList == null){
			return false;
		}
		// Returns true as soon as any non-null field entry shows a difference somewhere in the
		// list.
		foreach (SortFieldData item in sortFieldList) {
			if (item == null) {
				continue;
			}
			if (InternalIsSort (list, item.name) == true) {
				return true;
			}
		}
		return false;
	}

	private static bool InternalIsSort<T>(List<T> list, string targetName)
	{
		if (list == null)
		{
			return false;
		}
		// Compares each adjacent pair on the named field and returns true at the first pair whose
		// values differ; pairs with a null element are skipped. Fields that are not int, long or
		// bool leave both numbers at 0, so they never count as differing. A field missing from
		// either object returns false.
		for (int i = 0; (i + 1) < list.Count; ++i)
		{
			if (list[i] == null || list[i + 1] == null)
			{
				continue;
			}
			Type type1 = list[i].GetType();
			Type type2 = list[i + 1].GetType();
			System.Reflection.FieldInfo field1 = type1.GetField(targetName, System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.FlattenHierarchy);
			System.Reflection.FieldInfo field2 = type2.GetField(targetName, System.Reflection.BindingFlags.Instance|System.Reflection.BindingFlags.Public|System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.FlattenHierarchy);

			if (field1 == null || field2 == null)
			{
				return false;
			}
			long num1 = 0;
			long num2 = 0;
			if (field1.FieldType == typeof(int))
			{
				int val1 = (int)field1.GetValue(list[i]);
				int val2 = (int)field2.GetValue(list[i + 1]);
				num1 = val1; 
				num2 = val2;
			}
			else if (field1.FieldType == typeof(long))
			{
				long val1 =  (long)field1.GetValue(list[i]);
				long val2 = (long)field2.GetValue(list[i + 1]);
				num1 =  val1; 
				num2 = val2;
			}
			else if(field1.FieldType == typeof(bool) )
			{
				bool val1 = (bool)field1.GetValue(list[i]);
				bool val2 = (bool)field2.GetValue(list[i+1]);
				long num3 = val1 == true ? 1 : 0;
				long num4 = val2 == true ? 1 : 0;
				num1 = num3 ; 
				num2 = num4;
			}
			
			if (num1 != num2)
			{
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// Each element is followed by a comma, including the last; {1,2} gives "1,2,", and an empty
	/// array gives an empty string.
	/// </summary>
	public static string GetIntArrayToString( int[] p_data ){
		string _str = string.Empty;
		for (int i = 0; i < p_data.Length; i++) {
			_str = _str + p_data [i];
			_str = _str + ",";
		}
		return _str;
	}
}
