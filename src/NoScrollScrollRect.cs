using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 可以使ScrollRect不滚动
/// </summary>
public class NoScrollScrollRect : ScrollRect
{
    /// <summary>
    /// 不执行滚动
    /// </summary>
    public override void OnDrag( PointerEventData eventData )
    {

    }
}
