/*
 * Only stores a dot RectTransform and a radius, with no behavior of its own.
 */
using UnityEngine;

public class PveProgressDot : MonoBehaviour
{
    public RectTransform dotRectTranform;
    public float radius = 35f;
}
