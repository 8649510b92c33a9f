/*
 * Keeps the player's branch (side) quests and the quest-only goods and partners they grant, and
 * keeps that state in step with local SQLite storage and the game server. Quests live in a
 * dictionary keyed by quest id and the extra records in a list keyed by type and id; both are
 * created in Init, so Init must run before any other member is used. Taking a quest runs through
 * GetBranchTask, an optional pre-story, a confirm box and a condition check. Finishing runs
 * through FinishBranchTask, a closing story and RemoveBranchTask, which pays rewards and chains
 * the next quest. Changed entries are marked through _verson, sent by UpToServer, and unmarked
 * when the server acknowledges them.
 */
using Assets.Game.Proxy.Player;
using Battle;
using Game.Graph;
using Game.MiniGame;
using Game.PVE;
using NetProtocal;
using System.Collections.Generic;
using TDStruct;
using UnityEngine;


class BranchTaskProxy : Proxy<BranchTaskProxy>
{       
    /// <summary>
    /// Quests the player has taken, keyed by quest id. Finished quests stay here with state
    /// e_finished, which is how IsFinsihBranchTask can answer for them later.
    /// </summary>
    public Dictionary<int, BranchTaskStuct.BranchTaskMain> _cur_branch_task;
    /// <summary>
    /// Quest-granted goods and partners, each found by the pair of type and id. Num is the count,
    /// and for partners Append holds the saved HP.
    /// </summary>
    public List<BranchTaskStuct.BranchTaskInfo> _branch_task_info;

    /// <summary>
    /// One request object is reused for every upload. The acknowledge handler reads its story_list
    /// back to learn which quests the server has just accepted.
    /// </summary>
    private c2s_update_story_list t_c2s_update_story_list_msg = new c2s_update_story_list();
    private c2s_update_story_data_list t_c2s_update_story_data_list_msg = new c2s_update_story_data_list();

    /// <summary>
    /// The quest being taken right now. The story callback, TipsCallBack, AddBranchTask and
    /// GetCurBranchTaskId all read it when they run.
    /// </summary>
    private BranchTaskStuct.BranchTaskMain m_get_task;
    /// <summary>
    /// Scene attachment id whose interaction bubble is hidden once the quest is accepted; 0 means
    /// none.
    /// </summary>
    private int m_get_instance_id;
    /// <summary>
    /// Set to true only while GetBranchTask is running, so a nested call made during that call
    /// returns at once.
    /// </summary>
    private bool m_is_do_get_task = false;
    /// <summary>
    /// Auto-taken quests skip the confirm box and the condition check, and they show a different
    /// tip text.
    /// </summary>
    private bool m_is_auto_get_task;
    /// <summary>
    /// Holds the quest whose closing story is waiting for the story UI that is open now to close.
    /// </summary>
    private int m_cache_branch_task_id;
    
    public BranchTaskProxy()
    {
       
    }

