/*
 * Gives RectTransform its rect shifted from its own pivot by where the transform sits, and returns
 * it unshifted when no parent canvas exists.
 */
using UnityEngine;

public static class ExtendFunctions
{
	public static Rect OffsetRect(this RectTransform transform)
	{
		Canvas canvas = transform.GetComponentInParent<Canvas>();
		if (canvas == null)
		{
			return transform.rect;
		}
		else
		{
			if (canvas.worldCamera == null)
			{
				return new Rect(transform.position.x + transform.rect.x, transform.position.y + transform.rect.y, transform.rect.width, transform.rect.height);
			}
			else
			{
				Vector2 v2;
				// With a camera, the position goes from world to screen to canvas-local space,
				// which makes the offset relative to the canvas pivot.
				RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.GetComponent<RectTransform>(), canvas.worldCamera.WorldToScreenPoint(transform.position), canvas.worldCamera, out v2);
				return new Rect(v2.x + transform.rect.x, v2.y + transform.rect.y, transform.rect.width, transform.rect.height);
			}
		}
	}
}
