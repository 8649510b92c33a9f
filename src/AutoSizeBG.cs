/*
 * Resizes the parent RectTransform to wrap this one whenever the layout system calls
 * SetLayoutHorizontal. It copies this rect's offsets, moves the lower-left corner out by
 * (paddingLeft, paddingTop) and the upper-right corner out by (paddingRight, paddingBottom), and
 * does nothing on the vertical pass.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoSizeBG : MonoBehaviour,ILayoutController
{
    public float paddingLeft;
    public float paddingRight;
    public float paddingTop;
    public float paddingBottom;

    void start()
    {

    }

    public void SetLayoutHorizontal()
    {
        RectTransform text = GetComponent<RectTransform>();
        // Needs a parent that has a RectTransform.
        RectTransform bg = transform.parent.GetComponent<RectTransform>();
        bg.offsetMin = text.offsetMin - new Vector2(paddingLeft, paddingTop);
        bg.offsetMax = text.offsetMax + new Vector2(paddingRight, paddingBottom);
    }

    public void SetLayoutVertical()
    {
    }
}
