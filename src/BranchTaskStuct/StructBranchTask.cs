/*
 * Holds client-side branch task data: a main task with its config and one progress entry per
 * configured sub-task, a sub-task that formats its own progress, and the parameters passed to task
 * event listeners. Changes to id, state or progress bump a _verson counter, so readers can tell
 * that the data has changed. Progress is kept as integer arrays and serialized to a string, with
 * ',' between numbers and ';' after each sub-task. SetSubTaskProgress parses that string back by
 * position.
 */
using System;
using System.Collections.Generic;
using TDStruct;


namespace BranchTaskStuct
{
    /// <summary>
    /// 支线任务数据结构
    /// </summary>
    public class BranchTaskMain
    {
        private int task_id;                    //任务id
        private BranchTaskState state;          //当前任务状态
        private int behavior_tree;              //行为树
        /// <summary>
        /// Incremented by the property setters and by SetSubTaskState; it is public, so callers can
        /// compare it against a value they stored.
        /// </summary>
        public int _verson;                     //数据改变标记

        public TDStruct.BranchTask _cfg;                  //任务表配置数据
        public List<BranchSubTaskInfo> _sub_list;         //子任务项数据

        public BranchTaskMain(int p_task_id, 
            BranchTaskState p_state = BranchTaskState.e_doing,
            int p_verson = 0)
        {
            this.task_id = p_task_id;
            this.state = p_state;
            this._verson = p_verson;
            this._cfg = Singleton<BranchTaskConfig>.instance.GetBranchTaskCfg(p_task_id);
            this._sub_list = new List<BranchSubTaskInfo>();

            //实例列表
            for (int i = 0; i < _cfg.Targets.Length; i++)
            {
                // Sub-tasks follow the order of _cfg.Targets, and that index is the position used
                // in the progress string.
                var sub = new BranchSubTaskInfo(_cfg.Targets[i]);
                _sub_list.Add(sub);
            }
        }


        /// <summary>
        /// 任务id
        /// </summary>
        public int Task_id
        {
            set {
                //如果数值发生改变  标记修改一下
                if (value != this.task_id)
                {
                    // Only a different value bumps the counter; setting the same id again leaves
                    // it as it is.
                    _verson++;
                }

                task_id = value;
            }

            get
            {
                return task_id;
            }
        }

        public BranchTaskState State
        {
            set {
                //如果数值发生改变  标记修改一下
                if (value != this.state)
                {
                    _verson++;
                }

                state = value;
            }

            get
            {
                return state;
            }
        }

        /// <summary>
        /// 获取剧情id
        /// </summary>
        /// <param name="p_type"></param>
        /// <returns></returns>
        public int GetStoryId(int p_type)
        {
            // Returns 0 when the config has no story entries; otherwise p_type is used directly as
            // the index.
            if (_cfg.Story.Length > 0)
            {
                return _cfg.Story[p_type];
            }
            return 0;
        }

        /// <summary>
        /// 设置子任务 当前状态.
        /// </summary>
        /// <param name="p_sub_task_id"></param>
        /// <param name="p_target"></param>
        public void SetSubTaskState(int p_sub_task_id, int[] p_target)
        {
            for (int i = 0; i < _sub_list.Count; i++)
            {
                // Every sub-task with the matching config id receives the array, and the counter
                // rises for each match even when the values are unchanged.
                if (_sub_list[i]._cfg.Id == p_sub_task_id)
                {
                    _sub_list[i]._target = p_target;

                    //强制标记修改
                    _verson++;
                }
            }
        }

        /// <summary>
        /// 获取子任务进度
        /// </summary>
        /// <returns></returns>
        public string GetSubTaskProgress()
        {
            // Example: progress arrays [3,1] and [] give "3,1;;", since every sub-task ends with a
            // ';'.
            string _str = string.Empty;
            for (int i = 0; i < _sub_list.Count; i++)
            {
                //进度
                for (int k = 0; k < _sub_list[i]._target.Length; k++)
                {
                    if (k > 0)
                    {
                        _str += ",";
                    }
                    _str += _sub_list[i]._target[k];
                }

                _str += ";";
            }
            return _str;
        }

