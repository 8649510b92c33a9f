/*
 * Shows a portrait in the child RawImage at heroBg/heroIcon, loaded from "path/id.png", either
 * when headIconID is set or at Start for a serialized id.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryTalkComponent : MonoBehaviour {

    [SerializeField]
    private string _headIconID;
    public string headIconID
    {
        set
        {
            _headIconID = value;
            RawImage heroIcon = transform.Find("heroBg/heroIcon").gameObject.GetComponent<RawImage>();

            // With the default path, an id of 12 gives "herobigicon/12.png".
            GlobalFunction.ChangeRawImage(heroIcon, string.Format("{0}/{1}.png",path,_headIconID),false,NativeSize);
        }
    }
    public string path = "herobigicon";
    public bool NativeSize = true;
	// Use this for initialization
	void Start () {
        // An empty serialized id skips the load at startup.
        if (_headIconID != string.Empty)
        {
            RawImage heroIcon = transform.Find("heroBg/heroIcon").gameObject.GetComponent<RawImage>();

            GlobalFunction.ChangeRawImage(heroIcon, string.Format("{0}/{1}.png", path, _headIconID),false,NativeSize);
        }
	}
}
