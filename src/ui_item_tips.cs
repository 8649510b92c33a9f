/*
 * Shows a tooltip for one goods item. OnRefreshPanel takes a TipsInfo and may first raise the
 * content's sorting order and depth. It then fills the icon, quality border, name and detail from
 * the goods config and anchors the box at the given screen point, flipping its pivot by screen
 * half. Items with a Skin also load a model into b_partner_3d, which is removed when the panel is
 * destroyed.
 */
using UnityEngine;
using TDStruct;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.Rendering;

class ui_item_tips : BaseUIPanel
{
    public const string s_PanelName = "ui_item_tips";
    Transform b_reset_layer;
    Transform b_pos;

    YYRawImage b_icon;                        /** <color=#ff0000>技能icon</color>    */
    Image b_border;                          /** <color=#ff0000>icon边框</color>    */
    TextMeshProUGUI b_name;                           /** <color=#ff0000>技能1名字</color>    */
    TextMeshProUGUI b_desc1;                         /** <color=#ff0000>技能一描述，好像不要了</color>    */
    TextMeshProUGUI b_desc2;                         /** <color=#ff0000>技能二描述</color>    */
    Transform b_partner_3d;
    int m_goods_id = 0;
    public class TipsInfo
    {
        public int _id;                 //物品id   偏移只有在字典设置
        public Vector2 _pos;             //坐标  看需求改变精灵位置

        public int sorting_layer;       //层级
        public float z_pox;             //Z坐标
    }

    public ui_item_tips()
    {

    }

    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
        this.IsHaveBg = true;
    }

    //窗口数据初始化修改 (UI刷新)
    public override void OnRefreshPanel(object obj)
    {
        // obj is read as a TipsInfo. A non-zero sorting_layer enables the SortingGroup with that
        // order and sets local z from z_pox.
        TipsInfo _info = obj as TipsInfo;

        if (_info.sorting_layer != 0)
        {
            SortingGroup sorting = b_reset_layer.GetComponent<SortingGroup>();
            if (sorting != null)
            {
                sorting.enabled = true;
                sorting.sortingOrder = _info.sorting_layer;
            }
            Vector3 _layer_pos = b_reset_layer.localPosition;
            _layer_pos.z = _info.z_pox;
            b_reset_layer.localPosition = _layer_pos;
        }

        m_goods_id = _info._id;
        Goods _cfg = Singleton<GoodsConfig>.instance.Get(m_goods_id);
        if(_cfg == null)
        {
            // An unknown id returns before any text, icon or positioning changes.
            return;
        }

        //头像头像框 换背景刷新
        var _headboxBg = GlobalFunction.GetHeadQualityBg(_cfg.Quaily);
        GlobalFunction.ChangeSprite(b_border, _headboxBg);

        GlobalFunction.ChangeRawImage(b_icon, string.Format("item/{0}", _cfg.Icon));

        b_name.text = _cfg.Goods_name;
        b_desc1.text = string.Empty;
        b_desc2.text = _cfg.Detail;

        if(!string.IsNullOrEmpty(_cfg.Skin))
        {
            //在unity里覆盖冻结UI，会导致p_tips层级错位，改变方式显示
            Canvas cvs = this.gameObject.GetComponent<Canvas>();
            cvs.planeDistance = 50;
            Proxy<GameStoryProxy>.Instance.LoadGameObject(_cfg.Skin, load_call_back);
        }


        RectTransform _rt = b_pos.GetComponent<RectTransform>();
        // A tip right of screen centre pivots on its right edge so it opens leftward. On a
        // 1920-wide screen, x=1000 uses pivot (1, 0.4) and x=900 uses (-0.04, 0.4).
        if(_info._pos.x > Screen.width /2)
        {
            _rt.pivot = new Vector2(1, 0.4f);
        }
        else
        {
            _rt.pivot = new Vector2(-0.04f, 0.4f);
        }
        var _pos = _info._pos;
        Vector2 position = Vector2.zero;
        // The pixel point is converted into the parent rect's local space with the UI root camera
        // before being applied as the anchored position.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_rt.parent.transform as RectTransform, _pos, Main.UIRootCamera(), out position);
        _rt.anchoredPosition = position;
    }

    public override void OnDestroy()
    {
        DesotryRoleLihui();
        base.OnDestroy();
    }

    void load_call_back(string p_name, GameObject p_obj)
    {
        if (b_partner_3d == null)
        {
            GameObject.DestroyImmediate(p_obj);
            return;
        }
        // If a model is already parented, the newly loaded one is destroyed, so the container
        // holds at most one model.
        if (b_partner_3d.transform.childCount > 0)
        {
            GameObject.DestroyImmediate(p_obj);
            return;
        }
        this.b_partner_3d.gameObject.SetActive(true);
        ui_story.set_layer(p_obj, b_partner_3d.gameObject.layer);
        p_obj.transform.SetParent(b_partner_3d, false);
    }

    void DesotryRoleLihui()
    {
        // Removes only the first child, which load_call_back keeps as the sole model.
        if (b_partner_3d.transform.childCount > 0)
        {
            GameObject.DestroyImmediate(b_partner_3d.transform.GetChild(0).gameObject);
        }
    }
}
