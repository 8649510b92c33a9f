/*
 * Each frame it copies IsMask onto MaskGameObject's active state, calling SetActive only when the
 * flag differs from the last value seen.
 */
using UnityEngine;
public class FullScreenMaskForAnimation : MonoBehaviour
{
    public GameObject MaskGameObject;
    public bool IsMask;
    private bool _status;
    void Update()
    {
        if (_status != IsMask)
        {
            _status = IsMask;
            if (MaskGameObject)
            {
                MaskGameObject.SetActive(IsMask);
            }
        }
    }
}
