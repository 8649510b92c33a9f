/*
 * At startup, sets the "attack" clip of each assigned Animation to loop. Null entries and
 * animations without that clip are skipped.
 */
using UnityEngine;

/// <summary>
/// 比奇天降闪电
/// </summary>
public class WeiChengAni : MonoBehaviour
{
    public Animation[] ani;
	void Start () {
        if (ani!=null)
        {
            for (int i=0; i<ani.Length;i++)
            {
                if (ani[i] != null)
                {
                    AnimationClip attackClip = ani[i].GetClip("attack");
                    if (null != attackClip)
                    {
                        attackClip.wrapMode = WrapMode.Loop;
                    }
                }	

            }            
        }
	}
}
