/*
 * Keeps this object drawn relative to a target canvas: UI type gets an overriding Canvas and Model
 * type a SortingGroup, each given the target's sorting layer and its order plus mOffsetOrder.
 * Update compares the target against the cached layer and order and reapplies only when they
 * change.
 */
using UnityEngine;

public class SortingObj : MonoBehaviour 
{
	public enum Type
	{
		eModel = 0,
		eUI = 1,
	}
	public Type mType = Type.eUI;
    public Canvas mTargetCanvas;
    public int mOffsetOrder;
    private string mCurLayerName;
    private int mCurOrder ;

	void Start () 
    {
        Sorting();	
	}

    void Update()
    {
        if(mCurLayerName != mTargetCanvas.sortingLayerName || mCurOrder != mTargetCanvas.sortingOrder)
        {
            Sorting();
        }
    }

    void Sorting()
    {
        if(mTargetCanvas != null)
        {
			if( mType == Type.eUI )
			{
				Canvas curCanvas = GetComponent<Canvas>();
				if(curCanvas == null)
				{
					curCanvas = gameObject.AddComponent<Canvas>();
				}
				curCanvas.overrideSorting = true;
				curCanvas.sortingLayerName = mTargetCanvas.sortingLayerName;
	            // Example: target order 10 with mOffsetOrder 2 draws this canvas at 12, over the
	            // target.
	            curCanvas.sortingOrder = mTargetCanvas.sortingOrder + mOffsetOrder;
			}
			else if( mType == Type.eModel )
			{
				UnityEngine.Rendering.SortingGroup group = GetComponent<UnityEngine.Rendering.SortingGroup>();
				if(group == null)
				{
					group = gameObject.AddComponent<UnityEngine.Rendering.SortingGroup>();
				}
				
	            group.sortingLayerName = mTargetCanvas.sortingLayerName;
	            group.sortingOrder = mTargetCanvas.sortingOrder + mOffsetOrder;
			}

            // Cached so Update can spot later changes to the target canvas.
            mCurLayerName = mTargetCanvas.sortingLayerName;
            mCurOrder = mTargetCanvas.sortingOrder;
        }
        else
        {
            // With no target, the object is disabled, which also stops its Update.
            gameObject.SetActive(false);
            Debug.Log("mTargetCanvas is null, please check");
        }
    }
}