    /// <summary>
    /// Creates both collections, registers the three server reply handlers, and refreshes the quest
    /// scene objects on each PVE scene entry.
    /// </summary>
    public override void Init()
    {
        _cur_branch_task = new Dictionary<int, BranchTaskStuct.BranchTaskMain>();
        _branch_task_info = new List<BranchTaskStuct.BranchTaskInfo>();
        RegisterNetMsg<s2c_get_story_branch>(serviceNo.s2c_get_story_branch, s2c_get_story_branch);
        
        RegisterNetMsg<s2c_update_story_list>(serviceNo.s2c_update_story_list, s2c_update_story_list);
        RegisterNetMsg<s2c_update_story_data_list>(serviceNo.s2c_update_story_data_list, s2c_update_story_data_list);

        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.guide_enter_pve_scene, OnEnterPve);
    }

    private void OnEnterPve(INotification noti)
    {
        RefreshSenceInstance();
    }

    //////////////////客户端到服务器/////////////////////////////

    public void c2s_get_story_branch()
    {
        Debug.Log("######## c2s_get_story_branch" );
            c2s_get_story_branch msg = new c2s_get_story_branch();
           
            NSocket.GetInstance().SendData(serviceNo.c2s_get_story_branch, msg);   
    }

    /////////////////////服务器到客户端////////////////////
    private void s2c_get_story_branch(s2c_get_story_branch s2c)
    {
        Debug.Log("######## s2c_get_story_branch");
        // Item and partner records are merged before the quests.
        for (int i = 0; i < s2c.data_list.Count; i++)
        {
            SetTaskInfoData(s2c.data_list[i]);
        }

        for (int i = 0; i < s2c.story_list.Count; i++)
        {          
            SetTaskData(s2c.story_list[i]);
        }
    }

    /// <summary>
    /// When the quest id is new, the server's state and progress are taken as they are. When it is
    /// known, the server wins only if its numeric state is higher than the local one. For example,
    /// a local state of 1 and a server state of 0 keeps the local data. State value 1 also
    /// registers the quest with the behaviour tree.
    /// </summary>
    private void SetTaskData(p_story p_data)
    {
        BranchTaskStuct.BranchTaskMain task = GetBranchTaskMain(p_data.id);
        if (task == null)
        {
            BranchTaskStuct.BranchTaskMain new_task = new BranchTaskStuct.BranchTaskMain(p_data.id, (BranchTaskStuct.BranchTaskState)p_data.state);
            new_task.SetSubTaskProgress(p_data.progress);
            _cur_branch_task.Add(p_data.id, new_task);
            if (p_data.state == 1)
            {
                BranchTaskBehaviorTreeProxy.Instance.AddBranchTask(p_data.id);
            }

        }
        else
        {
            if (p_data.state > (int)task.State)
            {
                task.State = (BranchTaskStuct.BranchTaskState)p_data.state;
                task.SetSubTaskProgress(p_data.progress);
                if (p_data.state == 1)
                {
                    BranchTaskBehaviorTreeProxy.Instance.AddBranchTask(p_data.id);
                }
            }
            
        }
    }

    /// <summary>
    /// Matches on both id and type. A known record's Num is only ever raised: a local 3 with a
    /// server 1 stays 3.
    /// </summary>
    private void SetTaskInfoData(p_story_data p_data)
    {       
        BranchTaskStuct.BranchTaskInfo info = _branch_task_info.Find((BranchTaskStuct.BranchTaskInfo a) =>
        {
            if (a.Id == p_data.id && (int)a._type == p_data.type)
            {
                return true;
            }
            return false;
        });
        if (info == null)
        {
            BranchTaskStuct.BranchTaskInfo new_info = new BranchTaskStuct.BranchTaskInfo(p_data.id, p_data.num, p_data.type);
            
            _branch_task_info.Add(new_info);
        }
        else
        {
            if (p_data.num > info.Num)
            {
                info.Num = p_data.num;
            }
        }
    }

    /// <summary>
    /// Stores the list in the reused message before sending, so that s2c_update_story_list can read
    /// it back.
    /// </summary>
    private void c2s_update_story_list(List<p_story> p_list)
    {
        Debug.Log("######## c2s_update_story_list " + p_list.Count);

        t_c2s_update_story_list_msg.story_list = p_list;
        NSocket.GetInstance().SendData(serviceNo.c2s_update_story_list, t_c2s_update_story_list_msg);
    }

    /// <summary>
    /// On success, clears the dirty mark on each quest in the most recently sent list and saves to
    /// SQLite. On an error code it shows the error, and the marks stay set so those quests are sent
    /// again by the next UpToServer.
    /// </summary>
    private void s2c_update_story_list(s2c_update_story_list s2c)
    {
        Debug.Log("######## s2c_update_story_list");

        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }

        if (t_c2s_update_story_list_msg != null)
        {
            foreach (p_story item in t_c2s_update_story_list_msg.story_list)
            {
                BranchTaskStuct.BranchTaskMain task = GetBranchTaskMain(item.id);

                if (task != null)
                {
                    // A zero _verson keeps UpToServer from sending this quest again until it
                    // changes.
                    task._verson = 0;
                }   
            }

            if (t_c2s_update_story_list_msg.story_list.Count > 0)
            {
                SaveDB();
            }
        }
    }

    private void c2s_update_story_data_list(List<p_story_data> p_list)
    {
        Debug.Log("######## c2s_update_story_data_list " + p_list.Count);

        t_c2s_update_story_data_list_msg.data_list = p_list;
        NSocket.GetInstance().SendData(serviceNo.c2s_update_story_data_list, t_c2s_update_story_data_list_msg);
    }

    /// <summary>
    /// Does the same for goods and partner records as the quest handler does for quests: on success
    /// it clears the marks of the records sent and saves.
    /// </summary>
    private void s2c_update_story_data_list(s2c_update_story_data_list s2c)
    {
        Debug.Log("######## s2c_update_story_data_list");

        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            return;
        }

        if (t_c2s_update_story_data_list_msg != null)
        {
            foreach (p_story_data item in t_c2s_update_story_data_list_msg.data_list)
            {
                BranchTaskStuct.BranchTaskInfo info = GetBranchTaskInfo((BranchTaskStuct.BranchTaskInfoType)item.type, item.id);
                if (info != null)
                {
                    info._verson = 0;
                }
            }

            if (t_c2s_update_story_data_list_msg.data_list.Count > 0)
            {
                SaveDB();
            }
        }
    }

    /// <summary>
    /// An already-known quest only replays its story 1 and is not taken again. Otherwise a new
    /// in-progress quest is built and its story 0 is played; OnTaskBeforeSotryEnd runs when that
    /// story ends, or at once if there is none.
    /// </summary>
    public void GetBranchTask(int p_branch_task_id, bool is_auto_get = false, int p_instance_id = 0)
    {
        if (_cur_branch_task.ContainsKey(p_branch_task_id))
        {
            BranchTaskStuct.BranchTaskMain task = GetBranchTaskMain(p_branch_task_id);
            int story_id = task.GetStoryId(1);
            if (story_id != 0)
            {
                GameStoryProxy.Instance.StartStory(story_id);
            }
            return;
        }

        // The flag is reset at the end of this same call, so it blocks only calls made while this
        // method is still on the stack. It does not block calls made after a story started here
        // finishes.
        if (m_is_do_get_task)
        {
            return;
        }

        m_is_do_get_task = true;
        m_is_auto_get_task = is_auto_get;
        m_get_instance_id = p_instance_id;
        m_get_task = new BranchTaskStuct.BranchTaskMain(p_branch_task_id, BranchTaskStuct.BranchTaskState.e_doing);

        int story_id2 = m_get_task.GetStoryId(0);
        if (story_id2 != 0)
        {
            GameStoryProxy.Instance.StartStory(story_id2, OnTaskBeforeSotryEnd);
        }
        else
        {
            OnTaskBeforeSotryEnd();
        }

        m_is_do_get_task = false;
    }

    /// <summary>
    /// Auto-taken quests are added at once. The others show the quest config's Tips text in a box,
    /// and TipsCallBack goes on from there.
    /// </summary>
    private void OnTaskBeforeSotryEnd()
    {
        if (m_is_auto_get_task)
        {
            AddBranchTask(m_get_task);
        }
        else
        {
            GlobalFunction.ShowBox1(m_get_task._cfg.Tips, 2, false, TipsCallBack);
        }
    }

    /// <summary>
    /// GetBranchTaskCanGet returns an empty string when every condition holds. Otherwise its
    /// message is shown and the quest is not added. After adding, story 1 is played.
    /// </summary>
    private void TipsCallBack(object p_data)
    {
        string err_str = GetBranchTaskCanGet(m_get_task);
        if (!string.IsNullOrEmpty(err_str))
        {
            GlobalFunction.ShowBox1(err_str, 2, true);
            return;
        }
        if (m_get_instance_id != 0)
        {
            IAttachment attachment = PVEManager.Instance.GetAttachment(m_get_instance_id);
            if (attachment != null) { attachment.HideInteractionBubble(); }
        }
        AddBranchTask(m_get_task);
        int story_id = m_get_task.GetStoryId(1);
        if (story_id != 0)
        {
            GameStoryProxy.Instance.StartStory(story_id);
        }
    }

    /// <summary>
    /// Bumping _verson marks the quest as dirty, so the save right after this uploads it. The tip
    /// text is chosen by m_is_auto_get_task, not by the argument. Dictionary.Add throws if the id
    /// is already present; GetBranchTask checks that the id is absent before it builds the quest.
    /// </summary>
    private void AddBranchTask(BranchTaskStuct.BranchTaskMain p_task)
    {
        if (m_is_auto_get_task)
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1080));
        }
        else
        {
            GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1081));
        }
        
        p_task._verson++;
        _cur_branch_task.Add(p_task.Task_id, p_task);        
        BranchTaskBehaviorTreeProxy.Instance.AddBranchTask(p_task.Task_id);
        SaveBranchTaskData();
        RefreshSenceInstance();
        GlobalFunction.SendNotification(ENotificationIDs.ui_main_menu_update_branch_info, null);
    }

    /// <summary>
    /// Moves the quest from e_doing to e_finished, then plays story 3 before cleaning up. If a
    /// story UI is already showing, the closing story is put off until the ui_story_closeed
    /// notification arrives. With no story 3, cleanup runs at once.
    /// </summary>
    private void FinishBranchTask(int p_branch_task_id)
    {
        BranchTaskStuct.BranchTaskMain t_task = GetBranchTaskMain(p_branch_task_id);
        if (t_task == null)
        {
            return;
        }
        if (t_task.State == BranchTaskStuct.BranchTaskState.e_doing)
        {
            t_task.State = BranchTaskStuct.BranchTaskState.e_finished;
            SaveBranchTaskData();
        }
        int story_id = t_task.GetStoryId(3);
        if (story_id != 0)
        {
            if (GameStoryProxy.Instance.is_ui_story_show)
            {
                m_cache_branch_task_id = p_branch_task_id;
                Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_story_closeed, OnUIStoryClose);
            }
            else
            {
                GameStoryProxy.Instance.StartStory(story_id, () =>
                {
                    RemoveBranchTask(t_task);
                });
            }
            
        }
        else
        {
            RemoveBranchTask(t_task);
        }
    }

    /// <summary>
    /// The observer removes itself first so it runs once. It then plays the postponed story 3 of
    /// the cached quest and cleans up when that story ends.
    /// </summary>
    private void OnUIStoryClose(INotification noti)
    {
        Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.ui_story_closeed, OnUIStoryClose);
        BranchTaskStuct.BranchTaskMain t_task = GetBranchTaskMain(m_cache_branch_task_id);
        if (t_task == null)
        {
            return;
        }
        int story_id = t_task.GetStoryId(3);
        if (story_id != 0)
        {
            GameStoryProxy.Instance.StartStory(story_id, () =>
            {
                RemoveBranchTask(t_task);
            });
        }
    }

    /// <summary>
    /// The quest is not removed from _cur_branch_task; it stays there as finished. This deletes its
    /// linked scene attachments, grants the configured reward and shows the reward panel. It also
    /// auto-takes Next_task when Next_task is greater than 0, then saves, refreshes the scene and
    /// updates the main menu.
    /// </summary>
    private void RemoveBranchTask(BranchTaskStuct.BranchTaskMain p_task)
    {
        RemoveAtachmentOnFinishTask(p_task.Task_id);
        if (p_task._cfg.Reward > 0)
        {
            RewardProxy.Instance.AddLocalReward(p_task._cfg.Reward);

            ui_reward.C_reward reward = new ui_reward.C_reward();
            reward._rewardCfgId = p_task._cfg.Reward;
            reward._title = Singleton<CommonMsgConfig>.instance.GetString(1082);
            TDStruct.RewardTemplate cfg = Singleton<RewardConfig>.instance.Get(p_task._cfg.Reward);
            reward._list = cfg.GetRewardList();
            RewardProxy.Instance.ShowRewardPanel(reward);
        }

        if (p_task._cfg.Next_task > 0)
        {
            // A chained quest is taken as auto: no confirm box, no condition check, no instance
            // id. If it is already known, only its story 1 replays.
            GetBranchTask(p_task._cfg.Next_task, true);
        }

        SaveBranchTaskData();
        RefreshSenceInstance();
        GlobalFunction.SendNotification(ENotificationIDs.ui_main_menu_update_branch_info, null);
    }

    /// <summary>
    /// Replaces the quest dictionary with quests loaded from SQLite and registers the in-progress
    /// ones with the behaviour tree. Duplicate ids in the list make Add throw. Loading the records
    /// is started last, so quests are present before records arrive.
    /// </summary>
    public void LoadBranchTaskList(List<BranchTaskStuct.BranchTaskMain> p_list)
    {
        _cur_branch_task.Clear();
        for (int i = 0; i < p_list.Count; i++)
        {
            _cur_branch_task.Add(p_list[i].Task_id, p_list[i]);
            if (p_list[i].State == BranchTaskStuct.BranchTaskState.e_doing)
            {
                BranchTaskBehaviorTreeProxy.Instance.AddBranchTask(p_list[i].Task_id);
            }
        }
        SqliteProxy.Instance.LoadBranchInfoData();
    }

    /// <summary>
    /// The list is stored as given, not copied, so later changes here act on the caller's list
    /// object.
    /// </summary>
    public void LoadBranchTaskInfo(List<BranchTaskStuct.BranchTaskInfo> p_list)
    {
        _branch_task_info= p_list;
    }

    private void SaveDB()
    {
        SqliteProxy.Instance.SaveBranchTask(_cur_branch_task);
        SqliteProxy.Instance.SaveBranchTaskInfo(_branch_task_info);
    }

    /// <summary>
    /// Saves locally, then uploads only the entries whose _verson is above 0.
    /// </summary>
    private void SaveBranchTaskData()
    {
       SaveDB();
       UpToServer();
    }

    /// <summary>
    /// Builds the two upload lists from dirty entries only. A message is sent only when its list is
    /// not empty, so one that has nothing changed sends nothing.
    /// </summary>
    public void UpToServer()
    {
        //更新剧情信息
        List<p_story> t_story_list = new List<p_story>();
        foreach (KeyValuePair<int, BranchTaskStuct.BranchTaskMain> item in _cur_branch_task)
        {
            if (item.Value._verson > 0)
            {
                t_story_list.Add(new p_story() { id = item.Value.Task_id, progress = item.Value.GetSubTaskProgress(), state = (int)item.Value.State });
            }
        }
        if (t_story_list.Count > 0)
        {
            c2s_update_story_list(t_story_list);
        }

        //更新剧情需要的物品信息
        List<p_story_data> t_data_list = new List<p_story_data>();
        for (int i = 0; i < _branch_task_info.Count; i++)
        {
            if (_branch_task_info[i]._verson > 0)
            {
                t_data_list.Add(new p_story_data() { id = _branch_task_info[i].Id, type = (int)_branch_task_info[i]._type, num = _branch_task_info[i].Num, append = _branch_task_info[i].Append });
            }
        }
        if (t_data_list.Count > 0)
        {
            c2s_update_story_data_list(t_data_list);
        }
    }

    /// <summary>
    /// Empties memory and drops both SQLite tables. Nothing is sent to the server.
    /// </summary>
    public void ResetBranchTaskData()
    {
        if (_cur_branch_task != null)
        {
            _cur_branch_task.Clear();
        }
        if (_branch_task_info != null)
        {
            _branch_task_info.Clear();
        }
        
        SqliteProxy.Instance.DeleteTable("branchtask");
        SqliteProxy.Instance.DeleteTable("branchtaskinfo");
    }

    /// <summary>
    /// 检查是否拥有某件任务物品
    /// </summary>
    /// <returns><c>true</c>, if goods was checked, <c>false</c> otherwise.</returns>
    /// <param name="p_goods_cfg_id">P goods config identifier.</param>
    public bool CheckGoods(int p_goods_cfg_id)
    {
        // Goods held in the real bag count first. Otherwise a quest goods record with a Num above
        // 0 also counts.
        int cur_num = BagProxy.Instance.GetItemCountByCfgId(p_goods_cfg_id);
        if (cur_num > 0)
        {
            return true;
        }
        BranchTaskStuct.BranchTaskInfo info = GetBranchTaskInfo(BranchTaskStuct.BranchTaskInfoType.e_goods, p_goods_cfg_id);
        if (info != null && info.Num > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检查任务是否拥有某个伙伴
    /// </summary>
    /// <returns><c>true</c>, if partner was checked, <c>false</c> otherwise.</returns>
    /// <param name="p_partner_cfg_id">P partner config identifier.</param>
    public bool CheckPartner(int p_partner_cfg_id)
    {
        // The player's real partner list is checked first, then a quest partner record with a Num
        // above 0.
        List<PartnerInfo> all_partner = PlayerProxy.Instance.PlayerInfo.partnerList;
        for (int i = 0; i < all_partner.Count; i++)
        {
            if (all_partner[i].cfg.Partner_id == p_partner_cfg_id)
            {
                return true;
            }
        }
        BranchTaskStuct.BranchTaskInfo info = GetBranchTaskInfo(BranchTaskStuct.BranchTaskInfoType.e_partner, p_partner_cfg_id);
        if (info != null && info.Num > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否接取某个任务
    /// </summary>
    /// <returns><c>true</c>, if getted branch task was ised, <c>false</c> otherwise.</returns>
    /// <param name="p_branch_task_id">P branch identifier.</param>
    public bool IsGetBranchTask(int p_branch_task_id)
    {
        // True only while the quest is in progress. A finished quest or an unknown id gives false.
        BranchTaskStuct.BranchTaskMain task = GetBranchTaskMain(p_branch_task_id);
        if (task != null)
        {
            if (task.Task_id == p_branch_task_id && task.State == BranchTaskStuct.BranchTaskState.e_doing)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 是否为空数组
    /// </summary>
    /// <returns><c>true</c>, if empty array was ised, <c>false</c> otherwise.</returns>
    /// <param name="p_array">P array.</param>
    private bool IsEmptyArray(int[] p_array)
    {
        // Config arrays use a single 0 to mean "no values". So {0} counts as empty, while {0, 5}
        // and {5} do not.
        if (p_array == null)
        {
            return true;
        }
        if (p_array.Length == 0)
        {
            return true;
        }
        if (p_array.Length == 1 && p_array[0] == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检测任务附件是否加载
    /// </summary>
    /// <returns><c>true</c>, if attachment ised_active, <c>false</c> otherwise.</returns>
    /// <param name="p_cfg">P config.</param>
    public bool IsAttachmentNeedLoad(BranchSceneInstance p_cfg)
    {
        // A nonzero Main_line always hides the object. An object tied to a finished quest with
        // Remove 1 stays hidden. Display 0 shows the object with no further checks; any other
        // value sends it to the condition check.
        if (p_cfg.Main_line != 0)
        {
            return false;
        }
        if (IsFinsihBranchTask(p_cfg.Relation_task) && p_cfg.Remove == 1)
        {
            return false;
        }
        if (p_cfg.Display == 0)
        {
            return true;
        }
        return CheckBranchInstance(p_cfg);
    }

    /// <summary>
    /// 检查任务附件条件
    /// </summary>
    /// <returns><c>true</c>, if branch photo was checked, <c>false</c> otherwise.</returns>
    /// <param name="p_cfg">P config.</param>
    public bool CheckBranchInstance(BranchSceneInstance p_cfg)
    {
        // Every listed condition must hold: Para1 goods are owned, Para2 quests are in progress,
        // Para3 quests are finished, the level lies in Para4, and Para5 partners are owned. An
        // empty array skips its check.
        if (!IsEmptyArray(p_cfg.Para1))
        {
            for (int i = 0; i < p_cfg.Para1.Length; i++)
            {
                if (!CheckGoods(p_cfg.Para1[i]))
                {
                    return false;
                }
            }
        }

        if (!IsEmptyArray(p_cfg.Para2))
        {
            for (int i = 0; i < p_cfg.Para2.Length; i++)
            {
                if (!IsGetBranchTask(p_cfg.Para2[i]))
                {
                    return false;
                }
            }
        }

        if (!IsEmptyArray(p_cfg.Para3))
        {
            for (int i = 0; i < p_cfg.Para3.Length; i++)
            {
                if (!IsFinsihBranchTask(p_cfg.Para3[i]))
                {
                    return false;
                }
            }
        }

        // Para4 is checked only when it has exactly two values, a lower and an upper level, both
        // inclusive. With {10, 20}, level 9 or 21 fails, while 10 and 20 pass.
        if (p_cfg.Para4.Length == 2)
        {
            int cur_level = PlayerProxy.Instance.PlayerInfo.Level;
            if (cur_level < p_cfg.Para4[0] || cur_level > p_cfg.Para4[1])
            {
                return false;
            }
        }
        if (!IsEmptyArray(p_cfg.Para5))
        {
            for (int i = 0; i < p_cfg.Para5.Length; i++)
            {
                if (!CheckPartner(p_cfg.Para5[i]))
                {
                    return false;
                }
            }
        }


        return true;
    }

    /// <summary>
    /// 获得当前地图的任务列表
    /// </summary>
    /// <returns>The curect branch task.</returns>
    public List<BranchTaskStuct.BranchTaskMain> GetCurectBranchTask()
    {
        // Includes a quest, finished or not, when the current PVE chapter id appears in its config
        // Map.
        List<BranchTaskStuct.BranchTaskMain> task_list = new List<BranchTaskStuct.BranchTaskMain>();
        foreach (KeyValuePair<int, BranchTaskStuct.BranchTaskMain> item in _cur_branch_task)
        {
            if (System.Array.IndexOf(item.Value._cfg.Map, PVEManager.Instance.PVELoaderParam.ChapterId) != -1)
            {
                task_list.Add(item.Value);
            }
        }
        return task_list;
    }

    /// <summary>
    /// Checks the same conditions as CheckBranchInstance in a different order: level, Para2, Para3,
    /// Para5, Para1. It returns the message for the first failing condition, built from a config
    /// string plus the quest, partner or goods name. It returns an empty string when all pass.
    /// </summary>
    public string GetBranchTaskCanGet(BranchTaskStuct.BranchTaskMain p_task)
    {
        string cannot_receive_str = string.Empty;
        if (p_task._cfg.Para4.Length == 2)
        {
            int cur_level = PlayerProxy.Instance.PlayerInfo.Level;
            if (cur_level < p_task._cfg.Para4[0] || cur_level > p_task._cfg.Para4[1])
            {
                // The level message appends only the lower bound Para4[0], even when the level is
                // above the upper bound.
                cannot_receive_str = Singleton<CommonMsgConfig>.instance.GetString(1083) + p_task._cfg.Para4[0];
                return cannot_receive_str;
            }
        }
        if (!IsEmptyArray(p_task._cfg.Para2))
        {
            for (int i = 0; i < p_task._cfg.Para2.Length; i++)
            {
                if (!IsGetBranchTask(p_task._cfg.Para2[i]))
                {
                    TDStruct.BranchTask cfg2 = Singleton<BranchTaskConfig>.instance.GetBranchTaskCfg(p_task._cfg.Para2[i]);
                    cannot_receive_str = Singleton<CommonMsgConfig>.instance.GetString(1084) + cfg2.Name;
                    return cannot_receive_str;
                }
            }
        }
        if (!IsEmptyArray(p_task._cfg.Para3))
        {
            for (int i = 0; i < p_task._cfg.Para3.Length; i++)
            {
                if (!IsFinsihBranchTask(p_task._cfg.Para3[i]))
                {
                    TDStruct.BranchTask cfg2 = Singleton<BranchTaskConfig>.instance.GetBranchTaskCfg(p_task._cfg.Para3[i]);
                    cannot_receive_str = Singleton<CommonMsgConfig>.instance.GetString(1085) + cfg2.Name;
                    return cannot_receive_str;
                }
            }
        }

        if (!IsEmptyArray(p_task._cfg.Para5))
        {
            for (int i = 0; i < p_task._cfg.Para5.Length; i++)
            {
                if (!CheckPartner(p_task._cfg.Para5[i]))
                {
                    TDStruct.Partner cfg=Singleton<PartnerConfig>.instance.Get(p_task._cfg.Para5[i]);
                    cannot_receive_str=Singleton<CommonMsgConfig>.instance.GetString(1086) + cfg.Name;
                    return cannot_receive_str;
                }
            }
        }

        if (!IsEmptyArray(p_task._cfg.Para1))
        {
            for (int i = 0; i < p_task._cfg.Para1.Length; i++)
            {
                if (!CheckGoods(p_task._cfg.Para1[i]))
                {
                    TDStruct.Goods cfg = Singleton<GoodsConfig>.instance.Get(p_task._cfg.Para1[i]);
                    cannot_receive_str = Singleton<CommonMsgConfig>.instance.GetString(1087) + cfg.Goods_name;
                    return cannot_receive_str;
                }
            }
        }
        return cannot_receive_str;
    }

    public BranchTaskStuct.BranchTaskMain GetBranchTaskMain(int p_task_id)
    {
        if (_cur_branch_task.ContainsKey(p_task_id))
        {
            return _cur_branch_task[p_task_id];
        }
        return null;
    }

    /// <summary>
    /// 是否完成某个任务
    /// </summary>
    /// <returns><c>true</c>, if finsih branch task was ised, <c>false</c> otherwise.</returns>
    /// <param name="p_brach_task_id">P brach_task identifier.</param>
    public bool IsFinsihBranchTask(int p_brach_task_id)
    {
        BranchTaskStuct.BranchTaskMain task = GetBranchTaskMain(p_brach_task_id);
        if (task == null)
        {
            return false;
        }
        return task.State == BranchTaskStuct.BranchTaskState.e_finished;
    }

    /// <summary>
    /// A linear search on type and id together; returns null when nothing matches.
    /// </summary>
    public BranchTaskStuct.BranchTaskInfo GetBranchTaskInfo(BranchTaskStuct.BranchTaskInfoType p_type, int p_id)
    {
        for (int i = 0; i < _branch_task_info.Count; i++)
        {                    
            if (_branch_task_info[i]._type == p_type && _branch_task_info[i].Id == p_id)
            {
                return _branch_task_info[i];
            }
        }
        return null;
    }

    /// <summary>
    /// A new record is built and its fields are then set. A known record's Num changes by p_num,
    /// and the record is dropped when the total hits exactly 0. For example, Num 2 with -2 removes
    /// it, while with -3 it stays at -1. Only memory changes here; storage picks the record up on a
    /// later SaveDB.
    /// </summary>
    public void AddBranchTaskInfo(BranchTaskStuct.BranchTaskInfoType p_type, int p_id, int p_num)
    {
        BranchTaskStuct.BranchTaskInfo info = GetBranchTaskInfo(p_type, p_id);
        if (info == null)
        {
            info = new BranchTaskStuct.BranchTaskInfo(0, 0, 1);
            info._type = p_type;
            info.Id = p_id;
            info.Num = p_num;
            _branch_task_info.Add(info);
        }
        else
        {
            info.Num += p_num;
            if (info.Num == 0)
            {
                _branch_task_info.Remove(info);
            }
        }
        RefreshSenceInstance();
    }

    /// <summary>
    /// Returns -1 when the partner has no quest record; otherwise it returns the HP saved in
    /// Append.
    /// </summary>
    public int GetPartnerHp(int p_id)
    {
        BranchTaskStuct.BranchTaskInfo info = GetBranchTaskInfo(BranchTaskStuct.BranchTaskInfoType.e_partner, p_id);
        if (info == null)
        {
            return -1;
        }
        return info.Append;
    }

    /// <summary>
    /// Does nothing for a partner without a quest record. Otherwise it saves the HP and then saves
    /// and uploads.
    /// </summary>
    public void SetPartnerHp(int p_id, int p_hp)
    {
        BranchTaskStuct.BranchTaskInfo info = GetBranchTaskInfo(BranchTaskStuct.BranchTaskInfoType.e_partner, p_id);
        if (info != null)
        {
            info.Append = p_hp;
            SaveBranchTaskData();
        }
    }

    /// <summary>
    /// 战斗胜利奖励发奖
    /// </summary>
    /// <param name="battleInfo">Battle info.</param>
    public void OnBranchTaskBattleFinish(BattleInfo battleInfo)
    {
        // Each NPC's remaining HP is written back by config id. SetPartnerHp ignores NPCs that
        // have no quest partner record.
        if (battleInfo.actorInfosNPC != null && battleInfo.actorInfosNPC.Count > 0)
        {
            for (int i = 0; i < battleInfo.actorInfosNPC.Count; i++)
            {
                Fix64 cur_hp = battleInfo.actorInfosNPC[i].attribInfo.curHp;
                SetPartnerHp(battleInfo.actorInfosNPC[i].cfgId, cur_hp.to_integer(cur_hp));
            }
        }

        // Reward only goes out when at least one partner stood in the left formation. The first
        // reward template is used, and the battle is recorded before the reward request is sent.
        List<long> rewardId = new List<long>();
        for (int i = 0; i < battleInfo.actorInfosLeftFormation.Count; i++)
        {
            if (battleInfo.actorInfosLeftFormation[i] != null && battleInfo.actorInfosLeftFormation[i].actorType == BattleActorType.Partner)
            {
                rewardId.Add(battleInfo.actorInfosLeftFormation[i].id);
            }
        }
        if (rewardId.Count > 0)
        {
            if (battleInfo.rewardTemplateIds.Count > 0)
            {
                RewardProxy.Instance.AddLocalReward(battleInfo.rewardTemplateIds[0], rewardId);
            }
            
            RewardProxy.Instance.AddBattleHistory(battleInfo.triggerId, battleInfo.battleId, rewardId);
            RewardProxy.Instance.c2s_pve_battle_reward();

        }
    }

    /// <summary>
    /// Only checks that the goods record exists, whatever its Num; CheckGoods also needs a Num
    /// above 0.
    /// </summary>
    public bool IsHaveGoods(int p_goods_id)
    {
        BranchTaskStuct.BranchTaskInfo info = GetBranchTaskInfo(BranchTaskStuct.BranchTaskInfoType.e_goods, p_goods_id);
        if (info == null)
        {
            return false;
        }
        return true;
    }

    public void TriggerBranchTask(BranchSceneInstance p_instance)
    {
        //1	任务关联点击触发接取任务	1个 数值=任务ID
        //2	任务关联点击触发播放剧情	1个 数值=剧情ID
        //3	任务关联点击获取任务道具	多个 数值=道具ID
        //4	任务关联点击接受伙伴以及他的好感度变化	多个 数值=伙伴ID
        //5	任务关联的小游戏	1个 数值=小游戏ID
        //6	点击直接触发小游戏	1个 数值=小游戏ID
        //7	点击直接播放剧情	1个 数值=剧情ID
        //8	触发PVE战斗（任务临时）	1个 数值=PVE战斗ID
        string warning_str = Singleton<CommonMsgConfig>.instance.GetString(1088);
        // The codes follow the table above. Codes 1, 2 and 7 need exactly one parameter and log an
        // error otherwise. Codes 5 and 6 run the same mini-game load and do nothing on a wrong
        // count.
        switch (p_instance.Trigger_result)
        {
            case 1:

                if (p_instance.Trigger_para.Length != 1)
                {
                    UnityEngine.Debug.LogError(warning_str + p_instance.Id);
                }
                else
                {
                    // The attachment id is passed so that TipsCallBack can hide its interaction
                    // bubble once the quest is taken.
                    GetBranchTask(p_instance.Trigger_para[0], false, p_instance.Id);
                }

                break;
            case 2:
            case 7:
                if (p_instance.Trigger_para.Length != 1)
                {
                    UnityEngine.Debug.LogError(warning_str + p_instance.Id);
                }
                else
                {
                    GameStoryProxy.Instance.StartStory(p_instance.Trigger_para[0]);
                }
                break;
            case 3:

                // Adds one of each listed id, announces it and shows a tip. The attachment is then
                // deleted if it is set to be removed.
                for (int i = 0; i < p_instance.Trigger_para.Length; i++)
                {
                    AddBranchTaskInfo(BranchTaskStuct.BranchTaskInfoType.e_goods, p_instance.Trigger_para[i], 1);
                    GlobalFunction.SendNotification(ENotificationIDs.branch_task_add_item, p_instance.Trigger_para[i]);
                    TDStruct.Goods cfg = Singleton<GoodsConfig>.instance.Get(p_instance.Trigger_para[i]);
                    GlobalFunction.ShowTipsWords(Singleton<CommonMsgConfig>.instance.GetString(1089) + cfg.Goods_name);
                    
                }
                if (p_instance.Remove == 1)
                {
                    PVEManager.Instance.DeleteAttachment(p_instance.Id);
                }
                break;
            case 4:

                for (int i = 0; i < p_instance.Trigger_para.Length; i++)
                {
                    AddBranchTaskInfo(BranchTaskStuct.BranchTaskInfoType.e_partner, p_instance.Trigger_para[i], 1);
                    GlobalFunction.SendNotification(ENotificationIDs.branch_task_add_item, p_instance.Trigger_para[i]);
                    TDStruct.Partner cfg = Singleton<PartnerConfig>.instance.Get(p_instance.Trigger_para[i]);
                    GlobalFunction.ShowTipsWords(cfg.Name + Singleton<CommonMsgConfig>.instance.GetString(1090));
                }
                if (p_instance.Remove == 1)
                {
                    PVEManager.Instance.DeleteAttachment(p_instance.Id);
                }
                break;
            case 5:
                if (p_instance.Trigger_para.Length == 1)
                {
                    MiniGameLoader loader = new MiniGameLoader(p_instance.Trigger_para[0]);
                    GlobalFunction.SendNotification(ENotificationIDs.loading, loader);
                }
                break;
            case 6:
                if (p_instance.Trigger_para.Length == 1)
                {
                    MiniGameLoader loader = new MiniGameLoader(p_instance.Trigger_para[0]);
                    GlobalFunction.SendNotification(ENotificationIDs.loading, loader);
                }
                break;

            // The attachment id goes along only when Remove is 1; otherwise 0 is passed.
            case 8:
                if (p_instance.Trigger_para.Length != 1)
                {
                    Debug.LogError(Singleton<CommonMsgConfig>.instance.GetString(1091));
                }
                int instance_id = 0;
                if (p_instance.Remove == 1)
                {
                    instance_id = p_instance.Id;
                }
                TriggerMsgProxy.Instance.TriggerBranchTaskBattle(p_instance.Trigger_para[0], instance_id);
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Scans every scene instance config and deletes the attachments tied to this quest that have
    /// Remove set to 1, but only while a PVEManager exists.
    /// </summary>
    private void RemoveAtachmentOnFinishTask(int p_task_id)
    {
        BranchSceneInstance[] config_list = Singleton<BranchSceneInstanceConfig>.instance.Get();
        for (int i = 0; i < config_list.Length; i++)
        {
            if (config_list[i].Relation_task == p_task_id
                && config_list[i].Remove == 1
                && PVEManager.Instance != null)
            {
                PVEManager.Instance.DeleteAttachment(config_list[i].Id);
            }
        }
    }

    /// <summary>
    /// Re-evaluates which quest objects are shown. This is a no-op outside PVE and while the
    /// chapter is still loading (a mini game's result arrives then); its load shows them.
    /// </summary>
    private void RefreshSenceInstance()
    {
        if (PVEManager.Instance != null)
        {
            // The cast gives null when no section manager is set, and the check below covers that
            // case.
            ChapterManager cm = (ChapterManager)PVEManager.Instance.DefaultSectionManager;
            if (cm != null)
            {
                cm.BranchAttachmentLogic(false);
            }
        }
    }

    /// <summary>
    /// The entry point that the behaviour tree uses to finish a quest.
    /// </summary>
    public void BehaviorFinishBranchTask(int p_task_id)
    {
        FinishBranchTask(p_task_id);
    }

    /// <summary>
    /// Unknown quest ids are ignored. Otherwise the sub-task state is stored, then the quests are
    /// saved and uploaded.
    /// </summary>
    public void SetBranchTaskProgress(int p_task_id, int p_sub_task_id, int[] p_sub_task_info)
    {
        BranchTaskStuct.BranchTaskMain task = GetBranchTaskMain(p_task_id);
        if (task == null)
        {
            return;
        }
        task.SetSubTaskState(p_sub_task_id, p_sub_task_info);
        SaveBranchTaskData();
    }

    /// <summary>
    /// Returns the matching sub-task's own _target array, not a copy. An unknown quest or sub-task
    /// gives an empty array.
    /// </summary>
    public int[] GetBranchTaskProgress(int p_task_id, int p_sub_task_id)
    {
        int[] result_progress = new int[0];
        BranchTaskStuct.BranchTaskMain task = GetBranchTaskMain(p_task_id);
        if (task == null)
        {
            return result_progress;
        }
        for (int i = 0; i < task._sub_list.Count; i++)
        {
            if (task._sub_list[i]._cfg.Id == p_sub_task_id)
            {
                return task._sub_list[i]._target;
            }
        }
        return result_progress;
    }

    /// <summary>
    /// Success plays story 4. Failure plays story 2 and refreshes the main menu quest info. Story
    /// ids of 0 or below are skipped.
    /// </summary>
    public void SubTaskFinish(int p_task_id, int p_sub_task_id, bool p_success)
    {
        BranchTaskStuct.BranchTaskMain task = GetBranchTaskMain(p_task_id);

        if (task == null)
        {
            return;
        }

        if (p_success)
        {
            int story_id = task.GetStoryId(4);
            if (story_id > 0)
            {
                GameStoryProxy.Instance.StartStory(story_id);
            }
        }
        else
        {
            int story_id = task.GetStoryId(2);
            if (story_id > 0)
            {
                GameStoryProxy.Instance.StartStory(story_id);
            }
            GlobalFunction.SendNotification(ENotificationIDs.ui_main_menu_update_branch_info, null);
        }
    }

    /// <summary>
    /// Matches on Id alone, whatever the type, and returns the first match's Num, or 0 when nothing
    /// matches.
    /// </summary>
    public int GetVirtualItemNum(int p_item_id)
    {
        for (int i = 0; i < _branch_task_info.Count; i++)
        {
            if (_branch_task_info[i].Id == p_item_id)
            {
                return _branch_task_info[i].Num;
            }
        }
        return 0;
    }

    /// <summary>
    /// The id of the last quest built by GetBranchTask's new-quest path, or 0 before any. It stays
    /// set after that quest is added.
    /// </summary>
    public int GetCurBranchTaskId()
    {
        if (m_get_task == null)
        {
            return 0;
        }
        return m_get_task.Task_id;
    }

    /// <summary>
    /// Swaps in empty collections. Network handlers, observers and SQLite data are left as they
    /// are.
    /// </summary>
    public override void Clear()
    {
        _cur_branch_task = new Dictionary<int, BranchTaskStuct.BranchTaskMain>();
        _branch_task_info = new List<BranchTaskStuct.BranchTaskInfo>();
    }
}
