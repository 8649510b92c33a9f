/*
 * Tracks one branch task as a behaviac agent made up of sub-tasks. StartSubTask builds a SubTask
 * from the progress saved in BranchTaskProxy. If that progress already meets its goal, the
 * sub-task is settled at once; otherwise its type's tree is loaded and it is added as running.
 * CheckSubTask and CheckSubTaskById report completion, and Finish hands the task's id back to the
 * proxies.
 */
using behaviac;
using System.Collections.Generic;
using UnityEngine;

namespace FENVEFEN
{
    public class BranchTask : Agent
    {
        public int id;
        public List<SubTask> subTaskList;

        public BranchTask()
        {
            subTaskList = new List<SubTask>();
        }

        /// <summary>
        /// True when no listed sub-task is running, including when the list is empty; sub-tasks
        /// settled from saved progress are never listed, so they do not count here.
        /// </summary>
        public bool CheckSubTask()
        {
            for (int i = 0; i < subTaskList.Count; i++)
            {
                if (subTaskList[i].subTaskState == EBTStatus.BT_RUNNING)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// False when the id is not listed or when that sub-task has not succeeded.
        /// </summary>
        public bool CheckSubTaskById(int subTaskId)
        {
            SubTask subTask = subTaskList.Find((sub) => sub.id == subTaskId);
            if(subTask != null && subTask.subTaskState == EBTStatus.BT_SUCCESS)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the task's tree before reporting the task as finished.
        /// </summary>
        public void Finish()
        {
            Proxy<BranchTaskBehaviorTreeProxy>.Instance.RemoveBranchTask(id);
            Proxy<BranchTaskProxy>.Instance.BehaviorFinishBranchTask(id);
        }

        public void StartSubTask(int subTaskId, SubTaskType subTaskType, List<int> subTaskCondition)
        {
            int[] progress = Proxy<BranchTaskProxy>.Instance.GetBranchTaskProgress(id, subTaskId);
            SubTask subTask = new SubTask()
            {
                id = subTaskId,
                subTaskType = subTaskType,
                branchTaskId = id,
                condition = subTaskCondition,
                progress = new List<int>(progress),
            };

            // A sub-task whose saved progress already meets its goal is marked successful and
            // never loaded or added to the list; one with no saved progress has not met it.
            if(progress.Length > 0 && subTask.CheckProgress())
            {
                subTask.subTaskState = EBTStatus.BT_SUCCESS;
                return;
            }

            // The tree name comes from the type's number; for example, a type whose value is 2
            // loads sub/SubTask_2.
            string modelName = string.Format("sub/SubTask_{0}", (int)subTaskType);
            subTask.btload(modelName);
            subTask.btsetcurrent(modelName);
            subTaskList.Add(subTask);
            // Marked running only after its tree has been loaded, set as current and listed.
            subTask.subTaskState = EBTStatus.BT_RUNNING;
        }
    }
}
