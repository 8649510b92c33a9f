/*
 * Shows the current actor's skins as a centering strip of pooled cards, lists the selected skin's
 * positive attributes, and offers equip or go-to-get buttons depending on ownership. DoStart wires
 * the buttons and the strip's onCenter event and creates both pool groups, so it must run before
 * ResetPanelState, whose SetPanelData spawns from those pools. SetPanelData highlights, centers on
 * and describes the skin held in Cur_choose_skin. Picking a card by click or by the strip
 * centering on it only changes that id and sends role_update; the cards are redrawn only when
 * ResetPanelState runs again. DoDestory destroys both pool groups.
 */
using PoolManager;
using System.Collections.Generic;
using TDStruct;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

class ui_role_skin : BaseUIPanel
{
    /// <summary>
    /// _skin_id and _index are set on each spawn so the click and centering handlers can map a card
    /// back to its skin and its place in the strip.
    /// </summary>
    public class skin_item : MonoBehaviour
    {
        public Image b_hb_bg;
        public YYRawImage b_hb_icon;
        public Image b_hb_bk;
        public Image b_hb_choose;
        public Image b_lock;
        public TextMeshProUGUI b_not_get;
        public TextMeshProUGUI b_get_type;

        public Button b_click;

        public int _skin_id;
        public int _index;
    }

    public class info_item : MonoBehaviour
    {
        public TextMeshProUGUI b_info;
    }

    private Image b_title;
    private Image b_have_type;
    private TextMeshProUGUI b_have_num;
    private Transform b_skin_info;         //皮肤属性
    private TextMeshProUGUI b_skin_desc;
    private GridLayoutGroup b_info_Grid;
    private Transform b_no;                
    private GridLayoutGroup b_skin_Grid;   //皮肤列表
    private Image b_gettips;               //没有此皮肤
    private TextMeshProUGUI b_gettips_desc;
    private Button b_buy;                  //开启
    private YYRawImage b_cost_type;        //没有皮肤消耗类型
    private TextMeshProUGUI b_cost_num;
    private Button b_equip;                //更换
    private TextMeshProUGUI b_have;        //显示已拥有
    private Button b_go;                   //去获得            

    private skin_item b_t_skin_item;       //预设
    private info_item b_t_info_item;

    private int m_cur_choose_skin;         //当前选择的皮肤id
    private int m_cur_major_id;            //当前显示的角色id
    /// <summary>
    /// SetPanelData highlights, centers on and describes the skin with this id.
    /// </summary>
    public int Cur_choose_skin { get => m_cur_choose_skin; set => m_cur_choose_skin = value; }
    public int Cur_major_id { get => m_cur_major_id; set => m_cur_major_id = value; }

    private PoolGroup m_awake_info_pool_group;
    private PrefabPool m_awake_info_pool;
    private PoolGroup m_awake_skin_pool_group;
    private PrefabPool m_awake_skin_pool;
    //入口
    public void DoStart()
    {
        AddComponentEventsNormal();
        RegNotifacationAndHandler();
        PoolLogic();
    }

    public void ResetPanelState()
    {
        SetPanelData();
    }

    private void AddComponentEventsNormal()
    {
        Utility.SetButtonEvent(b_equip, OnClickChangeSkin);  //切换皮肤
        Utility.SetButtonEvent(b_go, OnClickJump);          //跳转

        if (b_skin_Grid != null)
        {
            // The CenterOnChild component sits two levels above the grid; its onCenter event hands
            // OnSkinSelect a GameObject, so scrolling a card to the center selects it the same way
            // a click does.
            CenterOnChild l_center_onchild = b_skin_Grid.transform.parent.parent.GetComponent<CenterOnChild>();
            if (l_center_onchild != null)
            {
                l_center_onchild.onCenter += OnSkinSelect;
            }
        }
    }

    public void DoDestory()
    {
        RemoveNotifacation();
        PoolDelete();
    }

    private void SetCenterOnChild(int p_center_index)
    {
        CenterOnChild l_center_onchild = b_skin_Grid.transform.parent.parent.GetComponent<CenterOnChild>();
        if (l_center_onchild != null)
        {
            l_center_onchild.enabled = false;
            l_center_onchild.center_index = p_center_index;
            l_center_onchild.enabled = true;
        }
    }

    #region 通知

    public void RegNotifacation()
    {
    }

    public void RemoveNotifacation()
    {
    }

