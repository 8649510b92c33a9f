/*
 * Tracks one sub-task's progress as a single counter in progress[0], measured against its
 * condition list. condition[0] is the story, item, monster or mini-game id to match, and
 * condition[1] is the target count for the counted types. InitSubTask subscribes to the
 * notification that fits subTaskType and makes sure the counter exists. Each handler updates the
 * counter and saves the whole progress list through BranchTaskProxy. CheckProgress looks the type
 * up in a check table and compares the counter with the goal, and Finish marks success and reports
 * it.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;


namespace FENVEFEN
{
    using behaviac;

    public class SubTask : Agent
    {
        public int id;
        public int branchTaskId;
        /// <summary>
        /// Order matters: index 0 is matched against events, and index 1 is the target for item,
        /// kill and win counts.
        /// </summary>
        public List<int> condition = new List<int>(0);
        public List<int> progress = new List<int>(0);
        public EBTStatus subTaskState;
        public SubTaskType subTaskType = SubTaskType.storyEnd;

        /// <summary>
        /// Maps each type to its completion test.
        /// </summary>
        private Dictionary<SubTaskType, Func<bool>> checkFucDic = new Dictionary<SubTaskType, Func<bool>>();

        public SubTask()
        {
            // The check table is filled here, so CheckProgress works before InitSubTask, e.g. on
            // saved progress in BranchTask.StartSubTask.
            checkFucDic[SubTaskType.storyEnd] = CheckStoryEnd;
            checkFucDic[SubTaskType.obtainGoods] = CheckObtainGoods;
            checkFucDic[SubTaskType.killMonster] = CheckMonsterKilled;
            checkFucDic[SubTaskType.winBattle] = CheckWinBattle;
            checkFucDic[SubTaskType.miniGame] = CheckMiniGame;
        }

        /// <summary>
        /// A type with no entry counts as not done; every check reads progress[0], so progress must
        /// not be empty.
        /// </summary>
        public bool CheckProgress()
        {
            Func<bool> checkFunc = null;
            if (checkFucDic.TryGetValue(subTaskType, out checkFunc))
            {
                return checkFunc();
            }
            return false;
        }

        public void DestroySubTask()
        {
        }

        public void Finish()
        {
            this.subTaskState = EBTStatus.BT_SUCCESS;
            Proxy<BranchTaskProxy>.Instance.SubTaskFinish(this.branchTaskId, this.id, true);
        }

        /// <summary>
        /// killMonster and winBattle share the battle_end handler, which tells them apart by
        /// subTaskType.
        /// </summary>
        public void InitSubTask()
        {
            switch (this.subTaskType)
            {
                case SubTaskType.storyEnd:
                    {
                        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_story_branch_task_end, OnStoryBranchTaskEnd, null);
                        break;
                    }
                case SubTaskType.obtainGoods:
                    {
                        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_bag_update_item_list, OnGoodsUpdate, null);
                        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.branch_task_add_item, OnGoodsUpdate, null);
                        break;
                    }
                case SubTaskType.killMonster:
                case SubTaskType.winBattle:
                    {
                        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.battle_end, OnBattleEnd, null);
                        break;
                    }
                case SubTaskType.miniGame:
                    {
                        Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_mini_game__settlement, OnMiniGameEnd, null);
                        break;
                    }
            }

            // The handlers and checks index progress[0], so a fresh sub-task starts its counter at
            // 0.
            if (progress.Count == 0)
            {
                progress.Add(0);
            }
        }

        public void Update()
        {
        }

        /// <summary>
        /// Story and mini-game tasks are done only when the counter is exactly 1, the value their
        /// handlers set on success.
        /// </summary>
        bool CheckStoryEnd()
        {
            return progress[0] == 1;
        }

        bool CheckObtainGoods()
        {
            // Example: a condition of {501, 3} with three matching items held gives 3 >= 3, so the
            // task is done.
            return progress[0] >= condition[1];
        }

        bool CheckMonsterKilled()
        {
            return progress[0] >= condition[1];
        }

        bool CheckWinBattle()
        {
            return progress[0] >= condition[1];
        }

        bool CheckMiniGame()
        {
            return progress[0] == 1;
        }

        void OnStoryBranchTaskEnd(INotification notification)
        {
            int storyID = (int)notification.Body;

            // A non-matching story leaves the counter as it was; the list is saved either way.
            int newProgress = (storyID == condition[0]) ? 1 : this.progress[0];
            progress[0] = newProgress;
            Proxy<BranchTaskProxy>.Instance.SetBranchTaskProgress(branchTaskId, id, this.progress.ToArray());
        }

        /// <summary>
        /// Replaces, rather than adds to, the counter with the bag's count of item condition[0]; a
        /// bag count of zero falls back to the proxy's virtual item count.
        /// </summary>
        void OnGoodsUpdate(INotification notification)
        {
            progress[0] = Proxy<BagProxy>.Instance.GetItemCountByCfgId(condition[0]);
            if (progress[0] == 0)
            {
                progress[0] = Proxy<BranchTaskProxy>.Instance.GetVirtualItemNum(condition[0]);
            }

            Proxy<BranchTaskProxy>.Instance.SetBranchTaskProgress(branchTaskId, id, this.progress.ToArray());
        }

        void OnBattleEnd(INotification notification)
        {
            BattleInfo battle = notification.Body as BattleInfo;
            // Only a result of 1 counts; any other battle leaves progress untouched and unsaved.
            if (battle.result.result != 1)
            {
                return;
            }
            if (subTaskType == SubTaskType.winBattle)
            {
                // A won battle adds one, and the progress is saved through the proxy.
                progress[0] = progress[0] + 1;
                Proxy<BranchTaskProxy>.Instance.SetBranchTaskProgress(branchTaskId, id, this.progress.ToArray());
                return;
            }

            // Counts every right-side actor that is a Monster with a cfgId equal to condition[0],
            // across all groups; for example, two matching monsters in one battle add 2.
            for (int s = 0; s < battle.actorInfosRightList.Count; s++ )
            {
                for(int m = 0; m < battle.actorInfosRightList[s].Count; m++ )
                {
                    var sInfo = battle.actorInfosRightList[s][m];
                    if (sInfo.actorType == Battle.BattleActorType.Monster && sInfo.cfgId == condition[0])
                    {
                        progress[0] = progress[0] + 1;
                    }
                }
            }

            Proxy<BranchTaskProxy>.Instance.SetBranchTaskProgress(branchTaskId, id, this.progress.ToArray());
        }

        void OnMiniGameEnd(INotification notification)
        {
            // data[0] is the mini-game id and data[1] is 1 for the result that completes it; once
            // completed, the counter is never set back to 0 here.
            int[] data = notification.Body as int[];
            if (condition[0] == data[0])
            {
                if(data[1] == 1)
                {
                    progress[0] = 1;
                }
            }
            Proxy<BranchTaskProxy>.Instance.SetBranchTaskProgress(branchTaskId, id, this.progress.ToArray());
        }
    }
}
