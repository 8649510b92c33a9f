/*
 * Drives the world map panel. On refresh it attaches an AreaItemData to every map node that has an
 * area config and wires that node's buttons. It greys out inactive areas, selects the player's
 * current area, centres the map on it within computed drag bounds, and lists that area's trials
 * from a pool. Each frame an edge arrow points toward the player's area whenever that area lies
 * outside the view. Choosing Go To plays a down animation and then an up animation on the player
 * image. When the second animation ends, Update sends the player to the selected area's transfer
 * point and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using PoolManager;
using TDStruct;
using Game.PVE;
using TMPro;

class ui_worldmap : BaseUIPanel
{
    #region widget

    //视野部分
    [SerializeField]
    private ScrollRect b_scrollView;
    [SerializeField]
    private Transform b_view;
    [SerializeField]
    private Transform b_world_bg;
    [SerializeField]
    private Transform b_bk;

    //指示箭头
    [SerializeField]
    private Button b_pve_arrow;
    //角色头像
    [SerializeField]
    private Button b_touxiang;
    //返回按钮
    private Button b_btn_back;
    //玩家分身，动画效果
    [SerializeField]
    private Image b_player;

    //文字部分  
    [SerializeField]
    private TextMeshProUGUI b_area_name;
    [SerializeField]
    private TextMeshProUGUI b_mijing_num;

    //  试练
    [SerializeField]
    private GridLayoutGroup b_shilian_grid;
    [SerializeField]
    private shilian_item b_t_shilian_item;

    /// <summary>
    /// mPlayerArea is the node for the player's current area, set once in UpdateUI. mSelectArea is
    /// the node the user last clicked, and it starts out equal to mPlayerArea.
    /// </summary>
    private AreaItemData mPlayerArea;
    private AreaItemData mSelectArea;
    /// <summary>
    /// mPlayAnimName and mIsSwitchScene together form the travel state that Update polls.
    /// </summary>
    private string mPlayAnimName = string.Empty;
    /// <summary>
    /// Stored as (xMin, xMax, yMin, yMax) by CalcBounds, where each Min is positive and each Max is
    /// its negative.
    /// </summary>
    private Vector4 mBounds;
    private Camera mCamera;
    private Animation mPlayerAnim;
    private bool mIsSwitchScene;
    private RectTransform m_rect;
    private RectTransform m_rect_child;
    private Vector3 m_euler_angle;
    private Vector3 m_euler_angle_child;
    /// <summary>
    /// Starts true to match UpdateUI deactivating the arrow, so UpadteArrow only calls SetActive
    /// when visibility actually changes.
    /// </summary>
    private bool m_hide = true;
    /// <summary>
    /// Viewport half-extent, measured from the view centre, inside which the arrow stays hidden;
    /// 0.51 reaches just past each edge.
    /// </summary>
    private readonly float m_hide_length = 0.51f;
    /// <summary>
    /// Distance, in anchored units, from the arrow's anchor to where the arrow is placed.
    /// </summary>
    private readonly float m_r = 250;
    private PoolGroup m_trial_pool_group;
    private PrefabPool m_trial_pool;

    #endregion

    #region system

    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
        IsInStack = true;
    }

    public override void RegNotifacationAndHandler()
    {
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_btn_back, OnClickClose);
        Utility.AddButtonEvent(b_pve_arrow, OnShowPlayArea);
        Utility.AddButtonEvent(b_touxiang, OnShowPlayArea);
    }

    public void CacheComponent()
    {
        m_rect = b_pve_arrow.transform.GetComponent<RectTransform>();
        m_rect_child = b_touxiang.GetComponent<RectTransform>();
        mCamera = Main.UIRootCamera();
        mPlayerAnim = b_player.GetComponent<Animation>();
    }

    /// <summary>
    /// Order matters. The pool must exist before UpdateUI spawns trials, CacheComponent supplies
    /// the camera and rects UpadteArrow uses, and CalcBounds must fill mBounds before CenterView
    /// clamps against it.
    /// </summary>
    public override void OnRefreshPanel(object obj)
    {
        PoolCreate();
        CacheComponent();
        CalcBounds();
        UpdateUI();

        // Scrolling is turned off while a guide is running.
        if (Proxy<GuideProxy>.Instance.Is_guiding)
        {
            b_scrollView.enabled = false;
        }
    }

    /// <summary>
    /// Nodes are located by path under b_world_bg using each config's AreaWorldMapUIName, and
    /// configs with no matching node are skipped. Each node is expected to have item_click_area,
    /// item_click_goto, icon, name_style1, name_style2 and player_image children.
    /// </summary>
    public void UpdateUI()
    {
        var allAreaConfigs = Singleton<AreaConfig>.instance.GetAllAreaCfg();

        var area = allAreaConfigs.GetEnumerator();
        while (area.MoveNext())
        {
            Transform areaTrans = transform.Find("b_scrollView/b_view/b_world_bg/" + area.Current.Value.AreaWorldMapUIName);
            if (areaTrans != null)
            {
                AreaItemData item = areaTrans.gameObject.AddComponent<AreaItemData>();
                item.configData = area.Current.Value;
                Transform clickArea = areaTrans.Find("item_click_area");
                Transform clickGoto = areaTrans.Find("item_click_goto");
                Transform clickIcon = areaTrans.Find("icon");
                item.nameSelect = areaTrans.Find("name_style1");
                item.nameNoSelect = areaTrans.Find("name_style2");
                item.gotoTrans = clickGoto;
                item.playerPos = areaTrans.Find("player_image");

                Utility.SetButtonEvent(clickGoto.gameObject, OnClickGoTo);
                Utility.SetButtonEvent(clickArea.gameObject, OnClickArea);

                bool isAreaActive = Proxy<WorldMapProxy>.Instance.IsAreaActivate(area.Current.Value.AreaID);

                // Every child image of a locked area's icon is greyed; active areas are left as
                // they are.
                for(int i = 0;i < clickIcon.childCount;i++)
                {
                    Transform icon = clickIcon.GetChild(i);
                    if (!isAreaActive)
                    {
                        Image img = icon.GetComponent<Image>();
                        GlobalFunction.SetImgToGray(img);
                    }
                }

                if (Proxy<WorldMapProxy>.Instance.GetPlayerAreaID() == area.Current.Value.AreaID)
                {
                    item.nameSelect.gameObject.SetActive(true);
                    item.nameNoSelect.gameObject.SetActive(false);
                    mPlayerArea = item;
                    mSelectArea = mPlayerArea;
                }
            }
        }

        // Passing false plays the up animation only to place the player image on its area, without
        // starting a transfer in Update.
        PlayPlayerAnim("e_player_up", false);
        UpdateAreaInfo(mPlayerArea.configData);
        CenterView(mPlayerArea.transform.localPosition);

        b_pve_arrow.gameObject.SetActive(false);
        Vector3 view_pos = mCamera.WorldToViewportPoint(mPlayerArea.transform.position);
        UpadteArrow(new Vector2(view_pos.x, view_pos.y));
    }

    /// <summary>
    /// Shows the area name and completed-over-total wonderland count, then respawns one trial icon
    /// per valid trial id.
    /// </summary>
    public void UpdateAreaInfo(AreaCfg areaCfg)
    {

        b_area_name.text = areaCfg.AreaName;
        // A list containing a single 0 means the area has no wonderlands, so the text shows 0/0
        // instead of a count over a length of 1.
        if (areaCfg.AreaWonderlandIDList.Length == 1 && areaCfg.AreaWonderlandIDList[0] == 0)
        {
            b_mijing_num.text = string.Format("0/0");
        }
        else
        {
            b_mijing_num.text = Proxy<WorldMapProxy>.Instance.GetAreaWonderlandOverNum(areaCfg.AreaID) + "/" + areaCfg.AreaWonderlandIDList.Length;
        }

        m_trial_pool_group.DespawnAll();

        for (int i = 0; i < areaCfg.AreaTrialIDList.Length; i++)
        {
            // Zero ids and ids with no trial config produce no icon. A trial whose trigger has not
            // fired yet is shown in grey.
            if (areaCfg.AreaTrialIDList[i] != 0)
            {
                Trial tempTrial = Singleton<TrialConfig>.instance.GetTrialById(areaCfg.AreaTrialIDList[i]);
                
                if (tempTrial != null)
                {
                    shilian_item item = m_trial_pool_group.Spawn(b_t_shilian_item.transform, b_shilian_grid.transform).GetComponent<shilian_item>();

                    if (!Proxy<TriggerProxy>.Instance.IsTriggered(tempTrial.Trigger_id))
                    {
                        GlobalFunction.SetImgToGray(item.b_shilian_icon);
                    }
                    else
                    {
                        GlobalFunction.SetImgGrayToNormal(item.b_shilian_icon);
                    }
                }
            }
        }

        // Turning the grid off and on again makes it lay out the newly spawned children.
        b_shilian_grid.enabled = false;
        b_shilian_grid.enabled = true;
    }

    /// <summary>
    /// The arrow is refreshed every frame because the user can drag the map. The travel sequence
    /// runs down, then up: when down finishes, PlayPlayerAnim plays up, and when up finishes, the
    /// transfer runs, the panel closes and the flag is cleared.
    /// </summary>
    public void Update()
    {
        if (mPlayerArea != null)
        {
            Vector3 view_pos = mCamera.WorldToViewportPoint(mPlayerArea.transform.position);
            UpadteArrow(new Vector2(view_pos.x, view_pos.y));
        }

        if (mIsSwitchScene)
        {
            if (mPlayAnimName == "e_player_down")
            {
                if (!mPlayerAnim.IsPlaying("e_player_down"))
                {
                    PlayPlayerAnim("e_player_up");
                }
            }
            else if (mPlayAnimName == "e_player_up")
            {
                if (!mPlayerAnim.IsPlaying("e_player_up"))
                {
                    // The PVE id is composed from the first two entries of the selected area's
                    // AreaTransferID.
                    PVEProxy.TransferPlayerToPVE(PVEManager.ComposeId(
                        mSelectArea.configData.AreaTransferID[0], 
                         mSelectArea.configData.AreaTransferID[1]));
                    GlobalFunction.ClosePanel(PanelName);
                    mIsSwitchScene = false;
                }
            }
        }
    }

    /// <summary>
    /// Takes a viewport point from 0..1 and shifts it so that 0 is the view centre. Inside ±0.51 on
    /// both axes, the arrow is hidden and the method returns.
    /// </summary>
    public void UpadteArrow(Vector2 t_player_screen_pos)
    {
        t_player_screen_pos.x -= 0.5f;
        t_player_screen_pos.y -= 0.5f;
        if (t_player_screen_pos.x > -m_hide_length && t_player_screen_pos.x < m_hide_length && t_player_screen_pos.y > -m_hide_length && t_player_screen_pos.y < m_hide_length)
        {
            if (!m_hide)
            {
                b_pve_arrow.gameObject.SetActive(false);
                m_hide = true;
            }
            return;
        }
        else
        {
            if (m_hide)
            {
                b_pve_arrow.gameObject.SetActive(true);
                m_hide = false;
            }
        }

        // Vector2.Angle gives an unsigned angle of 0..180 from straight down, so a left-side point
        // is mirrored into 180..360. For example, (0.6, 0) gives 90 and (−0.6, 0) gives 270.
        float angle = Vector2.Angle(-Vector2.up, t_player_screen_pos);
        if (t_player_screen_pos.x < 0)
        {
            angle = 360 - angle;
        }
        m_euler_angle = m_rect.localEulerAngles;
        m_euler_angle.z = angle;
        m_rect.localEulerAngles = m_euler_angle;

        m_euler_angle_child = m_rect_child.localEulerAngles;
        // The head icon is rotated by the opposite angle so it stays upright while its parent
        // arrow turns.
        m_euler_angle_child.z = -angle;
        m_rect_child.localEulerAngles = m_euler_angle_child;

        Vector2 t_pos = Vector2.zero;
        // The arrow is placed in the direction of the player's area at radius m_r. For example,
        // (0.6, 0) gives (250, 0).
        t_pos.x = t_player_screen_pos.normalized.x * m_r;
        t_pos.y = t_player_screen_pos.normalized.y * m_r;

        m_rect.anchoredPosition = t_pos;
    }

    /// <summary>
    /// Computes how far the background can move in each axis. For example, a 2000-wide background
    /// in a 1000-wide view gives xMin 250·2 = 500 and xMax −500.
    /// </summary>
    public void CalcBounds()
    {
        RectTransform bgRT = (RectTransform)b_world_bg.transform;
        Vector2 bgRect = new Vector2(bgRT.rect.width, bgRT.rect.height);

        RectTransform mapRT = (RectTransform)b_view;
        Vector2 mapRect = new Vector2(mapRT.rect.width, mapRT.rect.height);

        //X轴的拖动边界
        float xMin = (bgRect.x - mapRect.x) / 2;
        float xMax = -xMin;

        //Y轴的拖动边界
        float yMin = (bgRect.y - mapRect.y) / 2;
        float yMax = -yMin;

        mBounds = new Vector4(xMin, xMax, yMin, yMax);
    }

    /// <summary>
    /// Clamps the target into the bounds and moves the background by its negative. With the bounds
    /// above, an area at x = 700 is clamped to 500, and the background moves to x = −500.
    /// </summary>
    public void CenterView(Vector3 playerAreaPos)
    {
        if (playerAreaPos.x > mBounds.x)
        {
            playerAreaPos.x = mBounds.x;
        }
        if (playerAreaPos.x < mBounds.y)
        {
            playerAreaPos.x = mBounds.y;
        }
        if (playerAreaPos.y > mBounds.z)
        {
            playerAreaPos.y = mBounds.z;
        }
        if (playerAreaPos.y < mBounds.w)
        {
            playerAreaPos.y = mBounds.w;
        }

        b_world_bg.transform.localPosition = new Vector3(-playerAreaPos.x,
                                                           -playerAreaPos.y,
                                                           0);
    }

    #endregion

    #region logic

    /// <summary>
    /// Ignored while travel is in progress. The button's parent carries the AreaItemData added in
    /// UpdateUI, and the previous selection's go-to button is hidden and its name style reset.
    /// </summary>
    public void OnClickArea(Button btn)
    {
        if (btn == null || mIsSwitchScene)
        {
            return;
        }

        AreaItemData item = btn.transform.parent.GetComponent<AreaItemData>();

        if (item == null)
        {
            return;
        }

        if (mSelectArea != null)
        {
            mSelectArea.gotoTrans.gameObject.SetActive(false);
            mSelectArea.nameNoSelect.gameObject.SetActive(true);
            mSelectArea.nameSelect.gameObject.SetActive(false);
           
        }

        mSelectArea = item;
        item.nameNoSelect.gameObject.SetActive(false);
        item.nameSelect.gameObject.SetActive(true);

        // The go-to button is shown only for areas other than the player's own, and it is greyed
        // when that area's transfer is not yet active.
        if (item.configData.AreaID != Proxy<WorldMapProxy>.Instance.GetPlayerAreaID())
        {
            item.gotoTrans.gameObject.SetActive(true);

            Image gotoImg = item.gotoTrans.GetComponent<Image>();
            if (!Proxy<WorldMapProxy>.Instance.IsAreaTransferActivite(item.configData.AreaID))
            {
                GlobalFunction.SetImgToGray(gotoImg);
            }
            else
            {
                GlobalFunction.SetImgGrayToNormal(gotoImg);
            }
        }

        UpdateAreaInfo(item.configData);
        
    }

    /// <summary>
    /// A locked transfer opens a one-button message box instead of travelling. With no player
    /// traveller, an error is logged and nothing happens. Otherwise the down animation starts the
    /// travel sequence.
    /// </summary>
    public void OnClickGoTo(Button btn)
    {
        if(btn == null)
        {
            return;
        }

        AreaItemData item = btn.transform.parent.GetComponent<AreaItemData>();

        if(item == null)
        {
            return;
        }

        if (!Proxy<WorldMapProxy>.Instance.IsAreaTransferActivite(item.configData.AreaID))
        {
            GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1180), 1, false, null, null,
             Singleton<CommonMsgConfig>.instance.GetString(69), string.Empty, null);
            return;
        }

        if (PVEManager.Instance.PlayerTraveller == null)
        {
            Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(1181));
            return;
        }

        PlayPlayerAnim("e_player_down");
    }

    /// <summary>
    /// For the up animation, the player image is first moved under the selected area's player_image
    /// anchor at its origin. The default isSwitchScene true makes Update drive the travel sequence.
    /// </summary>
    public void PlayPlayerAnim(string animName, bool isSwitchScene = true)
    {
        if(animName == "e_player_up")
        {
            mPlayerAnim.transform.parent = mSelectArea.playerPos;
            mPlayerAnim.transform.localPosition = Vector3.zero;
        }
        mPlayAnimName = animName;
        mPlayerAnim.Play(animName);
        mIsSwitchScene = isSwitchScene;
    }

    public void OnShowPlayArea()
    {
        CenterView(mPlayerArea.transform.localPosition);
    }

    public void OnClickClose()
    {
        GlobalFunction.ClosePanel(PanelName);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        PoolDelete();
    }

    #endregion

    #region pool

    /// <summary>
    /// Registers the trial icon template as the prefab of the ui_worldmap_area_item pool group that
    /// UpdateAreaInfo spawns from.
    /// </summary>
    private void PoolCreate()
    {
        m_trial_pool_group = PoolManager.PoolManager.groups.Create("ui_worldmap_area_item");
        m_trial_pool = new PrefabPool();
        m_trial_pool.logMessages = false;
        m_trial_pool.prefab = b_t_shilian_item.transform;
        m_trial_pool_group.CreatePool(m_trial_pool);
    }

    private void PoolDelete()
    {
        if (m_trial_pool_group != null)
        {
            m_trial_pool_group.Destroy();
        }
    }

    #endregion

    /// <summary>
    /// Attached at runtime to each matched map node, this holds the node's config and the child
    /// transforms the selection and travel code toggle.
    /// </summary>
    public class AreaItemData : MonoBehaviour
    {
        public AreaCfg configData;
        public Transform gotoTrans;
        public Transform nameSelect;
        public Transform nameNoSelect;
        public Transform playerPos;
    }

    public class shilian_item : MonoBehaviour
    {
        public Image b_shilian_icon;
    }
}
