/*
 * Shows a grid of role cards built from pooled copies of a template item and reacts to clicks on
 * them. The refresh argument picks the mode: with no argument it lists every configured role,
 * marks the current one and calls c2s_major_switch on a click. With a CRoleList it lists only the
 * given ids, marks the chosen one, passes the clicked id to the caller's callback and closes.
 * OnRefreshPanel creates the pool group that DoSetData spawns from, so it has to run first, and a
 * role-change-success notification rebuilds the grid. Closing destroys the pool group and, in the
 * default mode, calls SubRedPoint for the role red point.
 */
using Assets.Game.Proxy.Player;
using PoolManager;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 角色更换
/// </summary>
class ui_role_change : BaseUIPanel
{
    /// <summary>
    /// Per-card view components wired on the template; m_major_id is filled by DoSetData so
    /// OnClickItem can tell which role a card stands for.
    /// </summary>
    public class role_item : MonoBehaviour
    {
        public YYRawImage b_icon;
        public Image b_choose;
        public YYRawImage b_name;
        public Image b_fight;
        public Button b_item;
        public Image b_red_point;
        public int m_major_id;
    }

    /// <summary>
    /// Argument for the selection mode: _ids gives the roles to show in order, _choose_id marks the
    /// chosen one, _call_back receives the clicked id, and a nonzero _index is written into the z
    /// of b_item's local position.
    /// </summary>
    public class CRoleList
    {
        public List<int> _ids;
        public int _choose_id;
        public bool _show_choose;        //显示选择
        public UnityAction<int> _call_back;
        public int _index;
    }

    public enum CRoleType
    {
        E_Defult = 0,
        E_ChangeRole = 1, //更换
    }

    private CRoleType m_role_type;   //类型
    private CRoleList m_role_data;   //详细数据

    Transform b_item;
    Button b_back;
    GridLayoutGroup b_choose_Grid;
    role_item b_t_role_item;


