/*
 * Keeps two edge-of-screen pointers for the PVE map view. OnPveArrow receives a viewport position
 * and centres it on the screen middle. When the position leaves a central box, the handler shows
 * the back arrow and turns it around a 250-unit ring. Inside the box it hides that arrow and lets
 * SetTaskArrow point at the main task target instead. m_pve_arrow_hide records which state is
 * current, and clicking the back arrow or its portrait also returns to the hidden state; clicking
 * the task arrow turns the camera towards the task's node.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Game.Graph;
using Game.PVE;
using DG.Tweening;
using Game;

class ui_pvefangwei : BaseUIPanel
{
	private Button b_pve_arrow;
	private Button b_touxiang;
	private Transform b_task;

	/// <summary>
	/// True while the back arrow is hidden; OnPveArrow and OnClickBack toggle GameObjects only when
	/// this flag changes.
	/// </summary>
	private bool m_pve_arrow_hide = true;
	/// <summary>
	/// Half-width of the central box in centred viewport units: 0.4 means original coordinates
	/// strictly between 0.1 and 0.9 count as inside.
	/// </summary>
	private readonly float m_hide_length = 0.4f;
	/// <summary>
	/// Radius, in anchored UI units, of the ring that both arrows are placed on.
	/// </summary>
	private readonly float m_r = 250;

	private RectTransform m_rect;
	private Vector3 m_euler_angle;

	private RectTransform m_rect_child;
	private Vector3 m_euler_angle_child;

	private RectTransform m_task_rect;

	public ui_pvefangwei()
	{

	}

	public override void SetPanlAttribite()
	{
		mPanelType = PanelType.e_main;
	}

	public override void RegNotifacationAndHandler()
	{
		RegNotifacationAndHandler(ENotificationIDs.pve_arrow_update, OnPveArrow);
	}

	/// <summary>
	/// Caches the RectTransforms used by OnPveArrow and SetTaskArrow, so those handlers need this
	/// to have run first; both arrows start hidden.
	/// </summary>
	public override void OnRefreshPanel(object obj)
	{
		m_rect = b_pve_arrow.transform.GetComponent<RectTransform>();
		m_rect_child = b_touxiang.GetComponent<RectTransform>();
		b_pve_arrow.gameObject.SetActive(false);
        b_task.gameObject.SetActive(false);
		m_task_rect = b_task.transform as RectTransform;
    }

    public override void AddComponentEvents()
	{
		Utility.AddButtonEvent(b_pve_arrow, OnClickBack);
		Utility.AddButtonEvent(b_touxiang, OnClickBack);

        Utility.AddButtonEvent(b_task.GetChild(0).GetComponent<Button>(), OnClickTask);
    }

	public override void OnDestroy()
	{
		base.OnDestroy();
	}

	/// <summary>
	/// The click notification goes out on every click; the arrow is hidden and the task arrow
	/// re-evaluated only if the back arrow was showing.
	/// </summary>
	private void OnClickBack()
	{
		GlobalFunction.SendNotification(ENotificationIDs.pve_arrow_click, null);
		if (!m_pve_arrow_hide)
		{
			b_pve_arrow.gameObject.SetActive(false);
			SetTaskArrow();
            m_pve_arrow_hide = true;
		}
	}

    private void OnClickTask()
    {
        var task = Proxy<TaskProxy>.Instance.GetMainTaskInfo();
        if (task != null)
        {
			if (PVEManager.Instance != null)
			{
				if (task.Cfg.Map_id == 0)
					return;

				if (task.Cfg.Map_id != PVEManager.Instance.PVELoaderParam.ChapterId)
					return;

				var section = PVEManager.Instance.GetSectionManager(task.Cfg.Map_id);
				if (section == null)
					return;

				// With no attachment, the node comes from the task's own map and node ids;
				// otherwise the attachment's configured owner chapter and dot are used. Either way
				// the camera leaves Tracing mode, so a later SetTaskArrow call keeps the task
				// arrow hidden.
				if (task.Cfg.Attachment == 0)
				{
                    var node = PVEManager.Instance.GetNode(PVEManager.ComposeId(task.Cfg.Map_id, task.Cfg.Node_id));
					PVEManager.Instance.CameraController.CameraMode = CameraMode.LookAtTarget;
					PVEManager.Instance.PlayerTraveller.LookAtPosition = node.Position;
                } else
				{
					var point = Singleton<SceneInstanceConfig>.instance.GetInfoById(task.Cfg.Attachment);
					var node = PVEManager.Instance.GetNode(PVEManager.ComposeId(point.OwnerDotChapterId, point.OwnerDotInnerId));
					PVEManager.Instance.CameraController.CameraMode = CameraMode.LookAtTarget;
					PVEManager.Instance.PlayerTraveller.LookAtPosition = node.Position;
				}
			}
        }
    }

	private void OnPveArrow(INotification notification)
	{
		// The body is cast to Vector2, and subtracting 0.5 moves the origin to the screen centre;
		// for example (0.95, 0.5) becomes (0.45, 0), which lies outside the 0.4 box.
		Vector2 state = (Vector2)notification.Body;
        state.x -= 0.5f;
        state.y -= 0.5f;
		if (state.x > - m_hide_length && 
			state.x < m_hide_length && 
			state.y > -m_hide_length &&
			state.y < m_hide_length)
		{
			if (!m_pve_arrow_hide)
			{
				b_pve_arrow.gameObject.SetActive(false);
                SetTaskArrow();
                m_pve_arrow_hide = true;
			}
            else
            {
                SetTaskArrow();
            }
			return;
		}
		if (m_pve_arrow_hide)
		{
			b_pve_arrow.gameObject.SetActive(true);
            b_task.gameObject.SetActive(false);
			m_pve_arrow_hide = false;
		}

		if (b_pve_arrow.gameObject.activeSelf)
        {
            // Vector2.Angle gives 0 to 180 degrees from straight down, and mirroring for negative
            // x turns that into a full 0 to 360: (0.45, 0) gives 90, (-0.45, 0) gives 270.
            float angle = Vector2.Angle(-Vector2.up, state);
            if (state.x < 0)
            {
                angle = 360 - angle;
            }

			m_euler_angle = m_rect.localEulerAngles;
			m_euler_angle.z = angle;
			m_rect.localEulerAngles = m_euler_angle;

			m_euler_angle_child = m_rect_child.localEulerAngles;
			// Counter-rotating the child by the same angle cancels the parent's turn, so the
			// portrait stays upright.
			m_euler_angle_child.z = -angle;
			m_rect_child.localEulerAngles = m_euler_angle_child;

			Vector2 pos = Vector2.zero;
			// Only the direction is kept, so (0.45, 0) places the arrow at (250, 0) however far
			// off-screen the point is.
			pos.x = state.normalized.x * m_r;
			pos.y = state.normalized.y * m_r;
			m_rect.anchoredPosition = pos;
        }
	}

    /// <summary>
    /// Scratch values overwritten on each SetTaskArrow call.
    /// </summary>
    private Vector3 t_task_target = Vector3.zero;
    private Vector2 t_task_vec = Vector2.zero;
    private Vector3 t_view_pos = Vector3.zero;
    /// <summary>
    /// Shows the task arrow only in Tracing camera mode, on the task's own chapter, and when the
    /// target is at least 13 world units away. Every early return leaves the arrow hidden.
    /// </summary>
    private void SetTaskArrow()
    {
        b_task.gameObject.SetActive(false);

		if (PVEManager.Instance == null)
			return;
		if (PVEManager.Instance.CameraController == null)
			return;
		if (PVEManager.Instance.CameraController.CameraMode != Game.Graph.CameraMode.Tracing)
			return;

		var task = Proxy<TaskProxy>.Instance.GetMainTaskInfo();
        if (task == null)
            return;
		if (task.Cfg.Map_id != PVEManager.Instance.PVELoaderParam.ChapterId)
			return;

		if (task.Cfg.Attachment != 0)
		{
			var attachment = PVEManager.Instance.DefaultSectionManager.GetAttachment(task.Cfg.Attachment);
			if (attachment == null)
				return;
			t_task_target = attachment.Position;
		} else
		{
			var keydot = PVEManager.Instance.GetKeyDotObject(task.Cfg.Map_id, task.Cfg.Node_id);
			if (keydot == null)
				return;
			t_task_target = keydot.Position;
        }

        var dis = Vector3.Distance(PVEManager.Instance.PlayerTraveller.Position, t_task_target);
        if (dis < 13f)
            return;

        b_task.gameObject.SetActive(true);

        t_view_pos = GraphManager.Camera.WorldToViewportPoint(t_task_target);

        // A point behind the camera reports negative z; negating the whole point before centring
        // mirrors its x and y.
        if (t_view_pos.z < 0f)
        {
            t_view_pos = -t_view_pos;
        }

        t_task_vec = t_view_pos;
        t_task_vec.x -= 0.5f;
        t_task_vec.y -= 0.5f;


        // Uses the same angle and ring placement as the back arrow, applied to the task arrow;
        // m_euler_angle is reused as scratch.
        float angle = Vector2.Angle(-Vector2.up, t_task_vec);
        if (t_task_vec.x < 0)
        {
            angle = 360 - angle;
        }

        m_euler_angle = m_task_rect.localEulerAngles;
        m_euler_angle.z = angle;
        m_task_rect.localEulerAngles = m_euler_angle;

        Vector2 pos = Vector2.zero;
        pos.x = t_task_vec.normalized.x * m_r;
        pos.y = t_task_vec.normalized.y * m_r;
        m_task_rect.anchoredPosition = pos;
    }
}
