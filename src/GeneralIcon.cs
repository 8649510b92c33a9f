/*
 * Fills an icon view: the head image and the quality frame are set through GlobalFunction helpers,
 * and a star count shows that many Image children of layoutGroup.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralIcon : MonoBehaviour
{
    public YYRawImage generalIcon;
    public Image qualityIcon;
    public GridLayoutGroup layoutGroup;

    public int GeneralBaseId = 0;

    private Image[] starList;

    public void Start()
    {
        if(starList == null)
        {
            starList = layoutGroup.GetComponentsInChildren<Image>( );
        }
    }

    public void SetQuility(string nameStr)
    {
        GlobalFunction.ChangeSprite(qualityIcon, nameStr, "ui_kuang_atlas", false);
    }

    public void SetHeadIcon(string url, bool isGray = false)
    {
        GlobalFunction.ChangeRawImage(generalIcon, url, isGray, false);
    }

    /// <summary>
    /// The Images are cached on first use, and only the ones active at that moment are found. With
    /// five images, star 3 shows the first three and hides the rest, and star 0 hides all of them.
    /// </summary>
    public void SetStar(int star)
    {
        if (starList == null)
        {
            starList = layoutGroup.GetComponentsInChildren<Image>();
        }
        for (int i = 0; i < starList.Length; i++)
        {
            starList[i].gameObject.SetActive(i < star);
        }
    }
}