    PoolGroup m_role_pool_group;
    PrefabPool m_role_pool;
    int m_choose_role_id;
    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
    }
    public override void RegNotifacationAndHandler()
    {
        RegNotifacationAndHandler(ENotificationIDs.role_change_success, OnRoleChangeSuccess);
    }
    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_back, OnClickBack);
    }
    public override void OnRefreshPanel(object obj)
    {
        // Sent with true here and with false in OnDestroy, so the two calls bracket the panel's
        // lifetime.
        GlobalFunction.SendNotification(ENotificationIDs.battle_block_click, true);
        if (obj == null)  //默认选择页面
        {
            m_role_type = CRoleType.E_Defult;
        }
        else  //选择其他页面
        {
            m_role_type = CRoleType.E_ChangeRole;
            m_role_data = obj as CRoleList;
            // An _index of 0 leaves b_item where it is; for example, _index 3 sets its local z to
            // 3.
            if (m_role_data != null && m_role_data._index != 0)
            {
                Vector3 l_position = b_item.localPosition;
                l_position.z = m_role_data._index;
                b_item.localPosition = l_position;
            }
        }

        // DoSetData spawns every card from this group, so it must exist before the call below;
        // OnDestroy destroys it.
        m_role_pool_group = PoolManager.PoolManager.groups.Create("role_change_item");
        m_role_pool = new PrefabPool();
        m_role_pool.logMessages = false;
        m_role_pool.prefab = b_t_role_item.transform;
        m_role_pool_group.CreatePool(m_role_pool);
        DoSetData();
    }
    public override void OnDestroy()
    {
        // Only the default mode shows red points on cards, so only that mode clears the role red
        // point on close.
        if (m_role_type == CRoleType.E_Defult)
        {
            Proxy<RedPointProxy>.Instance.SubRedPoint(RedPointEnum.e_role, 0);
        }
        GlobalFunction.SendNotification(ENotificationIDs.battle_block_click, false);
        base.OnDestroy();
        if (m_role_pool_group != null)
        {
            m_role_pool_group.Destroy();
        }
    }
    /// <summary>
    /// 角色切换成功
    /// </summary>
    /// <param name="notification"></param>
    private void OnRoleChangeSuccess(INotification notification)
    {
        //提示
        GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(151));
        // Rebuilding moves the choose and fight marks to the role that is now current.
        DoSetData();
        GlobalFunction.SendNotification(ENotificationIDs.role_update);
    }

    private void OnClickBack()
    {
        GlobalFunction.ClosePanel(PanelName);
    }

    void OnClickItem(Button p_bt)
    {
        if (p_bt == null)
        {
            return;
        }
        // The button is a child of the card, so the role_item is looked up on its parent.
        role_item l_item = p_bt.transform.parent.GetComponent<role_item>();
        if (l_item == null)
        {
            return;
        }

        if (m_role_type == CRoleType.E_Defult) //默认切换页面
        {
            // Clicking the role already in use does nothing.
            if (l_item.m_major_id == Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.id) //当前角色
            {
                return;
            }
            // A null actor info shows message 152 and stops before any switch is requested.
            ActorInfo l_info = Proxy<PlayerProxy>.Instance.GetActorInfo(l_item.m_major_id);
            if (l_info == null)
            {
                GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(152));
                return;
            }
            m_choose_role_id = l_item.m_major_id;
            Proxy<PlayerProxy>.Instance.c2s_major_switch(m_choose_role_id);
            AudioManager.Instance.PlayAudio(AudioManager.AudioType.eCommon, l_info.Cfg.Audio_name, AudioManager.AudioSpaceType.e2D, AudioManager.AudioCreateType.eOnly);
            // Only the card's red point is hidden here; the proxy's red point state is left to
            // OnDestroy.
            if (l_item.b_red_point.gameObject.activeSelf)
            {
                l_item.b_red_point.gameObject.SetActive(false);
            }
        }
        else if (m_role_type == CRoleType.E_ChangeRole && m_role_data != null) //选择页面
        {
            // The pick is written back into the caller's CRoleList before the callback, so that
            // object holds the new choice too.
            m_role_data._choose_id = l_item.m_major_id;  //设置
            m_role_data._call_back(l_item.m_major_id);  //回调
            //关闭
            GlobalFunction.ClosePanel(PanelName);
            return;
        }
    }

    private void DoSetData()
    {
        // Returns every card from the previous build to the pool first, so a rebuild does not add
        // duplicate cards.
        m_role_pool_group.DespawnAll();
        List<TDStruct.Major> l_Info = GetMajorList();
        for (int i = 0; i < l_Info.Count; i++)  //角色
        {
            role_item l_item = m_role_pool_group.Spawn(b_t_role_item.transform, b_choose_Grid.transform).GetComponent<role_item>();
            // Passing false keeps the card's local layout values instead of its world position, so
            // the grid can place it.
            l_item.transform.SetParent(b_choose_Grid.transform, false);

            var l_skinInfo = Singleton<ActorSkinConfig>.instance.Get(l_Info[i].Skin_id);

            if (m_role_type == CRoleType.E_Defult)
            {
                l_item.b_choose.gameObject.SetActive(l_Info[i].Major_id == Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.id);  //设置当前角色显示    
                l_item.b_fight.gameObject.SetActive(l_Info[i].Major_id == Proxy<PlayerProxy>.Instance.PlayerInfo.CurActorInfo.id); //设置当前角色出战标志
                l_item.b_red_point.gameObject.SetActive(Proxy<RedPointProxy>.Instance.IsRed(RedPointEnum.e_role, l_Info[i].Major_id));
            }
            else if (m_role_type == CRoleType.E_ChangeRole && m_role_data != null)
            {
                l_item.b_choose.gameObject.SetActive(false);
                // b_choose appears only when _show_choose is set, while b_fight always marks
                // _choose_id.
                if (m_role_data._show_choose)
                {
                    l_item.b_choose.gameObject.SetActive(l_Info[i].Major_id == m_role_data._choose_id);       //选中的角色
                }
                l_item.b_fight.gameObject.SetActive(l_Info[i].Major_id == m_role_data._choose_id); //当前角色出战标志       
            }

            // Roles the player does not own get a placeholder portrait and a hidden name image.
            if (IsHaveMajor(l_Info[i].Major_id) == true)
            {
                GlobalFunction.ChangeRawImage(l_item.b_icon, "lihui/" + l_skinInfo.Imagehalf + ".png", false, false);  //显示头像
                l_item.b_name.gameObject.SetActive(true);
                GlobalFunction.ChangeRawImage(l_item.b_name, "rolename/" + l_Info[i].Name_icon + ".png", false, true); //显示名称
            }
            else
            {
                GlobalFunction.ChangeRawImage(l_item.b_icon, "lihui/ui_image_change5.png", false, false); //不显示头像
                l_item.b_name.gameObject.SetActive(false);
            }

            // The id and click handler are set on every spawn so a reused card never keeps the id
            // of the role it showed before.
            l_item.m_major_id = l_Info[i].Major_id;
            Utility.SetButtonEvent(l_item.b_item, OnClickItem);
        }
    }

    /// <summary>
    /// Linear search of the player's owned actor list for the id.
    /// </summary>
    private bool IsHaveMajor(int p_id)
    {
        List<ActorInfo> l_lists = Proxy<PlayerProxy>.Instance.PlayerInfo.actorList;
        for (int i = 0; i < l_lists.Count; i++)
        {
            if (l_lists[i].id == p_id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Default mode takes all configured roles; selection mode maps each id in _ids to its config
    /// entry in the given order; any other case yields an empty list and so an empty grid.
    /// </summary>
    List<TDStruct.Major> GetMajorList()
    {
        List<TDStruct.Major> l_Info = new List<TDStruct.Major>();
        if (m_role_type == CRoleType.E_Defult)
        {
            l_Info.AddRange(Singleton<ActorConfig>.instance.GetAll());
        }
        else if (m_role_type == CRoleType.E_ChangeRole && m_role_data != null)
        {
            for (int i = 0; i < m_role_data._ids.Count; i++)
            {
                l_Info.Add(Singleton<ActorConfig>.instance.Get(m_role_data._ids[i]));
            }
        }
        return l_Info;
    }
}