    /// <summary>
    /// Rebuilds the whole panel from current player and config data.
    /// </summary>
    private void OnSkinRefresh(INotification p_noti)
    {
        ResetPanelState();
    }
    #endregion
    /// <summary>
    /// 储存池逻辑
    /// </summary>
    private void PoolLogic()
    {
        // Skin cards and attribute rows use separate groups so each list can be despawned and
        // rebuilt on its own.
        m_awake_skin_pool_group = PoolManager.PoolManager.groups.Create("role_skin1");
        m_awake_skin_pool = new PrefabPool();
        m_awake_skin_pool.logMessages = false;
        m_awake_skin_pool.prefab = b_t_skin_item.transform;
        m_awake_skin_pool_group.CreatePool(m_awake_skin_pool);

        m_awake_info_pool_group = PoolManager.PoolManager.groups.Create("role_skin2");
        m_awake_info_pool = new PrefabPool();
        m_awake_info_pool.logMessages = false;
        m_awake_info_pool.prefab = b_t_info_item.transform;
        m_awake_info_pool_group.CreatePool(m_awake_info_pool);
    }
    private void PoolDelete()
    {
        if (m_awake_skin_pool_group != null)
        {
            m_awake_skin_pool_group.Destroy();
        }

        if (m_awake_info_pool_group != null)
        {
            m_awake_info_pool_group.Destroy();
        }
    }

    private void SetPanelData()
    {
        // Skins are taken for the current actor id, not for Cur_major_id.
        int l_cfg_id = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId;   //当前角色
        int l_skin_id = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.cur_skin_id;  //当前使用皮肤
        List<MajorSkin> l_SkinInfos = Singleton<ActorSkinConfig>.instance.GetAll(l_cfg_id);
        if (l_SkinInfos == null)
        {
            return;
        }
        // Orders by Get_type, then by Major_id; for example (type 2, major 5), (1, 7), (1, 3)
        // become (1, 3), (1, 7), (2, 5).
        l_SkinInfos.Sort((a, b) =>
        {
            if (a.Get_type == b.Get_type)
            {
                return a.Major_id - b.Major_id;
            }
            return a.Get_type - b.Get_type;
        });

        // Stays 0 when no skin matches the chosen id, so the strip then centers on the first card.
        int l_center_index = 0;
        //生成皮肤列表
        m_awake_skin_pool_group.DespawnAll();
        for (int i = 0; i < l_SkinInfos.Count; i++)
        {
            skin_item l_skin_item = m_awake_skin_pool_group.Spawn(b_t_skin_item.transform, b_skin_Grid.transform).GetComponent<skin_item>();
            l_skin_item.transform.SetParent(b_skin_Grid.transform, false);
            // Moving each card to the end keeps sibling order equal to the sorted order, which
            // _index and centering rely on.
            l_skin_item.transform.SetAsLastSibling();
            bool l_is_have = GetHaveSkin(l_cfg_id, l_SkinInfos[i].Skin_id); //已拥有皮肤
            // Ownership is the only per-card input to the background, frame and icon calls and to
            // the lock; all cards use quality 1.
            GlobalFunction.ChangeSprite(l_skin_item.b_hb_bg, GlobalFunction.GetQualityBg(1), null, !l_is_have);
            GlobalFunction.ChangeSprite(l_skin_item.b_hb_bk, GlobalFunction.GetHeadQualityBg(1), null, !l_is_have);
            GlobalFunction.ChangeRawImage(l_skin_item.b_hb_icon, "lihui/" + l_SkinInfos[i].Imagehalf + ".png", !l_is_have, false); //皮肤小图标
            l_skin_item.b_hb_choose.gameObject.SetActive(l_SkinInfos[i].Skin_id == m_cur_choose_skin); //选择图片
            l_skin_item.b_lock.gameObject.SetActive(!l_is_have);
            l_skin_item.b_get_type.text = GetSkinFrom(l_SkinInfos[i].Get_type);

            // The chosen skin's position becomes the index the strip is centered on.
            if (l_SkinInfos[i].Skin_id == m_cur_choose_skin)
            {
                l_center_index = i;
            }

            l_skin_item._skin_id = l_SkinInfos[i].Skin_id;
            l_skin_item._index = i;
            Utility.SetButtonEvent(l_skin_item.b_click, OnClickSkinItem);
        }

        SetCenterOnChild(l_center_index);

        //皮肤属性
        List<string> l_skin_attr = GetSkinAttrList(m_cur_choose_skin);
        m_awake_info_pool_group.DespawnAll();
        for (int i = 0; i < l_skin_attr.Count; i++)
        {
            info_item l_item = m_awake_info_pool_group.Spawn(b_t_info_item.transform, b_info_Grid.transform).GetComponent<info_item>();
            l_item.transform.SetParent(b_info_Grid.transform, false);
            l_item.transform.SetAsLastSibling();
            l_item.b_info.text = l_skin_attr[i];
        }
        // The no-attributes placeholder shows only when the list is empty.
        b_no.gameObject.SetActive(l_skin_attr.Count == 0);

        // Equip shows for an owned skin that is not being worn, the owned label for the one being
        // worn, and go-to-get only for unowned skins; for example, choosing owned skin 12 while
        // wearing 10 shows only b_equip.
        bool l_is_have_skin = GetHaveSkin(l_cfg_id, m_cur_choose_skin);
        b_equip.gameObject.SetActive(l_is_have_skin && m_cur_choose_skin != l_skin_id);
        b_have.gameObject.SetActive(l_is_have_skin && m_cur_choose_skin == l_skin_id);

        MajorSkin l_info = Singleton<ActorSkinConfig>.instance.Get(m_cur_choose_skin);
        // Message 1286 is followed by the source text, which is empty for get types other than 1
        // and 2.
        b_gettips_desc.text = Singleton<CommonMsgConfig>.instance.GetString(1286) + GetSkinFrom(l_info.Get_type);
        b_go.gameObject.SetActive(!l_is_have_skin);

        b_skin_desc.text = l_info.Desc;
    }

