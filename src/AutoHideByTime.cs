/*
 * Deactivates its GameObject some time after SetWaitSec is called; a wait of zero or less becomes
 * DEFAULT_WAIT_TIME_SEC, so SetWaitSec(0) hides it after 5 seconds.
 */
using UnityEngine;
using System.Collections;

public class AutoHideByTime : MonoBehaviour
{
    public const float DEFAULT_WAIT_TIME_SEC = 5;

	// Use this for initialization
	void Start () {
	
	}

    IEnumerator WaitForSec(float p_sec)
    {
        // The countdown starts only after the current frame has finished rendering.
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(p_sec);
        gameObject.SetActive(false);
    }

    public void SetWaitSec(float p_sec)
    {
        if ( p_sec <= 0)
        {
            p_sec = DEFAULT_WAIT_TIME_SEC;
        }

        // Each call starts its own coroutine, so after several calls the shortest remaining wait
        // hides the object.
        StartCoroutine(WaitForSec(p_sec));
    }
}
