/*
 * Scrolls bulletin text leftward at 100 units per real-time second. Once the text has moved its
 * own preferred width plus the viewport width, the panel hides itself and clears BulletinProxy's
 * playing flag.
 */
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;

class ui_bulletin : BaseUIPanel
{
	ScrollRect b_scrollview;
	Text b_content;

	RectTransform mTextTrans;
	private float mTotalMove = 0;
	private float mViewPortWidth = 0;
	private float mLastTime = 0;

	public override void SetPanlAttribite()
	{
		PanelName = this.GetType().ToString();
		IsLoading = true;
	}

	public override void RegNotifacationAndHandler()
	{
	}

	public override void AddComponentEvents()
	{
	}

	public void Init(object obj) {
		b_content.text = obj as string;

		mTextTrans = b_content.gameObject.GetComponent<RectTransform> ();

		gameObject.SetActive(true);
		// Resets the clock so the first Update after showing does not count the time the panel
		// spent hidden.
		mLastTime = Time.realtimeSinceStartup;
	}

	public override void OnRefreshPanel(object obj)
	{
        GetComponent<Canvas> ().sortingOrder = 1000;

		if (b_scrollview.content != null) {
			// The width is read only on refresh; ResetData reuses the last value.
			mViewPortWidth = b_scrollview.content.rect.width;
		}

		Init(obj);
	}

	public override void ResetData(object obj)
	{
		Init(obj);
	}

	public void Update()
	{
		// Real time is used, so the scroll speed does not follow Time.timeScale.
		float time = Time.realtimeSinceStartup; ;
		float deltaTime = time - mLastTime;
		mLastTime = Time.realtimeSinceStartup;

		mTotalMove += deltaTime * 100;

		Vector2 pos = new Vector2(mTextTrans.anchoredPosition.x - deltaTime * 100, mTextTrans.anchoredPosition.y);
		mTextTrans.anchoredPosition = pos;

		// Example: text 400 wide in a 600-wide viewport finishes after 1000 units, which takes 10
		// seconds.
		if(mTotalMove >= b_content.preferredWidth + mViewPortWidth)
		{
			mTextTrans.anchoredPosition = Vector2.zero;
			mTotalMove = 0;
			Proxy<BulletinProxy>.Instance.mIsPlaying = false;
			gameObject.SetActive(false);
		}
	}
}