        /// <summary>
        /// 设置子任务进度
        /// </summary>
        /// <param name="p_progress"></param>
        public void SetSubTaskProgress(string p_progress)
        {
            // Segments are read by index: an empty one (a sub-task with no progress yet, or the
            // one after the last ";") is skipped and keeps its place. More non-empty segments than
            // sub-tasks throws.
            string[] targetsStrArr = p_progress.Split(new char[] { ';' }, StringSplitOptions.None);
            for (int i = 0; i < targetsStrArr.Length; i++)
            {
                if (string.IsNullOrEmpty(targetsStrArr[i]))
                {
                    continue;
                }

                // Empty entries between commas are dropped, so "3,,1" gives [3,1]; a number that
                // fails to parse is stored as 0.
                string[] targetAndNumArr = targetsStrArr[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                _sub_list[i]._target = new int[targetAndNumArr.Length];
                for (int j = 0; j < targetAndNumArr.Length; j++)
                {
                    int num_temp = 0;
                    int.TryParse(targetAndNumArr[j], out num_temp);
                    _sub_list[i]._target[j] = num_temp;
                }
            }
        }
    }

    /// <summary>
    /// 子任务列表
    /// </summary>
    public class BranchSubTaskInfo
    {
        public int[] _target;
        public TDStruct.BranchSubTask _cfg;

        public BranchSubTaskInfo(int p_sub_task_id)
        {
            // Starts with no progress, which GetTargetDesc shows as 0.
            this._target = new int[] { };
            this._cfg = Singleton<BranchSubTaskConfig>.instance.GetBranchSubTaskCfg(p_sub_task_id);
        }

        /// <summary>
        /// 任务目标状态描述
        /// </summary>
        public string GetTargetDesc()
        {
            string _desc = string.Empty;
            switch (_cfg.Type)
            {
                // Types 2 and 3 both show the first progress number over the second config target
                // value; for example, [4] with a Target[1] of 10 gives "4/10". Other types give an
                // empty string.
                case 2:
                    //收集
                    int _num_collect = 0;
                    if (_target.Length > 0)
                    {
                        _num_collect = _target[0];
                    }
                    _desc = _num_collect+"/"+ _cfg.Target[1];

                    break;
                case 3:
                    //战斗
                    int _num_fight = 0;
                    if (_target.Length > 0)
                    {
                        _num_fight = _target[0];
                    }
                    _desc = _num_fight + "/" + _cfg.Target[1];

                    break;
                default:
                    break;
            }

            return _desc;
        }
    }

    /// <summary>
    /// 提出 事件监听时 接受的参数
    /// </summary>
    public class BranchTaskInfo
    {
        /// <summary>
        /// Set from the constructor's int argument by a cast, defaulting to 1.
        /// </summary>
        public BranchTaskInfoType _type;
        private int id;
        private int num;
        private int append;         //附加数值..

        public int _verson;         //数据改变标记

        public BranchTaskInfo(int p_id = 0, int p_num = 0, 
            int p_type = 1)

        {
            // Append has no constructor argument and starts at 0; the constructor leaves _verson
            // at 0.
            this.id = p_id;
            this.num = p_num;
            this._type = (BranchTaskInfoType)p_type;
        }


        public int Id
        {
            set
            {
                //如果数值发生改变  标记修改一下
                if (value != this.id)
                {
                    // As with the other setters here, the counter only moves when the value
                    // actually changes.
                    _verson++;
                }

                id = value;
            }
            get
            {
                return id;
            }
        }

        public int Num
        {
            set
            {
                //如果数值发生改变  标记修改一下
                if (value != this.num)
                {
                    _verson++;
                }

                num = value;
            }

            get
            {
                return num;
            }
        }

        public int Append
        {
            set
            {
                //如果数值发生改变  标记修改一下
                if (value != this.append)
                {
                    _verson++;
                }

                append = value;
            }

            get
            {
                return append;
            }
        }
    }
}
