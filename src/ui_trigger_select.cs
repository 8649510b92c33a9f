/*
 * Shows a full-screen choice panel for a story conflict. The body names a scene-instance config
 * entry followed by trigger ids, and each trigger id becomes an option button labelled from the
 * config's comma-separated option text. The config also supplies the dialog line and a portrait
 * prefab, which is loaded asynchronously into the portrait holder. Picking an option fires that
 * trigger through TriggerProxy and closes the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using Assets.Game.Proxy;
using Assets.Game.Proxy.Player;

// 剧情触发 冲突选项
class ui_trigger_select : BaseUIPanel
{
    #region UI Components  
    private Transform b_lihui;          // 立绘
    private GridLayoutGroup b_grid;     // 选项组
    private Image b_dialog;
    private TextMeshProUGUI b_nameTxt;
    private TextMeshProUGUI b_dialogTxt;

    private optionItem b_t_optionItem;  // 选项模板

    #endregion

    public static void OpenPanel(Action<GameObject, System.Object> openedHandle = null, System.Object body = null)
    {
        string abname = "ui_trigger_select";
        OpenPanelMsg param = new OpenPanelMsg
        {
            Depth = 0,
            IsFullScreen = true,
            ABName = abname,
            PanelName = abname,
            OpenedHandle = openedHandle,
            Body = body,
            BgType = UIBG_TYPE.Dark,
            IsHaveRayCastBg = true,
            IsBgClickClose = false
        };
        GlobalFunction.OpenPanel(abname, param);
    }

    public override void SetPanlAttribite()
    {
        IsInStack = true;
        base.SetPanlAttribite();
    }

    public override void OnRefreshPanel(object obj)
    {
        // List<int> = info_Id | tri_Id | tri_Id ...
        var list = obj as List<int>;
        // The first element is the scene-instance id; the remaining elements are the trigger ids
        // to offer as options.
        TDStruct.SceneInstanceCfg data = Singleton<SceneInstanceConfig>.instance.GetInfoById(list[0]);
        // 冲突选项
        string[] options = data.ConflictOptionList.Split(',');
        // 创建选项item
        for (int i = 1; i < list.Count; i++)
        {
            // ConflictTriggerList and ConflictOptionList are read as parallel lists: a trigger's
            // position in the trigger list picks its label, so a trigger at index 2 gets the third
            // comma-separated option.
            int index = Array.IndexOf(data.ConflictTriggerList, list[i]);
            var item = Instantiate(b_t_optionItem);
            item.Init(list[i], options[index]);
            item.transform.SetParent(b_grid.transform, false);

            Utility.SetButtonEvent(item.GetComponent<Button>(), OnClickItem);
        }

        b_dialogTxt.text = data.ConflictDialog;
        // The dialog sits two orders above the panel canvas and the portrait one above it (see
        // OnLoadFinish), so with a panel order of 10 the portrait draws at 11, under the dialog at
        // 12.
        b_dialog.GetComponent<Canvas>().sortingOrder = GetComponent<Canvas>().sortingOrder + 2;

        ResourceManager.Instance.LoadPrefabGO(data.ConflictImage, data.ConflictImage, OnLoadFinish, OnLoadError);
    }

    ///<summary>
    /// 点击 冲突选项时触发
    /// </summary>
    private void OnClickItem(Button tar)
    {
        var tri_Id = tar.GetComponent<optionItem>().id;
        // A fixed info id of 1 is passed to the trigger check along with the chosen trigger id.
        var info_id = 1;

        // 触发
        Proxy<TriggerProxy>.Instance.CheckTrigger(tri_Id, TDStruct.TriggerType.Node, info_id);

        GlobalFunction.ClosePanel(PanelName);
    }

    private void OnLoadFinish(string name, GameObject obj)
    {
        ui_story.set_layer(obj, base.gameObject.layer);
        obj.transform.SetParent(b_lihui, false);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        obj.transform.localScale = Vector3.one;

        // The SortingGroup lets the prefab's renderers take part in canvas ordering at panel order
        // plus one, which places them under the dialog.
        var go = obj.AddComponent<UnityEngine.Rendering.SortingGroup>();
        go.sortingOrder = GetComponent<Canvas>().sortingOrder + 1;
    }

    private void OnLoadError(string err)
    {
        Debug.LogError(err);
    }

    // 选项组件
    public class optionItem : MonoBehaviour
    {
        public TextMeshProUGUI b_optionTxt;

        public int id;      // 触发称id
        public void Init (int id, string context)
        {
            this.id = id;
            b_optionTxt.text = context;
        }
    }
    
}
