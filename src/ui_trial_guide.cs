/*
 * Shows a paged image guide. OnRefreshPanel reads a GuideType, which picks three image names for
 * E_Trial and two otherwise, and one pooled item per image is spawned into a grid that starts
 * centered on page 0. The page index m_index changes through the arrow buttons, which move a
 * CenterOnChild component on the grid's grandparent, and through that component's onCenter event,
 * which OnSkinSelect handles. SetButtonState then shows the arrows and the confirm button, and
 * confirm closes the panel.
 */
using PoolManager;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

internal class ui_trial_guide : BaseUIPanel
{
    public enum GuideType
    {
        E_Trial = 1,
        E_WonderLand = 2
    }

    public class guide_item : MonoBehaviour
    {
        public YYRawImage b_guide;

        /// <summary>
        /// Page index that OnSkinSelect reads from the centered object.
        /// </summary>
        public int m_item_index;
    }

    private GridLayoutGroup b_guide_Grid;
    private Button b_rightArrow;
    private Button b_leftArrow;
    private Button b_confirm;

    private guide_item b_t_guide_item;

    private int m_index;
    private int m_all_num;
    private GuideType m_type;

    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_rightArrow, OnClickRight);
        Utility.AddButtonEvent(b_leftArrow, OnClickLeft);
        Utility.AddButtonEvent(b_confirm, OnClickConfirm);
    }

    public override void OnRefreshPanel(object obj)
    {
        // obj is unboxed as GuideType; any value other than E_Trial gets the second image set.
        m_type = (GuideType)obj;
        PoolCreate();
        SetPanelData();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        PoolDelete();
    }


    PoolManager.PoolGroup m_trial_guide_pool_group;
    PoolManager.PrefabPool m_trial_guide_pool;
    private void PoolCreate()
    {
        m_trial_guide_pool_group = PoolManager.PoolManager.groups.Create("trial_guide_item");
        m_trial_guide_pool = new PoolManager.PrefabPool();
        m_trial_guide_pool.logMessages = false;
        m_trial_guide_pool.prefab = b_t_guide_item.transform;
        m_trial_guide_pool_group.CreatePool(m_trial_guide_pool);
    }

    private void PoolDelete()
    {
        if (m_trial_guide_pool_group != null)
        {
            m_trial_guide_pool_group.Destroy();
        }
    }

    private void SetPanelData()
    {
        List<string> imgNameList = new List<string>();
        if(m_type == GuideType.E_Trial)
        {
            imgNameList.Add("ui_yindao_shilian1");
            imgNameList.Add("ui_yindao_shilian2");
            imgNameList.Add("ui_yindao_shilian3");
        }
        else
        {
            imgNameList.Add("ui_yindao_mijing1");
            imgNameList.Add("ui_yindao_mijing3");
        }

        // Page count used for the bounds in the arrow handlers and SetButtonState.
        m_all_num = imgNameList.Count;
        m_trial_guide_pool_group.DespawnAll();
        for (int i = 0; i < imgNameList.Count; i++)
        {
            GameObject go = m_trial_guide_pool_group.Spawn(b_t_guide_item.transform, b_guide_Grid.transform).gameObject;
            guide_item gi = go.GetComponent<guide_item>();
            gi.transform.SetParent(b_guide_Grid.transform, false);
            GlobalFunction.ChangeRawImage(gi.b_guide, string.Format("bg/{0}.png", imgNameList[i]), false, false);
            // Stores the spawn order so a centered item maps back to its page.
            gi.m_item_index = i;
        }
        SetCenterOnChild(0);

        CenterOnChild coc = b_guide_Grid.transform.parent.parent.GetComponent<CenterOnChild>();
        if (coc != null)
        {
            // Centering by dragging reports back through OnSkinSelect and updates m_index.
            coc.onCenter += OnSkinSelect;
        }
        SetButtonState();
    }

    private void OnClickConfirm()
    {
        GlobalFunction.ClosePanel(this.PanelName);
    }

    private void OnClickClose()
    {
        if (m_index == (m_all_num - 1))
        {
            GlobalFunction.ClosePanel(this.PanelName);
        }
        else
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1318));
        }
    }

    /// <summary>
    /// At the first page this only refreshes the buttons. If CenterOnChild is missing, m_index
    /// stays unchanged.
    /// </summary>
    private void OnClickLeft()
    {
        if (m_index <= 0)
        {
            SetButtonState();
            return;
        }
        CenterOnChild coc = b_guide_Grid.transform.parent.parent.GetComponent<CenterOnChild>();
        if (coc != null)
        {
            m_index--;
            coc.SetCenterIndex(m_index);
            SetButtonState();
        }
    }

    /// <summary>
    /// Mirrors OnClickLeft, bounded by the last page, m_all_num - 1.
    /// </summary>
    private void OnClickRight()
    {
        if (m_index >= (m_all_num - 1))
        {
            SetButtonState();
            return;
        }
        CenterOnChild coc = b_guide_Grid.transform.parent.parent.GetComponent<CenterOnChild>();
        if (coc != null)
        {
            m_index++;
            coc.SetCenterIndex(m_index);
            SetButtonState();
        }
    }

    private void OnSkinSelect(GameObject p_obj)
    {
        if (p_obj == null) return;
        guide_item gi = p_obj.GetComponent<guide_item>();
        if (gi == null) return;
        m_index = gi.m_item_index;
        SetButtonState();
    }

    /// <summary>
    /// With 3 pages, index 1 shows both arrows and no confirm, and index 2 shows the left arrow and
    /// confirm.
    /// </summary>
    private void SetButtonState()
    {
        b_leftArrow.gameObject.SetActive(m_index > 0);
        b_rightArrow.gameObject.SetActive(m_index < (m_all_num - 1));
        b_confirm.gameObject.SetActive(m_index == (m_all_num - 1));
    }

    /// <summary>
    /// Disables the component while center_index is set, then enables it again.
    /// </summary>
    private void SetCenterOnChild(int p_center_index)
    {
        CenterOnChild coc = b_guide_Grid.transform.parent.parent.GetComponent<CenterOnChild>();
        if (coc != null)
        {
            coc.enabled = false;
            coc.center_index = p_center_index;
            coc.enabled = true;
        }
    }
}
