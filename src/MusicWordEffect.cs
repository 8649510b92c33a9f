/*
 * At start, randomly shows or hides the assigned word object, with odds counted out of 10000.
 */
using UnityEngine;

/// <summary>
/// 有概率产生音符的特效类
/// </summary>
public class MusicWordEffect : MonoBehaviour
{
    static readonly int Rate_denominator = 10000;

    [Header("音效字的GameObject拖到这儿")]
    public GameObject MusicWord;
    [Header("触发概率,分母是10000,你只需要填分子就行了,比如:10%, 那么你填1000")]
    public int Probability = 5000;

    // Use this for initialization
    void Start ()
    {
        //构造音效字的随机数,用来随机产生它的激活状态
        if (null != MusicWord)
        {
            int bo = UnityEngine.Random.Range(0, Rate_denominator);

            // Range(0, 10000) yields 0 to 9999, and <= counts Probability+1 values: 5000 activates
            // with chance 5001/10000.
            MusicWord.gameObject.SetActive(bo <= Probability);
        }
    }
}