    /// <summary>
    /// 是否拥有皮肤
    /// </summary>
    /// <param name="skin_id"></param>
    /// <returns></returns>
    public static bool GetHaveSkin(int p_cfg_id, int skin_id)
    {
        // A null skin list for the actor counts as not owning the skin.
        List<int> l_skins = Proxy<PlayerProxy>.Instance.GetMajorSkinList(p_cfg_id);
        if (l_skins == null)
        {
            return false;
        }
        return l_skins.Contains(skin_id);
    }

    /// <summary>
    /// 皮肤获得来源
    /// </summary>
    /// <param name="p_type"></param>
    private string GetSkinFrom(int p_type)
    {
        // Only get types 1 and 2 have text; any other value returns an empty string.
        switch (p_type)
        {
            case 1:
                return Singleton<CommonMsgConfig>.instance.GetString(1287);
            case 2:
                return Singleton<CommonMsgConfig>.instance.GetString(1288);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 获得皮肤属性
    /// </summary>
    /// <returns></returns>
    public static List<string> GetSkinAttrList(int p_skin_id)
    {
        List<string> l_lists = new List<string>();
        //皮肤属性
        var l_attr = Assets.Game.Proxy.Player.ActorInfo.GetSkinAttrib(p_skin_id);
        if (l_attr == null)
        {
            return l_lists;
        }
        Dictionary<NetProtocal.e_attr_type, System.Func<double>> l_dic = l_attr.GetAttrDic();
        if (l_dic != null)
        {
            foreach (var l_kv in l_dic)
            {
                // Each entry holds a function, so the value is computed here when it is read.
                double l_value = l_kv.Value();
                if (l_value > 0)
                {
                    string l_str = Assets.Game.Proxy.Player.BaseAttribInfo.typeNameDic[l_kv.Key] + "  " + ui_role.GetAttrPercentage(l_kv.Key, (int)l_value);
                    l_lists.Add(l_str);
                }
            }
        }
        return l_lists;
    }

    private void OnClickSkinItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        // The click comes from the card's button, so the skin_item is looked up on its parent.
        skin_item l_item = p_bt.transform.parent.GetComponent<skin_item>();
        if (l_item == null)
        {
            return;
        }
        //已选中
        if (l_item._skin_id == m_cur_choose_skin)
        {
            return;
        }
        //定位到点击处
        CenterOnChild l_center_onchild = b_skin_Grid.transform.parent.parent.GetComponent<CenterOnChild>();
        if (l_center_onchild != null)
        {
            l_center_onchild.SetCenterIndex(l_item._index);
        }
        // The chosen id changes after the strip is asked to center; role_update is sent so
        // listeners can redraw, and nothing here rebuilds the cards.
        m_cur_choose_skin = l_item._skin_id; //选中
        GlobalFunction.SendNotification(ENotificationIDs.role_update);
    }

    private void OnSkinSelect(GameObject p_obj)
    {
        if (p_obj == null)
        {
            return;
        }
        // p_obj is the centered card itself, so the skin_item is read from it directly rather than
        // from a parent.
        skin_item l_item = p_obj.GetComponent<skin_item>();
        if (l_item == null)
        {
            return;
        }
        //已选中
        if (l_item._skin_id == m_cur_choose_skin)
        {
            return;
        }

        m_cur_choose_skin = l_item._skin_id; //选中
        GlobalFunction.SendNotification(ENotificationIDs.role_update);
    }

    private void OnClickChangeSkin()
    {
        // A zero id is ignored, as is a skin the current actor does not own, so only owned skins
        // are sent to c2s_major_switch_skin.
        if (m_cur_choose_skin == 0)
        {
            return;
        }
        int l_cfg_id = Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorId;
        bool l_have = GetHaveSkin(l_cfg_id, m_cur_choose_skin);
        if (!l_have)
        {
            return;
        }
        Proxy<PlayerProxy>.Instance.c2s_major_switch_skin(m_cur_choose_skin);
    }

    private void OnClickJump()
    {
        // Sends the chosen skin id to the skin shop jump; the button that triggers this is shown
        // only for unowned skins.
        Singleton<UIJumpManager>.instance.UIJump(UIJumpType.e_shop_skin, m_cur_choose_skin);
    }
}
