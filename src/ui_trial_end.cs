/*
 * Shows the trial settlement screen. On each refresh it creates two pool groups, reads the
 * settlement info from CTrialManager, and spawns four score rows plus one row per reward, then
 * sets the total. Both the background button and the background click handler ask CTrialManager to
 * exit. The button also closes the panel by name. OnDestroy destroys both pool groups.
 */
using PoolManager;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 秘境结算界面
/// </summary>
class ui_trial_end : BaseUIPanel
{
    /// <summary>
    /// One score row: a label and its value.
    /// </summary>
    public class score_item : MonoBehaviour
    {
        public TMPro.TextMeshProUGUI	b_base;
        public TMPro.TextMeshProUGUI	b_score;
    }

	/// <summary>
	/// One reward row: icon, name and the score that reward gave.
	/// </summary>
	public class curio_item : MonoBehaviour
    {
        public YYRawImage b_icon;
        public TMPro.TextMeshProUGUI	b_name;
		public TMPro.TextMeshProUGUI	b_curio_score;
    }

	#region ComponetAndObj 
    Button              b_click_bg;

    GridLayoutGroup     b_score_Grid;
    GridLayoutGroup     b_curio_Grid;
	TMPro.TextMeshProUGUI				b_total_score;
    score_item			b_t_score_item;
	curio_item			b_t_curio_item;
		
	#endregion ComponetAndObj 

    #region Private Members
    PoolGroup           m_score_pool_group;
    PrefabPool          m_score_pool;

    PoolGroup           m_curio_pool_group;
    PrefabPool          m_curio_pool;
    #endregion Private Members

    public ui_trial_end() : base()
    {
    }


    public override void SetPanlAttribite()
    {
        PanelName = this.GetType().ToString();
    }

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_click_bg, OnClickButton);
    }

    private void OnClickButton()
    {
        // Closes the panel before requesting exit from the trial.
        GlobalFunction.ClosePanel(PanelName);
        Singleton<CTrialManager>.instance.RequestExit();
    }

    public override void OnRefreshPanel(object obj)
    {
        // PoolCreate must run first, because SetPanelData despawns and spawns from the groups it
        // assigns.
        PoolCreate();

        SetPanelData();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        PoolDelete();
    }

    void PoolCreate()
    {
        // Each group gets a fixed name and one PrefabPool whose prefab is the matching template
        // row.
        m_score_pool_group = PoolManager.PoolManager.groups.Create("score_item");
        m_score_pool = new PrefabPool();
        m_score_pool.logMessages = false;
        m_score_pool.prefab = b_t_score_item.transform;
        m_score_pool_group.CreatePool(m_score_pool);

		m_curio_pool_group = PoolManager.PoolManager.groups.Create("curio_item");
        m_curio_pool = new PrefabPool();
        m_curio_pool.logMessages = false;
        m_curio_pool.prefab = b_t_curio_item.transform;
        m_curio_pool_group.CreatePool(m_curio_pool);
    }

    void PoolDelete()
    {
        // Each group is checked for null because OnDestroy can run when no refresh created them.
        if(m_score_pool_group != null)
        {
            m_score_pool_group.Destroy();
        }

		if(m_curio_pool_group != null)
		{
			m_curio_pool_group.Destroy();
		}
    }

    void SetPanelData()
    {
        CTrialManager.CSettlementInfo info = Singleton<CTrialManager>.instance.GetSettlementInfo();

		// 积分详情
        m_score_pool_group.DespawnAll();
        // Builds exactly four rows. The index picks the message id for the label and the
        // settlement field for the value.
        for(int index = 0; index < 4; index++)
        {
            score_item item = m_score_pool_group.Spawn(b_t_score_item.transform, b_score_Grid.transform).GetComponent<score_item>();
            item.transform.SetParent(b_score_Grid.transform, false);
            switch(index)
            {
            case 0:
                {
                    // 基本
                    item.b_base.text = Singleton<CommonMsgConfig>.instance.GetString(188);
                    item.b_score.text = info.m_iScoreBase.ToString();
                }
                break;
            case 1:
                {
                    // 探索
                    item.b_base.text = Singleton<CommonMsgConfig>.instance.GetString(189);
                    item.b_score.text = info.m_iScoreExplore.ToString();
                }
                break;
            case 2:
                {
                    // 作战
                    item.b_base.text = Singleton<CommonMsgConfig>.instance.GetString(10001);
                    item.b_score.text = info.m_iScoreClearance.ToString();
                }
                break;
            case 3:
                {
                    // 存活
                    item.b_base.text = Singleton<CommonMsgConfig>.instance.GetString(10002);
                    // The survival row shows m_iRoleAlive as its value.
                    item.b_score.text = info.m_iRoleAlive.ToString();
                }
                break;
            default:
                {
                    // 积分
                    item.b_base.text = Singleton<CommonMsgConfig>.instance.GetString(1312);
                }
                break;
            }
        }
		// 收藏品
		m_curio_pool_group.DespawnAll();
		// Spawns one row per reward entry. If the reward type has no config, the row is still
		// spawned but its texts and icon are not set here.
		for(int index = 0; index < info.m_listRewards.Count; index++)
		 {
		 	curio_item item = m_curio_pool_group.Spawn(b_t_curio_item.transform, b_curio_Grid.transform).GetComponent<curio_item>();
            item.transform.SetParent(b_curio_Grid.transform, false);
			int type_id = info.m_listRewards[index].m_iID;
			// The reward's m_iID is a reward type id. Its config supplies the name and the shop
			// icon file name.
			TDStruct.TrialRewardType reward_data = Singleton<TrialRewardTypeConfig>.instance.GetRewardById(type_id);
			if(reward_data != null)
			{
				item.b_name.text = reward_data.Name;
				item.b_curio_score.text = info.m_listRewards[index].m_iScore.ToString();
				GlobalFunction.ChangeRawImage(item.b_icon,string.Format("item/{0}.png",reward_data.Icon_shop));
			}
		 }
		// 总积分
		b_total_score.text = info.m_iScoreTotal.ToString();
    }

    public override void OnClickBg()
    {
        // Runs the base background handling before requesting exit, matching OnClickButton.
        base.OnClickBg();
        Singleton<CTrialManager>.instance.RequestExit();
    }
}
