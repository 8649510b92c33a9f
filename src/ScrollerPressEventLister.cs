/*
 * Turns UI drags and clicks into callbacks: horizontal drag movement, measured in the local space
 * of a target RectTransform, goes to one float callback, and clicks are hit-tested against
 * registered item rects to call that item's callback. SetScrollItemPressEvent has to run first,
 * since it creates the callback dictionary and sets the drag target that the other methods read.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine;

class ScrollerPressEventLister : MonoBehaviour,IDragHandler,IPointerClickHandler,IBeginDragHandler
{
    Dictionary<GameObject, UnityAction<GameObject>> funDic;
    /// <summary>
    /// Drag baseline in the target's local space, overwritten by OnBeginDrag before any OnDrag.
    /// </summary>
    Vector2 startPoint = new Vector2(-1, -1);
    GameObject _uiRoot3D;
    UnityAction<float> dragFun;
    /// <summary>
    /// 旁拖动有响应的OBJ
    /// </summary>
    /// <param name="_targert"></param>
    /// <param name="_dragFun"></param>
    public void SetScrollItemPressEvent(GameObject _targert,UnityAction<float> _dragFun)
    {
        if(funDic == null)
        {
            funDic = new Dictionary<GameObject, UnityAction<GameObject>>();
        }
        _uiRoot3D = _targert;
        dragFun = _dragFun;
    }
    /// <summary>
    /// 加点击obj回调
    /// </summary>
    /// <param name="tar"></param>
    /// <param name="fun"></param>
    public void adClickItem(GameObject tar, UnityAction<GameObject> fun)
    {
        // Removing first lets a second registration for the same object replace the callback
        // instead of throwing on a duplicate key.
        funDic.Remove(tar);
        funDic.Add(tar, fun);
    }
    public  void OnDrag(PointerEventData eventData)
    {
        Vector2 endPoint;
        RectTransform UIElement = _uiRoot3D.GetComponent<RectTransform>();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(UIElement, eventData.position, eventData.pressEventCamera, out endPoint);
        // Passes only the movement since the last event, e.g. baseline x 10 and pointer x 25 give
        // 15; the baseline then moves to 25.
        dragFun(endPoint.x - startPoint.x);
        startPoint = endPoint;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        RectTransform UIElement = _uiRoot3D.GetComponent<RectTransform>();
        RectTransformUtility.ScreenPointToLocalPointInRectangle(UIElement, eventData.position, eventData.pressEventCamera, out startPoint);
    }

    public  void OnPointerClick(PointerEventData eventData)
    {
        UnityAction<GameObject> aa;
        GameObject itemObj = getItemTouch( eventData);
        // Unity's object-to-bool check rejects both null and destroyed hits before the lookup.
        if (itemObj && funDic.TryGetValue(itemObj,out aa))
        {
            aa(itemObj.gameObject);
        }
    }
    GameObject getItemTouch(PointerEventData eventData)
    {
        // Keys are copied, and the first rect containing the pointer in dictionary enumeration
        // order wins when items overlap.
        List<GameObject> keys = new List<GameObject>(funDic.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            RectTransform UIElement = keys[i].GetComponent<RectTransform>();
            Vector2 ep;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(UIElement, eventData.position, eventData.pressEventCamera, out ep);
            // The pointer is converted into each item's local space so it can be compared directly
            // against that item's rect.
            if (UIElement.rect.Contains(ep))
            {
                return keys[i];
            }
        }
        return null;
    }
    public void clear()
    {
        funDic.Clear();
    }

}
