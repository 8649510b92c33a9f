/*
 * Provides a lazily found-or-created singleton component and sets PlatformWeb.Instance.ClientUUID
 * when OnGetKeyChain receives a result string. A result of "0" makes it derive an id instead. The
 * derived id is an MD5 of three SystemInfo device values, written as 32 lowercase hex digits, and
 * is then passed to SaveKeyChain.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;
using System.Platform;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class _KeyChain : MonoBehaviour {
    static private _KeyChain _api = null;
    static public _KeyChain API
    {
        get
        {
            // Reuses a scene object named _KeyChain when one exists, otherwise creates it with the
            // component; unlike PlatformAPI, it is not marked DontDestroyOnLoad.
            if (_api == null)
            {
                GameObject go = GameObject.Find("_KeyChain");
                if (go == null)
                {
                    GameObject newGO = new GameObject("_KeyChain");
                    _api = newGO.AddComponent<_KeyChain>();
                }
                else
                {
                    _api = go.GetComponent<_KeyChain>();
                }
            }
            return _api;
        }
    }
	public void Init(){
	}

    public void SaveKeyChain(string hh){

	}

    public void GetKeyChain(){
		
	}

	public void OnSaveKeyChain(string hh){
		Debug.LogWarning ("OnSaveKeyChain " + hh);
	}

	public void OnGetKeyChain(string hh){
		Debug.LogWarning ("OnGetKeyChain " + hh);
		LoginProxy lProxy=Proxy<LoginProxy>.Instance;
		// Nothing is set when no LoginProxy instance is available.
		if(lProxy!=null)
			{
				// Any value other than "0" is taken as the client id and used unchanged.
				if(!hh.Equals("0"))
				{
					PlatformWeb.Instance.ClientUUID=hh;
				}
				else
				{
					MD5 md5 = MD5.Create ();
					// The three identifiers are concatenated with no separator and encoded as
					// ASCII before hashing.
					byte[] srcbytes = System.Text.Encoding.ASCII.GetBytes (SystemInfo.deviceUniqueIdentifier + SystemInfo.graphicsDeviceID + SystemInfo.graphicsDeviceVendorID);
					byte[] hashbytes = md5.ComputeHash(srcbytes);
					StringBuilder stringBuilder = new StringBuilder ();
					for(int i = 0; i < hashbytes.Length; i++) 
					{
					stringBuilder.Append (hashbytes[i].ToString("X2"));
					}
					PlatformWeb.Instance.ClientUUID=stringBuilder.ToString().ToLower();
					API.SaveKeyChain(PlatformWeb.Instance.ClientUUID);
			}
		}
	}
}
