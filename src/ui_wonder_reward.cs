/*
 * Fills a panel describing one wonderland key. The panel argument is an instance config id, and
 * the config's InstanceParam is read as a KeyType. That key type selects a large icon sprite and a
 * name string and a description string from the common message table.
 */
using Game;
using Game.Wonderland;
using TDStruct;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

class ui_wonder_reward : BaseUIPanel
{
    #region widget
    
    [SerializeField]
    private Image b_icon;
    
    [SerializeField]
    private TextMeshProUGUI b_name1;
    
    [SerializeField]
    private TextMeshProUGUI b_desc2;
    #endregion

    #region system

    public override void SetPanlAttribite()
    {
        PanelName = GetType().ToString();
        IsHaveBg = true;
    }

    public override void OnRefreshPanel(object obj)
    {
        // Unboxing requires obj to be a boxed int; any other type or null throws here.
        int value = (int)obj;

        WonderlandInstanceCfg config = Singleton<WonderlandInstanceConfig>.instance.GetInstanceCfg(value);

        // When no config matches the id, the method returns before touching any widget, so the
        // panel keeps its previous icon and text.
        if (config == null)
        {
            return;
        }

        string name_str1 = string.Empty;
        string name_str2 = string.Empty;
        string desc_str2 = string.Empty;

        // Each of the five key types sets an icon name and two message ids, the lower id for the
        // name and the higher for the description. Any other value leaves all three strings empty,
        // and the empty values are still applied below.
        switch (((KeyType) config.InstanceParam))
        {
            case KeyType.Gold:
                name_str1 = "ui_mijing_jiemian_icon_da_jin";
                name_str2 = Singleton<CommonMsgConfig>.instance.GetString(1353);
                desc_str2 = Singleton<CommonMsgConfig>.instance.GetString(1358);
                break;
            case KeyType.Wood:
                name_str1 = "ui_mijing_jiemian_icon_da_mu";
                name_str2 = Singleton<CommonMsgConfig>.instance.GetString(1354);
                desc_str2 = Singleton<CommonMsgConfig>.instance.GetString(1359);
                break;
            case KeyType.Water:
                name_str1 = "ui_mijing_jiemian_icon_da_shui";
                name_str2 = Singleton<CommonMsgConfig>.instance.GetString(1355);
                desc_str2 = Singleton<CommonMsgConfig>.instance.GetString(1360);
                break;
            case KeyType.Fire:
                name_str1 = "ui_mijing_jiemian_icon_da_huo";
                name_str2 = Singleton<CommonMsgConfig>.instance.GetString(1356);
                desc_str2 = Singleton<CommonMsgConfig>.instance.GetString(1361);
                break;
            case KeyType.Soil:
                name_str1 = "ui_mijing_jiemian_icon_da_tu";
                name_str2 = Singleton<CommonMsgConfig>.instance.GetString(1357);
                desc_str2 = Singleton<CommonMsgConfig>.instance.GetString(1362);
                break;
        }
        
        GlobalFunction.ChangeSprite(b_icon, name_str1);
        b_name1.text = name_str2;
        b_desc2.text = desc_str2;
    }
    #endregion
}
